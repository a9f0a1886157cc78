using UnityEngine;
using UnityEngine.UI; // 使用UI元素（如文本）

public class GameManager : MonoBehaviour
{
    public Text scoreText; // 用来显示分数的文本
    public Text gameOverText; // 游戏结束时显示的文本
    public bool gameOver = false; // 游戏是否结束
    public SpawnEnemies spawnEnemies;
    public int fasterEnemies;

    public Button myButton;

    public int playerScore = 0; // 存储玩家分数

    // 增加分数的方法
    public void AddScore()
    {
        // Score rises by exactly one per call, whatever was hit.
        playerScore += 1; // 每次调用增加1分
        scoreText.text = "Score: " + playerScore.ToString(); // 更新UI显示分数
    }

    // 玩家死亡时调用此方法
    public void PlayerDied()
    {
        gameOverText.text = "Game Over! Press 'R' to restart";
        gameOver = true;
    }

    public void RestartLevel()
    {
        // Resets time scale to 1 before reloading so the new scene does not start with paused or
        // scaled time.
        Time.timeScale = 1;
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }
}
