// Plays the engine's part: loads the scene, turns each typed command into input and frames, and
// prints what the screen then shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

// LoadScene clears every object, pending destroy and coroutine and then calls the registered
// builder, so index 0 must be set before the first load.
SceneManager.scenes[0] = GameScene.Build;
SceneManager.LoadScene(0);
for (string line; (line = Console.ReadLine()) != null;)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 1 && words[0] == "click")
    {
        Object.FindObjectOfType<GameManager>().myButton.Click();
        Engine.Step(); // the frame that shows it
    }
    else if (words.Length == 4 && float.TryParse(words[0], out float x) && float.TryParse(words[1], out float y)
        && float.TryParse(words[2], out float fire) && float.TryParse(words[3], out float seconds))
    {
        // As the Input System's PlayerInput would send them.
        GameObject input = Object.FindObjectOfType<playerController>()?.gameObject;
        // Each axis is clamped to -1..1. Fire is passed as a float, which InputValue.isPressed
        // counts as held from 0.5. When no live player is found, both sends are skipped.
        input?.SendMessage("OnMove", new InputValue(new Vector2(Mathf.Clamp(x, -1, 1), Mathf.Clamp(y, -1, 1))));
        input?.SendMessage("OnFire", new InputValue(fire));
        GameScene.Run(seconds);
    }
    else
    {
        Console.WriteLine("type `x y fire seconds` (x and y from -1 to 1, fire 1 held or 0 released) or `click`");
        // An unrecognised line runs no frame and prints no status.
        continue;
    }

    var manager = Object.FindObjectOfType<GameManager>();
    var player = Object.FindObjectOfType<playerController>();
    // Nulls are filtered out, so the game-over text and the player's position appear only while
    // shown or alive. A destroyed player reads false through Object's bool conversion.
    Console.WriteLine(string.Join(" | ", new[]
    {
        manager.scoreText.text,
        player ? player.healthText.text : "player gone",
        manager.gameOverText.enabled ? manager.gameOverText.text : null,
        "restart button " + (manager.myButton.gameObject.activeSelf ? "shown" : "hidden"),
        player ? $"player at ({player.transform.position.x:F1}, {player.transform.position.y:F1})" : null,
        Engine.objects.Count(o => o.activeSelf && o.GetComponent<EnemyMovement>() != null) + " enemies",
    }.Where(part => part != null)));
}
