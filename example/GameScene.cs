// The game's scene as the editor would have held it, with the values of an inspector scaled to a
// 1920 by 1080 view of about 17.8 by 10 units.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
    public static void Build()
    {
        // With orthographicSize 5 and a 1920 by 1080 picture, aspect is about 1.78. The view
        // therefore spans y from -5 to 5 and x from about -8.89 to 8.89; the z of -10 has no
        // effect on the screen x and y.
        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 5;
        camera.pixelWidth = 1920;
        camera.pixelHeight = 1080;
        camera.transform.position = new Vector3(0, 0, -10);

        var manager = new GameObject("Game Manager").AddComponent<GameManager>();
        manager.scoreText = Label("Score: 0");
        manager.gameOverText = Label("Game Over");
        manager.myButton = new GameObject("Restart").AddComponent<Button>();
        // Button.Click invokes this only while the Restart object is active and the button is
        // enabled.
        manager.myButton.onClick = manager.RestartLevel;

        // Inactive, so Engine.Live skips it: it gets no messages, no Find sees it and it collides
        // with nothing. Instantiate makes active copies whose components are shallow copies, all
        // sharing this dropItems array.
        var bullet = Body("Bullet", 0.2f, 0.2f, true, false);
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<Bullet>().dropItems = new[]
        {
            Body("Health", 0.8f, 0.8f, true, false).AddComponent<Health>().gameObject,
            Body("Faster Gun", 0.8f, 0.8f, true, false).AddComponent<fasterGun>().gameObject,
            Body("Explosion", 2, 2, false, false).AddComponent<ExplosionLifetime>().gameObject,
        };

        manager.spawnEnemies = new GameObject("Spawner").AddComponent<SpawnEnemies>();
        manager.spawnEnemies.enemyPrefabs = new[] { Enemy("Enemy", 2), Enemy("Fast Enemy", 3.5f) };
        // Paired by index with enemyPrefabs; the tests expect a weight of 0 never to be picked.
        manager.spawnEnemies.spawnWeights = new[] { 3f, 1f };

        // The player and enemies are non-trigger boxes, so their contact reaches
        // OnCollisionEnter2D on both. Bullets, pickups and walls are triggers and reach
        // OnTriggerEnter2D instead.
        var player = Body("Player", 1, 1, false, true);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        var controller = player.AddComponent<playerController>();
        controller.speed = 5;
        controller.rotationSpeed = 360;
        controller.healthText = Label("Health: 100");
        var shoot = player.AddComponent<PlayerShoot>();
        shoot.bulletPrefab = bullet;
        shoot.gun = player.transform;
        shoot.bulletSpeed = 12;
        shoot.timeBetweenShots = 0.25f;

        // Beyond the view and beyond where enemies spawn, to remove the bullets that leave; apart,
        // since each removes whatever enters it.
        Wall(0, 10, 26, 2);
        Wall(0, -10, 26, 2);
        // The top and bottom walls cover x from -13 to 13, and the side walls cover y from -9 to
        // 9. The corners only meet at edges, where Physics finds no overlap: 2 * 14 = 28 equals 26
        // + 2.
        Wall(-14, 0, 2, 18);
        Wall(14, 0, 2, 18);
    }

    /// <summary>Runs that many seconds of frames.</summary>
    public static void Run(float seconds)
    {
        // Engine.Step advances Time.now by the same 0.02 * timeScale as deltaTime, so 1.5 seconds
        // gives 75 steps and 0.1 gives 5.
        for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
            Engine.Step();
    }

    static Text Label(string text)
    {
        var label = new GameObject(text).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>An object with a box collider; one that is not active is a prefab.</summary>
    static GameObject Body(string name, float width, float height, bool trigger, bool active)
    {
        var body = new GameObject(name);
        var box = body.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        // Instantiate builds a new GameObject, so copies start active however the template was
        // left.
        body.SetActive(active);
        return body;
    }

    static GameObject Enemy(string name, float speed)
    {
        var enemy = Body(name, 1, 1, false, false);
        enemy.AddComponent<Rigidbody2D>();
        var movement = enemy.AddComponent<EnemyMovement>();
        movement.speed = speed;
        movement.rotaionSpeed = 180;
        movement.screenBorder = 40;
        enemy.AddComponent<PlayerAwareness>().playerAwarenessDistance = 4;
        return enemy;
    }

    static void Wall(float x, float y, float width, float height)
    {
        var wall = Body("Wall", width, height, true, true);
        wall.transform.position = new Vector3(x, y);
        wall.AddComponent<DestroyOnTrigger>();
    }
}
