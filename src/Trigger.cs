/*
 * Tracks whether the player is inside the NPC's zone and shows the NPC's prompt UI while they are.
 * Pnj reads isIn to allow dialogue.
 */
using UnityEngine;

public class Trigger : MonoBehaviour
{
   

    public Pnj pnj;
    public bool isIn;

    public void OnTriggerStay2D(Collider2D collision)
    {

        if (collision.CompareTag("Player"))
        {
            
            pnj.textUI.SetActive(true);
            isIn = true;
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            isIn = false;
            pnj.textUI.SetActive(false);
        }
    }

}
