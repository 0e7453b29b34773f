using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class Pnj : MonoBehaviour
{

    [Header("DIALOGUE !")]
    public string[] dialogues;
    public TextMeshPro dialogueText;
    public bool isSpeaking;

    public float timePerText;
    public float speedText;
    public float readingTime;

    public int startDialogue;
    public int endDialogue;


    public bool inQuest;
    

    public List<char> showingText;

    [Header("Autres")]
    public GameObject[] listObjects;

    public GameObject textUI;

    public Trigger trigger;

    [Header("Items !")]
    public GameObject[] allItems;
    public int randomItems;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any lines set in the Inspector with ten new slots. When endDialogue is left at
        // zero, it becomes 10.
        dialogues = new string[10];

        if (endDialogue == 0)
        {
            endDialogue = dialogues.Length;
        }

        dialogues[0] = "hello";
        dialogues[1] = "comment va";
        dialogues[2] = "prend cette quête";
        // RngItems also stores the chosen index in randomItems, which CollectItem compares dropped
        // items against.
        dialogues[3] = "donne moi ce cercle " + allItems[RngItems()].name;
        dialogues[4] = "2.50€ la recompense";
        dialogues[5] = "oh nice !";
        dialogues[6] = "bien joué";
        dialogues[7] = "ta donner le bon cercle comme un bon ra####";
        dialogues[8] = "j'investie";
        dialogues[9] = "pas bon frère !";
        listObjects = new GameObject[10];

        showingText = new List<char>();
        textUI.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && trigger.isIn && inQuest == false)
        {
            StartCoroutine(Dialogue(timePerText, speedText, readingTime, 0, 5));
            StartCoroutine(WaitQuest());
        }
    }
    IEnumerator WaitQuest()
    {
        yield return new WaitForSeconds(13);
        inQuest = true;
    }

    public IEnumerator Dialogue(float tempsEntreDialogue = 0.0f, float vistesseEcriture = 0.0f, float tempsLecture = 0.0f, int startDialogue = 0, int endDialogue = 0)
    {

        // A call made while another run is speaking ends at once, so overlapping requests are
        // dropped, not queued.
        if (isSpeaking)
        {

            Debug.Log("peut pas frere");

            yield break;

        }



        dialogueText.text = null;
        isSpeaking = true;

        for (int d = startDialogue; d < endDialogue; d++)
        {

            showingText.Clear();

            showingText = dialogues[d].ToList();

            dialogueText.text = null;

            for (int i = 0; i < showingText.Count; i++)
            {

                showingText = dialogues[d].ToList();

                dialogueText.text += showingText[i];

                yield return new WaitForSeconds(vistesseEcriture);

            }

            yield return new WaitForSeconds(tempsLecture);


        }


        Debug.Log("terminer");
        // "..." stays on screen after the last line.
        dialogueText.text = "...";
        isSpeaking = false;
        yield break;
    }

    public int RngItems()
    {
        // The int version of Random.Range excludes the maximum, so with a non-empty allItems the
        // index falls between 0 and Length - 1.
        randomItems = UnityEngine.Random.Range(0, allItems.Length);
        return randomItems;
    }
}
