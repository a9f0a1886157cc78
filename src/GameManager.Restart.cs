/*
 * Reloads the currently active scene by its build index to restart the level.
 */
using UnityEngine;
using UnityEngine.UI; // 使用UI元素（如文本）

public partial class GameManager : MonoBehaviour
{
    public void RestartLevel()
    {
        // Time.timeScale is global and survives scene loads, so a paused game would stay frozen
        // without this reset.
        Time.timeScale = 1;
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }
}
