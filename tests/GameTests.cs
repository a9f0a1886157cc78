/*
 * Exercises the game end to end. Each test's constructor registers GameScene, loads it afresh
 * through SceneManager, looks up the manager, player, shooter and spawner, and disables the
 * spawner so that only the enemies a test places exist. Tests then feed input as SendMessage
 * calls, advance time with GameScene.Run or Engine.Step, and assert on component fields and
 * Engine.objects. Engine and SceneManager keep their state in static fields, so parallel runs are
 * turned off for the assembly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in's scene is shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the start's own scene, with the spawner off unless it says otherwise, and plays it
/// through the stand-in's frames.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Taken from the freshly built scene; after another LoadScene they refer to destroyed objects,
    /// which read false.
    /// </summary>
    readonly GameManager manager;
    readonly playerController player;
    readonly PlayerShoot shoot;
    readonly SpawnEnemies spawner;

    public GameTests()
    {
        SceneManager.scenes[0] = GameScene.Build;
        SceneManager.LoadScene(0);
        manager = Object.FindObjectOfType<GameManager>();
        player = Object.FindObjectOfType<playerController>();
        shoot = player.GetComponent<PlayerShoot>();
        spawner = manager.spawnEnemies;
        // SendMessage skips a disabled Behaviour entirely, Start included. No frame has run yet,
        // so a test that re-enables it before its first step still gets Start. Enabling it only
        // after a step would skip Start, because ready is kept per object.
        spawner.enabled = false;
    }

    void Send(string message, object value) => player.gameObject.SendMessage(message, new InputValue(value));
    /// <summary>
    /// The copy is active and joins Engine.objects at once, but it gets Awake and Start only on the
    /// next Engine.Step.
    /// </summary>
    static GameObject Place(GameObject prefab, float x, float y) => Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity);
    /// <summary>
    /// Templates fail the activeSelf check, and a destroyed object leaves Engine.objects in the
    /// step that destroys it, so only live objects are counted.
    /// </summary>
    static List<GameObject> All<T>() => Engine.objects.Where(o => o.activeSelf && o.GetComponent<T>() != null).ToList();
    /// <summary>
    /// Single throws unless exactly one drop template carries T.
    /// </summary>
    GameObject Drop<T>() => shoot.bulletPrefab.GetComponent<Bullet>().dropItems.Single(d => d.GetComponent<T>() != null);

    GameObject StillEnemy(float x, float y)
    {
        var enemy = Place(spawner.enemyPrefabs[0], x, y);
        enemy.GetComponent<EnemyMovement>().speed = 0;
        return enemy;
    }

    [Fact]
    public void MoveInputMovesAndTurnsThePlayerWithinTheYLimit()
    {
        Send("OnMove", new Vector2(1, 1));
        // 1.5 s is 75 steps. At speed 5, full velocity from the first step would give x = 7.5, the
        // top of the accepted range, and y may pass yLimit by one step of 5 * 0.02 = 0.1.
        GameScene.Run(1.5f);

        Vector2 velocity = player.GetComponent<Rigidbody2D>().velocity, up = player.transform.up;
        Assert.Equal(player.speed, velocity.x, 0.01f);
        Assert.Equal(player.speed, velocity.y, 0.01f);
        Assert.InRange(player.transform.position.x, 6f, 7.5f);
        Assert.InRange(player.transform.position.y, player.yLimit, player.yLimit + player.speed * Time.deltaTime);
        Assert.Equal(0.707f, up.x, 0.01f);
        Assert.Equal(0.707f, up.y, 0.01f);
        Assert.True(player.GetComponent<Animator>().parameters["isMoving"]);
    }

    [Fact]
    public void HeldFireShootsAlongUpAtMostOncePerIntervalUntilReleased()
    {
        // A 90 degree turn about z makes up (-1, 0), so the bullets travel along -x.
        player.transform.rotation = Quaternion.AngleAxis(90, new Vector3(0, 0, 1));
        shoot.bulletSpeed = 2;
        Send("OnFire", 1f);
        GameScene.Run(1);
        Send("OnFire", 0f);

        var bullets = All<Bullet>();
        // One second is 50 steps, which leaves room for at most four shots 0.25 s apart.
        Assert.InRange(bullets.Count, 2, 4);
        foreach (var bullet in bullets)
        {
            Assert.Equal(-2, bullet.GetComponent<Rigidbody2D>().velocity.x, 0.001f);
            Assert.Equal(0, bullet.transform.position.y, 0.001f);
        }
        for (int i = 1; i < bullets.Count; i++)
            Assert.True(bullets[i].transform.position.x - bullets[i - 1].transform.position.x >= shoot.timeBetweenShots * 2 - 0.001f);
        GameScene.Run(1);
        Assert.Equal(bullets.Count, All<Bullet>().Count);
    }

    [Fact]
    public void AnEnemySpawnsOutsideTheViewAtOnceAndAnotherEachInterval()
    {
        spawner.enabled = true;
        Engine.Step();
        Vector3 screen = Camera.main.WorldToScreenPoint(All<EnemyMovement>().Single().transform.position);
        // WorldToScreenPoint maps the view to 0..1920 by 0..1080, so any coordinate outside those
        // ranges lies out of view.
        Assert.True(screen.x < 0 || screen.x > Camera.main.pixelWidth || screen.y < 0 || screen.y > Camera.main.pixelHeight);

        GameScene.Run(spawner.spawnInterval - 0.1f);
        Assert.Equal(1, All<EnemyMovement>().Count);
        GameScene.Run(0.2f);
        Assert.Equal(2, All<EnemyMovement>().Count);
    }

    [Fact]
    public void AnAwareEnemyHeadsForThePlayerAndOneOffScreenIsPutBackInside()
    {
        var chaser = Place(spawner.enemyPrefabs[0], 3, 0);
        var outside = Place(spawner.enemyPrefabs[0], 30, 0);
        Engine.Step();
        float border = outside.GetComponent<EnemyMovement>().screenBorder;
        // A 40 pixel border is about 0.37 units of the 17.78 unit wide view. At x = 30 the enemy
        // touches no wall, since the right wall spans x 13 to 15.
        Assert.InRange(Camera.main.WorldToScreenPoint(outside.transform.position).x, border, Camera.main.pixelWidth - border);

        GameScene.Run(1);
        Vector2 heading = chaser.GetComponent<Rigidbody2D>().velocity.normalized;
        Vector2 toPlayer = (player.transform.position - chaser.transform.position).normalized;
        // A dot product above 0.95 means a heading within about 18 degrees of the player. The
        // chaser starts 3 units away, inside the awareness distance of 4.
        Assert.True(heading.x * toPlayer.x + heading.y * toPlayer.y > 0.95f);
    }

    [Fact]
    public void ABulletRemovesAnEnemyAndItselfScoresAndDropsAnItemThere()
    {
        shoot.bulletPrefab.GetComponent<Bullet>().dropChance = 1;
        var enemy = StillEnemy(0, 3);
        Send("OnFire", 1f);
        for (int i = 0; i < 50 && All<Bullet>().Count == 0; i++)
            Engine.Step();
        Send("OnFire", 0f);
        // The 0.2 bullet overlaps the 1 by 1 enemy once its centre is within 0.6 of y = 3. Moving
        // at 12 units per second from the origin, it gets there about 0.2 s after firing.
        GameScene.Run(0.3f);

        Assert.False(enemy);
        Assert.Equal(0, All<Bullet>().Count);
        Assert.Equal(1, manager.playerScore);
        Assert.Equal("Score: 1", manager.scoreText.text);
        var drop = Engine.objects.Single(o => o.activeSelf && (o.GetComponent<Health>() != null || o.GetComponent<fasterGun>() != null || o.GetComponent<ExplosionLifetime>() != null));
        // The drop sits exactly at the enemy's position, not at the bullet's.
        Assert.Equal(new Vector3(0, 3), drop.transform.position);
    }

    [Fact]
    public void AHealthPickupHealsThePlayerOnTouchAndExpiresUntouched()
    {
        player.health = 50;
        var touched = Place(Drop<Health>(), 0, 0);
        // A 0.8 pickup touches the 1 by 1 player only within 0.9 units on both axes, so the pickup
        // at x = 5 is never touched.
        var untouched = Place(Drop<Health>(), 5, 0);
        GameScene.Run(0.1f);
        Assert.Equal(50 + touched.GetComponent<Health>().healthValue, player.health);
        Assert.False(touched);

        // Counting the 0.1 s already run, this reaches 0.1 s before the lifetime, and the next 0.2
        // s reaches 0.1 s after it.
        GameScene.Run(untouched.GetComponent<Health>().lifetime - 0.2f);
        Assert.True(untouched);
        GameScene.Run(0.2f);
        Assert.False(untouched);
    }

    [Fact]
    public void HealingPastFullIsCappedOnTheNextPhysicsStep()
    {
        Place(Drop<Health>(), 0, 0);
        Engine.Step();
        // 115 is 100 plus the pickup's healthValue, which stays above full until the next step.
        Assert.Equal(115, player.health);
        Engine.Step();
        Assert.Equal(100, player.health);
        Assert.Equal("Health: 100", player.healthText.text);
    }

    [Fact]
    public void AFasterGunPickupDividesTheShotIntervalForItsDurationAndExpiresUntouched()
    {
        var touched = Place(Drop<fasterGun>(), 0, 0);
        var untouched = Place(Drop<fasterGun>(), 5, 0);
        var boost = touched.GetComponent<fasterGun>();
        GameScene.Run(0.1f);
        Assert.Equal(0.25f / boost.boostMultiplier, shoot.timeBetweenShots);
        Assert.False(touched);

        GameScene.Run(boost.boostDuration - 0.2f);
        Assert.Equal(0.25f / boost.boostMultiplier, shoot.timeBetweenShots);
        GameScene.Run(0.2f);
        Assert.Equal(0.25f, shoot.timeBetweenShots);

        // Elapsed time is now boostDuration + 0.1, so this run ends 0.1 s before the pickup's
        // lifetime and the next run 0.1 s after it.
        GameScene.Run(boost.lifetime - boost.boostDuration - 0.2f);
        Assert.True(untouched);
        GameScene.Run(0.2f);
        Assert.False(untouched);
    }

    [Fact]
    public void ABoostDuringABoostIsIgnoredAndTheIntervalGoesBackToTheInspectorValue()
    {
        Place(Drop<fasterGun>(), 0, 0);
        GameScene.Run(1);
        Place(Drop<fasterGun>(), 0, 0);
        GameScene.Run(0.1f);
        Assert.Equal(0.125f, shoot.timeBetweenShots);
        // This brings the total since the first pickup to 5.2 s.
        GameScene.Run(4.1f);
        Assert.Equal(0.25f, shoot.timeBetweenShots);
    }

    [Fact]
    public void AnExplosionRemovesAndScoresWhatItTouchesThenExpires()
    {
        var enemy = StillEnemy(5, 0);
        // The 2 by 2 explosion and the enemy are both non-triggers, so they meet through
        // OnCollisionEnter2D. At x = 5 neither touches the player at the origin.
        var explosion = Place(Drop<ExplosionLifetime>(), 5, 0);
        GameScene.Run(0.1f);
        Assert.False(enemy);
        Assert.Equal(1, manager.playerScore);

        GameScene.Run(explosion.GetComponent<ExplosionLifetime>().lifetime - 0.2f);
        Assert.True(explosion);
        GameScene.Run(0.2f);
        Assert.False(explosion);
    }

    [Fact]
    public void AWallRemovesWhatEntersIt()
    {
        var bullet = Place(shoot.bulletPrefab, 0, 7);
        bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 5);
        // The top wall's lower edge is at y = 9, so the bullet overlaps it past y = 8.9. At 5
        // units per second it gets there after 0.38 s.
        GameScene.Run(0.5f);
        Assert.False(bullet);
    }

    [Fact]
    public void ABulletThatMeetsAnythingButAnEnemyStays()
    {
        var bullet = Place(shoot.bulletPrefab, 0, 0);
        GameScene.Run(0.1f);
        Assert.True(bullet);
        Assert.Equal(0, manager.playerScore);
    }

    [Fact]
    public void EnemyContactCostsHealthAndDeathEndsTheGame()
    {
        StillEnemy(0, 0);
        Send("OnMove", new Vector2(1, 0));
        GameScene.Run(0.5f);
        // Engine keeps a touching pair until the boxes separate, so one long contact costs health
        // only once: 15.
        Assert.Equal(85, player.health);

        player.health = 15;
        StillEnemy(player.transform.position.x, player.transform.position.y);
        GameScene.Run(0.1f);
        Assert.Equal("Health: 0", player.healthText.text);
        Assert.True(player.GetComponent<Animator>().parameters["isDead"]);
        Assert.True(manager.gameOverText.enabled);
        Assert.True(manager.myButton.gameObject.activeSelf);
        Vector3 stopped = player.transform.position;
        GameScene.Run(0.5f);
        Assert.Equal(stopped, player.transform.position);
    }

    [Fact]
    public void AfterDeathMoveInputAndFurtherContactsChangeNothing()
    {
        player.health = 15;
        StillEnemy(0, 0);
        GameScene.Run(0.1f);
        Send("OnMove", new Vector2(1, 0));
        StillEnemy(0, 0);
        GameScene.Run(0.5f);
        // Vector3 compares exactly, so the player must not have moved at all.
        Assert.Equal(Vector3.zero, player.transform.position);
        Assert.Equal("Health: 0", player.healthText.text);
    }

    [Fact]
    public void At20PointsTheSpawnIntervalShrinksToNineTenthsOnce()
    {
        for (int i = 0; i < 20; i++)
            manager.AddScore();
        GameScene.Run(0.1f);
        Assert.Equal(3f * 0.9f, spawner.spawnInterval, 0.0001f);

        // Kills scored before one Update jump from 20 past 40.
        for (int i = 0; i < 21; i++)
            manager.AddScore();
        GameScene.Run(0.1f);
        Assert.Equal(3f * 0.9f * 0.9f, spawner.spawnInterval, 0.0001f);
    }

    [Fact]
    public void TheWeightedPickGivesThePrefabWhoseShareTheRollFallsIn()
    {
        spawner.enabled = true;
        spawner.spawnWeights = new[] { 0f, 1f };
        spawner.spawnInterval = 0.1f;
        GameScene.Run(1);
        var enemies = All<EnemyMovement>();
        Assert.NotEmpty(enemies);
        Assert.All(enemies, enemy => Assert.Equal(spawner.enemyPrefabs[1].name, enemy.name));
    }

    [Fact]
    public void ClickingTheShownRestartButtonBuildsTheSceneAfresh()
    {
        manager.AddScore();
        player.health = 15;
        StillEnemy(0, 0);
        GameScene.Run(0.1f);
        manager.myButton.Click();
        Engine.Step();

        var fresh = Object.FindObjectOfType<GameManager>();
        // The old reference reads false because its object was destroyed when the scene was
        // cleared.
        Assert.False(player);
        Assert.Equal(0, fresh.playerScore);
        Assert.Equal(100, Object.FindObjectOfType<playerController>().health);
        Assert.False(fresh.myButton.gameObject.activeSelf);
    }
}
