/*
 * Holds the player's movement and rotation speeds as public inspector-editable fields.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class playerController : MonoBehaviour
{
    public float speed = 150f;
    public float rotationSpeed = 90f;
}
