using UnityEngine;

/// <summary>
/// Explosion that destroys anything it collides with, scoring each, and removes itself after
/// lifetime seconds.
/// </summary>
public class ExplosionLifetime : MonoBehaviour
{
    public float lifetime = 5f; // Lifetime of the explosion in seconds

    private GameManager gameManager;
    // Start is called before the first frame update
    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
        Destroy(gameObject, lifetime);
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        // Every colliding object is destroyed and scored, not only enemies.
        Destroy(other.gameObject);
        gameManager.AddScore();
    }
}
