/*
 * Moves any Player-tagged collider that enters the trigger to teleportPosition.
 */
using UnityEngine;

public class teleportdoor : MonoBehaviour
{
    public Vector2 teleportPosition;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player")){
            other.transform.position = teleportPosition;
        }
    }
}
