/*
 * Eases the camera toward the player's position plus offSet on x and y each LateUpdate, keeping
 * the camera's own z. SmoothDamp stores its running speed in velocity, with followTime as the
 * approximate settle time.
 */
using UnityEngine;

namespace Workshop
{ 
    public class CameraFollow : MonoBehaviour
    {
        public Transform player;
        public Vector3 offSet = Vector3.zero;
        public Vector3 velocity;
        public float followTime = 1f;
        void Start()
        {

        }
        void LateUpdate()
        {
            Vector3 target = new Vector3(player.position.x + offSet.x, player.position.y + offSet.y, transform.position.z);
            transform.position = Vector3.SmoothDamp(transform.position, target, ref velocity, followTime);
        }
    }
}

/// <summary>
/// Item categories, declared outside any namespace.
/// </summary>
public enum ItemType
{
    WEAPON,
    ARMOR,
    SPELL,
    POTION,
    OTHER
}
