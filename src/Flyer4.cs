/*
 * Loops through the waypoints, easing toward each one, and waits delay seconds at the end before
 * starting again from the first. The gizmo draws the closed loop in yellow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Flyer4 : Flyer
{
    public Transform[] waypoints;
    [SerializeField] int currentWaypointIndex = 0;

    void Update()
    {
        if (waypoints.Length > 0 && currentWaypointIndex < waypoints.Length)
        {
            // Lerp by moveSpeed * deltaTime covers a fixed fraction of the remaining distance each
            // frame, e.g. 4 * 0.02 = 8%.
            transform.position = Vector3.Lerp(transform.position, waypoints[currentWaypointIndex].position, moveSpeed * Time.deltaTime);

            if (Vector3.Distance(transform.position, waypoints[currentWaypointIndex].position) < 0.01f)
            {
                currentWaypointIndex++;
            }
        }

        // Counting past the last waypoint starts one Delay, which sets the index back to 0.
        if (currentWaypointIndex == waypoints.Length)
        {
            // Setting the index to Length + 1 stops both the movement block and this block until
            // Delay sets it to 0.
            currentWaypointIndex++;
            StartCoroutine(Delay(delay));
        }
    }
    IEnumerator Delay(float delay)
    {
        yield return new WaitForSeconds(delay);
        currentWaypointIndex = 0;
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

            // Closing segment from the last waypoint back to the first, matching the wrap-around.
            Gizmos.DrawLine(waypoints[waypoints.Length - 1].transform.position, waypoints[0].transform.position);

        }

    }
}
