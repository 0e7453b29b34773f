/*
 * Sets the gizmo colour to white in the editor and loops once per room count.
 */
using UnityEngine;

public class DrawGizmos : MonoBehaviour
{
    public float roomX;
    public float roomY;
    public int roomNumer;


    private void OnDrawGizmos()
    {
        Gizmos.color = Color.white;
        for (int i = 0; i < roomNumer; i++)
        {
        }
    }
}
