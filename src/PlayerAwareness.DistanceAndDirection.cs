/*
 * Stores the awareness range and a player direction that only this class can set.
 */
using UnityEngine;

public partial class PlayerAwareness : MonoBehaviour
{
    public float playerAwarenessDistance = 5.0f;

    public Vector2 DirectionToPlayer { get; private set; }
}
