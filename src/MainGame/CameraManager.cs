using Cinemachine;
using UnityEngine;

namespace MainGame
{
    /// <summary>
    /// Holds the brain and the room cameras; SwitchCamera makes the camera that is not
    /// virtualCameraToSwitch the live one.
    /// </summary>
    public class CameraManager : MonoBehaviour
    {
        public CinemachineBrain brain;
        [SerializeField] CinemachineVirtualCamera[] virtualCameras;
        public GameObject virtualCameraToSwitch;

        public void SwitchCamera()
        {
            foreach (var virtualCamera in virtualCameras)
            {
                // The brain goes live on the camera of highest priority.
                virtualCamera.Priority = virtualCamera.gameObject == virtualCameraToSwitch ? 10 : 20;
            }
        }
    }
}
