using UnityEngine;

public class PlayerAwareness : MonoBehaviour
{
    public float playerAwarenessDistance = 5.0f;

    public bool AwareOfPlayer { get; private set; }

    /// <summary>
    /// Stored as a 2D direction toward the player.
    /// </summary>
    public Vector2 DirectionToPlayer { get; private set; }
}
