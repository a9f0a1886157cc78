using UnityEngine;

public class fasterGun : MonoBehaviour
{
    public float boostDuration = 5f; // 加成效果持续时间
    /// <summary>
    /// Divides the shot interval, so values above 1 fire faster.
    /// </summary>
    public float boostMultiplier = 2.0f; // 射击速度提升倍率
    public float lifetime = 10f; // 掉落物存在10秒后消失

    private void Awake()
    {
        // Destroy the pickup after a certain amount of time
        Destroy(gameObject, lifetime);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Check if collided with the player
        if (collision.GetComponent<playerController>())
        {
            // Speed up that player's shooting for a while
            collision.GetComponent<PlayerShoot>().ApplyShootSpeedBoost(boostMultiplier, boostDuration);

            // Remove the pickup once it is used
            Destroy(gameObject);
        }
    }
}
