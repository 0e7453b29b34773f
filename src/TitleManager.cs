using UnityEngine;
using UnityEngine.SceneManagement;


public class TitleManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Requires a PauseManager on the same object, used here only to clear any leftover pause
        // and freeze.
        GetComponent<PauseManager>().Hide();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.anyKeyDown)
        {
            Debug.Log("Change Scene");
        }
    }

    /// <summary>
    /// Scene names must match entries in the build settings.
    /// </summary>
    public void LoadScene0()
    {
        SceneManager.LoadScene("Tuto");
    }

    public void LoadScene1()
    {
        SceneManager.LoadScene("Play");
    }

    public void LoadScene2()
    {
        SceneManager.LoadScene("Workspace");
    }


}
