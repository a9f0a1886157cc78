using UnityEngine;
using UnityEngine.UI;

public class playerController : MonoBehaviour
{
    public float speed = 150f;
    public float rotationSpeed = 90f;
    /// <summary>
    /// Starting health as a whole number of hits.
    /// </summary>
    public int health = 3;
    public float yLimit = 5f; // 飞机y轴宽度

    public GameManager Manager;
    public Text healthText;
}
