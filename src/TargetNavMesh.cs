/*
 * Drives a NavMesh agent toward its goal each frame and keeps its rotation fixed. At Start it
 * picks a random colour number from 0 to 3. While the player touches it and NPCManager's last
 * chosen key matches that number, it removes the queue head and disables itself.
 */
using UnityEngine;
using UnityEngine.AI;

public class TargetNavMesh : MonoBehaviour
{
    public GameObject goal;
    NavMeshAgent agent;
    NPCManager npcManager;

    public int rngColor;
    Quaternion original;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        npcManager = GameObject.Find("NPCManager").GetComponent<NPCManager>();
        original = Quaternion.identity;
        // The int version of Random.Range excludes 4, which gives one value per key (Y, U, I, O).
        rngColor = Random.Range(0, 4);
    }

    void Update()
    {
        agent.SetDestination(goal.transform.position);
        gameObject.transform.rotation = original;

    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (npcManager.playerInput == rngColor)
            {
                npcManager.npc.Dequeue();
                gameObject.SetActive(false);

            }

        }
    }

    
}
