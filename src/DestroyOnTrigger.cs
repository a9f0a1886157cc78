/*
 * Destroys any object that enters this object's 2D trigger.
 */
using UnityEngine;

public class DestroyOnTrigger : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other) 
    {
        Destroy(other.gameObject);
    }
}
