/*
 * Each frame, stores the unit direction from this object to the player and sets AwareOfPlayer when
 * the player is within playerAwarenessDistance; EnemyMovement reads both. The player is looked up
 * once in Awake.
 */
using UnityEngine;

public partial class PlayerAwareness : MonoBehaviour
{

    Transform player;

    public bool AwareOfPlayer { get; private set; }

    private void Awake()
    {
        player = FindAnyObjectByType<playerController>().transform;
    }

    private void Update()
    {

        Vector2 enemyToPlayerVector = player.position - transform.position;
        DirectionToPlayer = enemyToPlayerVector.normalized;

        if (enemyToPlayerVector.magnitude <= playerAwarenessDistance)
        {
            AwareOfPlayer = true;
            
        }
        else
        {
            AwareOfPlayer = false;
            
        }

    }

    
}
