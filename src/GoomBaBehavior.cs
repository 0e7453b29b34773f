/*
 * Holds a check that casts a one-unit ray to the right against groundLayerMask and draws the ray
 * green on a hit, red otherwise.
 */
using UnityEngine;

public class GoomBaBehavior : MonoBehaviour
{
    LayerMask groundLayerMask;

    void Update()
    {
        
    }

    private void CheckGrounded()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector3.right, 1f, groundLayerMask);
        if (hit.collider != null)
        {
            Debug.DrawRay(transform.position, Vector3.right, Color.green);
        }
        else
        {
            Debug.DrawRay(transform.position, Vector3.right, Color.red);
        }
    }
}
