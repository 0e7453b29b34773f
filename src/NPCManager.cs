using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPCManager : MonoBehaviour
{
    [SerializeField] GameObject spirits;
    public GameObject blue;
    public GameObject green;
    public GameObject orange;
    public GameObject red;

    public Queue<GameObject> npc = new Queue<GameObject>();

    public int playerInput;

    void Start()
    {

        for (int i = 0; i < 10; i++)
        {
            GameObject instance = Instantiate(spirits);
            instance.transform.position = transform.position;
            // The names run from 0 to 9 in queue order.
            instance.name = "NPC n° " + i;
            npc.Enqueue(instance);
        }
    }

    void Update()
    {
        Debug.Log(npc.Count);
        Debug.Log(npc.Peek());
        // Only the queue head gets a goal, so after a Dequeue the next NPC starts moving the
        // following frame. Peek throws once the queue is empty.
        npc.Peek().GetComponent<TargetNavMesh>().goal = GameObject.Find("Player");

        if (Input.GetKeyDown(KeyCode.Y))
        {
            Debug.Log("0");
            playerInput = 0;

        }

        if (Input.GetKeyDown(KeyCode.U))
        {
            Debug.Log("1");
            playerInput = 1;

        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            Debug.Log("2");
            playerInput = 2;

        }

        if (Input.GetKeyDown(KeyCode.O))
        {
            Debug.Log("03");
            playerInput = 3;

        }

    }
}
