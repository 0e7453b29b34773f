/*
 * Checks each item dropped into this trigger against the item the quest giver asked for, then
 * plays the success or failure dialogue lines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollectItem : MonoBehaviour
{
    public Pnj pnj;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (pnj.inQuest)
        {
            if (collision.gameObject.name == pnj.allItems[pnj.randomItems].name && pnj.inQuest)
            {
                Debug.Log("Bravo c'est le bon cercle");
                StartCoroutine(pnj.Dialogue(pnj.timePerText, pnj.speedText, pnj.readingTime, 5, 9));
                pnj.dialogues[3] = "donne moi ce cercle " + pnj.allItems[pnj.RngItems()].name;
                // Ends the quest three seconds later, which lets Pnj.Update start a new one.
                StartCoroutine(WaitABit());
            }
            else if (collision.gameObject.name != pnj.allItems[pnj.randomItems].name && pnj.inQuest)
            {
                StartCoroutine(pnj.Dialogue(pnj.timePerText, pnj.speedText, pnj.readingTime, 9, 10));
                Debug.Log("Pas bon frère");
            }
        }
    }

    IEnumerator WaitABit()
    {
        yield return new WaitForSeconds(3);
        pnj.inQuest = false;
    }
}
