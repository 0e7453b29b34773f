using UnityEngine;
using UnityEngine.UI;
using MainGame;
using UnityEngine.SceneManagement;

public class PauseManager : MonoBehaviour {

    public CanvasGroup canvasGroup;
    private bool isPaused;

    private PlayerControlScript playerCS;
    [SerializeField] private GameObject CanvasPause;



    /// <summary>
    /// The pause canvas is switched on here so its CanvasGroup exists when Start hides it.
    /// </summary>
    void Awake()
    {
        // Needs an object named exactly "Player" carrying PlayerControlScript in the scene.
        playerCS = GameObject.Find("Player").GetComponent<PlayerControlScript>();
        CanvasPause.SetActive(true);
    }

    void Start()
    {
        Hide();
    }

    public void LaunchMenu()
    {
        SceneManager.LoadScene(0); // Remplacez 0 par l'index de votre scène de menu
    }

    /// <summary>
    /// One toggle shared by the resume button and pause input: it shows the menu when it pauses and
    /// hides it when it resumes.
    /// </summary>
    public void LaunchResume()
    {
            isPaused = !isPaused;
        if (isPaused)
        {
            Show();
            return;
        }
        if (!isPaused)
        {
            Hide();
        }
    }

    public void Show()
    {
        // Appliquer les paramètres du CanvasGroup pour rendre le menu visible et interactif
        canvasGroup.alpha = 1f;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
        // Freezing timeScale also stops physics and WaitForSeconds coroutines until Hide runs.
        Time.timeScale = 0f;
    }

    public void Hide()
    {
        // Appliquer les paramètres du CanvasGroup pour masquer le menu et le rendre non-interactif
        canvasGroup.alpha = 0f;
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
        // Hide always restores normal time, so the title screen and a fresh level start unpaused.
        Time.timeScale = 1f;
    }

}
