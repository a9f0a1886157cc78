/*
 * Adds a public lifetime to Health, defaulting to ten seconds.
 */
using UnityEngine;

public partial class Health : MonoBehaviour
{
    public float lifetime = 10f; // 掉落物存在的时间
}
