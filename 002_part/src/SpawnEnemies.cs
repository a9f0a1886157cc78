using System.Collections;
using UnityEngine;

public class SpawnEnemies : MonoBehaviour
{
    [Header("Enemy Settings")]
    public GameObject[] enemyPrefabs;
    public float[] spawnWeights; // 这个数组存储每种敌人的生成概率
    public float spawnInterval;
    public float spawnPadding;
    public void IncreaseSpawnRate()
    {
        // Each call cuts the interval by 10%, so 2.0 becomes 1.8, then 1.62.
        spawnInterval *= 0.9f;
    }

    IEnumerator SpawnEnemy()
    {
        while (true)
        {
            // With interval 2 and padding 0.5 the wait falls between 0.5 and 2.5 seconds.
            float nextEnemySpawnWaitTime = Random.Range(spawnInterval * 0.5f, spawnInterval * 1.5f) - spawnPadding;

            yield return new WaitForSeconds(nextEnemySpawnWaitTime);
        }
    }
}
