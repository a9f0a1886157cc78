/*
 * Fires bullets from the gun transform at a fixed interval while the fire input is held, and can
 * temporarily shorten that interval. OnFire only records the button state; Update does the timing
 * and spawns bullets moving along the player's up axis.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public partial class PlayerShoot : MonoBehaviour
{
    public GameObject bulletPrefab;

    bool isFiring;
    public Transform gun;
    public float timeBetweenShots; // Time between each shot
    private float lastFireTime; // Tracks when the last shot was fired
    private bool isBoosted = false; // Track whether the player is boosted
    private float originalTimeBetweenShots;

    private void Awake()
    {
        originalTimeBetweenShots = timeBetweenShots;
       
    }

    private void Update()
    {
        // With timeBetweenShots 0.5 and a shot at 2.0 s, the next fires on the first Update at or
        // after 2.5 s.
        if(isFiring && Time.time - lastFireTime >= timeBetweenShots)
        {
            FireBullet();
            lastFireTime = Time.time;
        }
        
    }
    private void OnFire(InputValue inputValue)
    {
        isFiring = inputValue.isPressed;
    }

    private void FireBullet()
    {
        GameObject bullet = Instantiate(bulletPrefab, gun.position, transform.rotation);
        // Only set the linear velocity
        bullet.GetComponent<Rigidbody2D>().velocity = bulletSpeed * transform.up;
    }

    public void ApplyShootSpeedBoost(float boostMultiplier, float boostDuration)
    {
        // A boost requested while one is active is ignored, not stacked or extended.
        if (isBoosted)
            return;
        StartCoroutine(ShootSpeedBoostCoroutine(boostMultiplier, boostDuration));
    }

    private IEnumerator ShootSpeedBoostCoroutine(float boostMultiplier, float boostDuration)
    {
        isBoosted = true;
        // A multiplier of 2 turns a 0.5 s interval into 0.25 s.
        timeBetweenShots /= boostMultiplier; // Apply the boost
        Debug.Log("Shooting speed boosted! New timeBetweenShots: " + timeBetweenShots);
        yield return new WaitForSeconds(boostDuration);

        // Restores the value captured in Awake, not the value from before the boost.
        timeBetweenShots = originalTimeBetweenShots; // Revert back to original shooting speed
        Debug.Log("Boost expired. Shooting speed reverted: " + timeBetweenShots);
        isBoosted = false;
    }
}
