using UnityEngine;

/// <summary>
/// Health pickup that expires after lifetime seconds and adds healthValue to the player on contact.
/// </summary>
public partial class Health : MonoBehaviour
{
    /// <summary>
    /// The player caps health at 100 on its next physics step, so overheal is lost.
    /// </summary>
    public int healthValue = 15; // Health restored when picked up

    private playerController Player;

    private void Awake()
    {
        // Destroy the health item after a certain amount of time
        Destroy(gameObject, lifetime);
        // Looks up the player once; the pickup then adds health to that instance.
        Player = FindObjectOfType<playerController>();
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Check if collided with the player
        if (collision.GetComponent<playerController>())
        {
            // Restore player health
            Player.health += healthValue;

            // Destroy health item after pickup
            Destroy(gameObject);
        }
    }
}
