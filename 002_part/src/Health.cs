using UnityEngine;

public class Health : MonoBehaviour
{
    public int healthValue = 1; // 增加的血量
    /// <summary>
    /// Measured in seconds.
    /// </summary>
    public float lifetime = 10f; // 掉落物存在的时间
}
