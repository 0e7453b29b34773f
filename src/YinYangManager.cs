using System.Collections;
using UnityEngine;

// Runs after the YinYangs, so their Start has found the renderer before the first switch.
[DefaultExecutionOrder(1)]
public class YinYangManager : MonoBehaviour
{
    [SerializeField]
    private bool timing;
    [SerializeField]
    private float tictac;
    [SerializeField]
    private YinYang[] yinYangs;

    private Coroutine timingRoutine;

    void Start()
    {
        // Trouver tous les GameObjects ayant le script YinYang attaché
        yinYangs = FindObjectsOfType<YinYang>();

        // Switches every platform immediately, then again every tictac seconds.
        timingRoutine = StartCoroutine(Timing(tictac));
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            if (timingRoutine != null)
            {
                StopCoroutine(timingRoutine);
            }
            Debug.Log("STOP");
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            // O stops the current routine before starting a new one, so only one loop runs.
            if (timingRoutine != null)
            {
                StopCoroutine(timingRoutine);
            }
            timingRoutine = StartCoroutine(Timing(tictac));
            Debug.Log("GO");
        }

    }

    IEnumerator Timing(float tictac)
    {
        if (yinYangs == null)
        {
            yield break;
        }

        while (true)
        {
            foreach (var yinYang in yinYangs)
            {
                // A removed YinYang equals null and keeps the look its removal gave back.
                if (yinYang != null)
                {
                    yinYang.SwitchYinYanG();
                }
            }

            // Scaled time, so switching halts while the game is paused.
            yield return new WaitForSeconds(tictac);
        }
    }
}
