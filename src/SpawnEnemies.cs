/*
 * Spawns one enemy at once and then one every spawnInterval seconds for as long as this object
 * runs. Each spawn picks a prefab by weighted chance, places it just outside one of the four edges
 * of an orthographic view, and aims its initial velocity at the world origin. IncreaseSpawnRate
 * shortens the interval by ten percent per call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpawnEnemies : MonoBehaviour
{
    [Header("Enemy Settings")]
    public GameObject[] enemyPrefabs;
    /// <summary>
    /// Matched to enemyPrefabs by index and must be at least as long.
    /// </summary>
    public float[] spawnWeights;
    Camera _camera;

    public float spawnInterval = 3f;
    public float spawnPadding = 2f;
    private float spawnRateMultiplier = 0.9f;
    // Start is called before the first frame update
    private void Start()
    {
        _camera = Camera.main;
        StartCoroutine(SpawnEnemiesAtIntervals());
    }

    private IEnumerator SpawnEnemiesAtIntervals()
    {
        while(true)
        {
            SpawnEnemy();

            // spawnInterval is reread every loop, so IncreaseSpawnRate changes the next wait.
            yield return new WaitForSeconds(spawnInterval);
        }
    }

    private void SpawnEnemy()
    {
        GameObject enemyPrefab = GetRandomEnemyBasedOnWeight();

        Vector2 spawnPosition = GetOffscreenPosition(spawnPadding);

        GameObject enemyInstance = Instantiate(enemyPrefab, spawnPosition, Quaternion.identity);

        SetEnemyInitialDirection(enemyInstance);

    }

    private GameObject GetRandomEnemyBasedOnWeight()
    {
        float totalWeight = 0;
        foreach (var weight in spawnWeights)
        { 
            totalWeight += weight; 
        }

        // Weights 1 and 3 give a total of 4; a roll of 2.5 passes the first cumulative bound of 1,
        // stops at 4 and returns the second prefab.
        float randomValue = Random.Range(0, totalWeight);

        float cumulativeWeight = 0;
        for(int i = 0; i < enemyPrefabs.Length; i++)
        {
            cumulativeWeight += spawnWeights[i];
            if (randomValue <= cumulativeWeight)
            { 
                return enemyPrefabs[i]; 
            }
        }
        // Fallback if the loop ends without a match.
        return enemyPrefabs[0];
    }

    private Vector2 GetOffscreenPosition(float padding)
    {
        // orthographicSize is half the view height; size 5 with a 16:9 aspect gives a view 10 by
        // about 17.8 units, measured around the world origin rather than the camera, so the top
        // side spawns at y = 5 + 2 = 7.
        float screenHeight = _camera.orthographicSize * 2;
        float screenWidth = screenHeight * _camera.aspect;

        int offscreenSide = Random.Range(0, 4);

        Vector2 offscreenPosition = Vector2.zero;

        switch (offscreenSide)
        {
            case 0:
                offscreenPosition = new Vector2(Random.Range(-screenWidth / 2, screenWidth / 2), screenHeight / 2 + padding);
                break;
            case 1:
                offscreenPosition = new Vector2(Random.Range(-screenWidth / 2, screenWidth / 2), -screenHeight / 2 - padding);
                break;
            case 2:
                offscreenPosition = new Vector2(-screenWidth / 2 - padding, Random.Range(-screenHeight / 2, screenHeight / 2));
                break;
            case 3:
                offscreenPosition = new Vector2(screenWidth / 2 + padding, Random.Range(-screenHeight / 2, screenHeight / 2));
                break;
        }
        return offscreenPosition;
    }

    public void IncreaseSpawnRate()
    {
            // 3 s becomes 2.7, then 2.43.
            spawnInterval *= spawnRateMultiplier;

        Debug.Log("Spawn rate increased! New min spawn delay: " + spawnInterval);
    }
    private void SetEnemyInitialDirection(GameObject enemy)
    {
        Rigidbody2D rb = enemy.GetComponent<Rigidbody2D>();

        // Points at the world origin; velocity is set only when both Rigidbody2D and EnemyMovement
        // are present.
        Vector2 targetDirection = (Vector2.zero - (Vector2)enemy.transform.position).normalized;

        if (rb != null)
        {
            EnemyMovement movement = enemy.GetComponent<EnemyMovement>();
            if (movement != null)
            {
                rb.velocity = targetDirection * movement.speed;
            }
        }

    }
    
}
