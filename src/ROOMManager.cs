/*
 * Also runs in edit mode. When the player enters the room's trigger, it sets the room's box as the
 * bounding volume on CameraManager's pending camera. It then records the active virtual camera as
 * the next one to switch to and asks CameraManager to switch.
 */
using Cinemachine;
using MainGame;
using UnityEngine;

[ExecuteInEditMode]
public class ROOMManager : MonoBehaviour
{
    public CameraManager cameraCS;
    public CinemachineConfiner CMConfiner;
    public BoxCollider boxConfiner3D;
    [SerializeField] float sizeVC;
    public float SizeVC { get => sizeVC; set => sizeVC = value; }
    [SerializeField] bool defaultConfiner;

    void Start()
    {
        cameraCS = GameObject.FindGameObjectWithTag("GameManager").GetComponent<CameraManager>();
        // Takes the first BoxCollider on this object or its children as the confining volume.
        boxConfiner3D = GetComponentInChildren<BoxCollider>();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Confine();
        }
        
    }
    void Confine()
    {
        CMConfiner = cameraCS.virtualCameraToSwitch.GetComponent<CinemachineConfiner>();
        CMConfiner.m_BoundingVolume = boxConfiner3D;
        cameraCS.virtualCameraToSwitch = cameraCS.brain.ActiveVirtualCamera.VirtualCameraGameObject;
        cameraCS.SwitchCamera();

    }

}
