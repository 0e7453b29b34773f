/*
 * Moves left in local space at moveSpeed units per second.
 */
using UnityEngine;

public class Flyer1 : Flyer
{
    
    void Update()
    {
        transform.Translate(Vector3.left * moveSpeed * Time.deltaTime);
    }

}
