using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public float speed = 5f; // 控制飞机下落速度
    public float rotaionSpeed;
    public float changeDirection;
    public float screenBorder;
}
