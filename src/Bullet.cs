using System;
using UnityEngine;

/// <summary>
/// Destroys any enemy it touches, scores it, may spawn a pickup there, then removes itself. Hits on
/// non-enemy colliders leave the bullet alive.
/// </summary>
public class Bullet : MonoBehaviour
{
    public GameManager Manager;
    public float dropChance = 0.3f; // 30% chance to drop an item

    public GameObject[] dropItems; // Add multiple drop prefabs for variation

    private void Awake()
    {
        Manager = FindObjectOfType<GameManager>();
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<EnemyMovement>())
        {
            Destroy(collision.gameObject);
            Manager.AddScore();
            // Try to drop an item on enemy death
            TryDropItem(collision.transform.position);

            Destroy(gameObject);

        }
    }

    private void TryDropItem(Vector2 position)
    {
        // Random.value lies in [0,1], so dropChance 0.3 drops on about 3 kills in 10; 0 never
        // drops, 1 always does.
        if (UnityEngine.Random.value < dropChance)
        {
            // Choose a random item from the array to drop
            int randomIndex = UnityEngine.Random.Range(0, dropItems.Length);
            Instantiate(dropItems[randomIndex], position, Quaternion.identity);
        }
    }
}
