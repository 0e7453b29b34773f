using UnityEngine;

public class PointAtAimTarget : MonoBehaviour
{
    [Tooltip("This object represents the aim target.  We always point toeards this")]
    public Transform AimTarget;

    void Update()
    {
        if (AimTarget == null)
            return;


        // Calculate a desired rotation for this object, that looks towards this.AimTarget
        Vector3 targetVector = AimTarget.position - transform.position;
        // Skips targets closer than 0.1 units (0.01 squared), so LookRotation never gets a
        // near-zero vector.
        if (targetVector.sqrMagnitude > 0.01f)
        {
            // Points local +Z at the target, using world up.
            transform.rotation = Quaternion.LookRotation(targetVector);
        }
    }
}
