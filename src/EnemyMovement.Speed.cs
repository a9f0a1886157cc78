/*
 * Declares a public enemy movement speed, defaulting to 5 and editable in the Unity inspector.
 */
using UnityEngine;

public partial class EnemyMovement : MonoBehaviour
{
    public float speed = 5f; // 控制飞机下落速度
}
