using UnityEngine;

public class Bullet : MonoBehaviour
{
    public GameManager Manager;
    public GameObject[] dropItems; // 掉落物的数组
    /// <summary>
    /// Read as a probability between 0 and 1.
    /// </summary>
    public float dropChance = 0.5f; // 掉落物的概率，范围0-1
}
