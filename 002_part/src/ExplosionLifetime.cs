using UnityEngine;

public class ExplosionLifetime : MonoBehaviour
{
    /// <summary>
    /// Measured in seconds.
    /// </summary>
    public float lifetime = 1f; // 爆炸持续时间
}
