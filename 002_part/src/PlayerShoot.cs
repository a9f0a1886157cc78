using System.Collections;
using UnityEngine;

public class PlayerShoot : MonoBehaviour
{
    public GameObject bulletPrefab; // 子弹Prefab
    public float bulletSpeed = 200f; // 子弹飞行速度
    public Transform gun;
    public float timeBetweenShots;
    /// <summary>
    /// Each call starts its own coroutine, so boosts can overlap and stack.
    /// </summary>
    public void ApplyShootSpeedBoost(float boostMultiplier, float boostDuration)
    {
        StartCoroutine(BoostCoroutine(boostMultiplier, boostDuration));
    }

    private IEnumerator BoostCoroutine(float boostMultiplier, float boostDuration)
    {
        // A multiplier of 2 halves the interval, for example 0.4 becomes 0.2 seconds.
        timeBetweenShots /= boostMultiplier; // 提高射击速率（减少射击间隔）

        yield return new WaitForSeconds(boostDuration); // 等待加成时间结束

        // Multiplies back by the same value, undoing only this boost's own division.
        timeBetweenShots *= boostMultiplier; // 恢复原来的射击间隔
    }
}
