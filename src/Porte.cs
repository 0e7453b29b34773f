/*
 * Moves the player to the target point when they enter the trigger, and draws a blue editor line
 * from the door to that point.
 */
using UnityEngine;

public class Porte : MonoBehaviour
{
    [SerializeField] Transform tp;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            TraversePorte(collision.transform);
        }
    }

    void TraversePorte(Transform toTP)
    {
        toTP.position = tp.position;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawLine(transform.position, tp.position);
    }
}
