/*
 * Loops through the waypoints without a pause, easing toward each one and wrapping to the first
 * after the last. The gizmo draws the closed loop.
 */
using UnityEngine;

public class Flyer5 : Flyer
{
    public Transform[] waypoints;
    [SerializeField] int currentWaypointIndex = 0;

    void Update()
    {
        if (waypoints.Length > 0 && currentWaypointIndex < waypoints.Length)
        {
            // Vector3.Slerp treats positions as directions from the world origin, so the path arcs
            // around the origin instead of going straight.
            transform.position = Vector3.Slerp(transform.position, waypoints[currentWaypointIndex].position, moveSpeed * Time.deltaTime);

            if (Vector3.Distance(transform.position, waypoints[currentWaypointIndex].position) < 0.01f)
            {
                currentWaypointIndex++;
            }
        }

        if (currentWaypointIndex == waypoints.Length)
        {
            // Wrapping in the same frame means it never waits at the last waypoint.
            currentWaypointIndex = 0;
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

            Gizmos.DrawLine(waypoints[waypoints.Length - 1].transform.position, waypoints[0].transform.position);

        }

    }
}
