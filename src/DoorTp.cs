/*
 * Teleports the object tagged Player to the outbound point or the return point, depending on which
 * public method is called.
 */
using UnityEngine;

public class DoorTp : MonoBehaviour
{
    [SerializeField] Transform player;
    [SerializeField] Transform Tp_Aller;
    [SerializeField] Transform Tp_Retour;

    private void Start()
    {
        // This line throws if no object is tagged Player.
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public void TP_Aller()
    {
        player.position = Tp_Aller.position;
    }
    public void TP_Retour()
    {
        player.position = Tp_Retour.position;
    }


}
