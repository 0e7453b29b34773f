/*
 * Follows the waypoints in order once and stops after the last one. In the editor, it draws yellow
 * lines between consecutive waypoints.
 */
using UnityEngine;

public class Flyer3 : Flyer
{
    public Transform[] waypoints;
    [SerializeField] int currentWaypointIndex = 0;

    void Update()
    {
        if (waypoints.Length > 0 && currentWaypointIndex < waypoints.Length)
        {
            // Each frame it covers a fraction moveSpeed * deltaTime of the gap, for example 5 *
            // 0.02 = 10%, so it slows down near each point.
            transform.position = Vector3.Slerp(transform.position, waypoints[currentWaypointIndex].position, moveSpeed * Time.deltaTime);

            // The approach never reaches zero distance exactly, so the 0.01 threshold is needed
            // for it to advance.
            if (Vector3.Distance(transform.position, waypoints[currentWaypointIndex].position) < 0.01f)
            {
                currentWaypointIndex++;
            }
        }
    }
    private void OnDrawGizmos()
    {

        Gizmos.color = Color.yellow;

        if (waypoints.Length > 1)
        {
            for (int i = 0; i < waypoints.Length - 1; i++)
            {
                Gizmos.DrawLine(waypoints[i].position, waypoints[i + 1].position);
            }

        }

    }
}
