// Stand-in for Cinemachine, written for this project: virtual cameras by priority, the brain that
// picks the live one, and the confiner's volume.
using System.Linq;
using UnityEngine;

namespace Cinemachine
{
    public interface ICinemachineCamera
    {
        GameObject VirtualCameraGameObject { get; }
    }

    public class CinemachineVirtualCamera : MonoBehaviour, ICinemachineCamera
    {
        public int Priority = 10;
        public GameObject VirtualCameraGameObject => gameObject;
    }

    public class CinemachineConfiner : MonoBehaviour
    {
        public Collider m_BoundingVolume;
    }

    public class CinemachineBrain : MonoBehaviour
    {
        /// <summary>
        /// The active virtual camera of highest Priority.
        /// </summary>
        public ICinemachineCamera ActiveVirtualCamera => FindObjectsOfType<CinemachineVirtualCamera>().OrderByDescending(c => c.Priority).FirstOrDefault();
    }
}
