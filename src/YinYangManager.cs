using System.Collections;
using UnityEngine;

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
            // O starts a new routine without stopping the current one, so pressing it twice runs
            // two loops and platforms switch twice per tick.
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
                yinYang.SwitchYinYanG();
            }

            // Scaled time, so switching halts while the game is paused.
            yield return new WaitForSeconds(tictac);
        }
    }
}
