using UnityEngine;

public class fasterGun : MonoBehaviour
{
    public float boostDuration = 5f; // 加成效果持续时间
    /// <summary>
    /// Divides the shot interval, so values above 1 fire faster.
    /// </summary>
    public float boostMultiplier = 2.0f; // 射击速度提升倍率
    public float lifetime = 10f; // 掉落物存在10秒后消失
}
