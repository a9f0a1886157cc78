/*
 * Keeps the score and the game-over UI: each kill calls AddScore, which updates the score text,
 * and once the score reaches the current threshold, Update moves it up by 20 and speeds up enemy
 * spawning. PlayerDied shows the hidden game-over text and button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class GameManager : MonoBehaviour
{
    public Text scoreText;
    public Text gameOverText;
    public bool gameOver = false; 

    public int playerScore = 0;
    public int fasterEnemies = 20;

    public SpawnEnemies spawnEnemies;

    public Button myButton;

    private void Start()
    {
        gameOverText.enabled = false;
        myButton.gameObject.SetActive(false);
    }
    private void Update()
    {
        // At or past the threshold: several kills scored before one Update still trigger it once.
        if (playerScore >= fasterEnemies)
        {
            // With the default 20, spawning speeds up at scores 20, 40, 60 and so on.
            fasterEnemies += 20;
            spawnEnemies.IncreaseSpawnRate();
        }
    }
    public void AddScore()
    {
        playerScore++;
        scoreText.text = "Score: " + playerScore.ToString();
    }

    public void PlayerDied()
    {
        gameOverText.enabled = true;
        myButton.gameObject.SetActive(true);
        gameOver = true;
    }

}
