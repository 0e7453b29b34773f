using UnityEngine;
using TMPro;

public class GameManager : MonoBehaviour {

    public int score;
    public TextMeshProUGUI scoreText;

    public static GameManager Instance;

    /// <summary>
    /// Keeps the first GameManager across scene loads, and later copies destroy themselves.
    /// </summary>
    void Awake()
    {
        // Check if instance already exists
        if (Instance != null)
        {
            // if instance is not the current class, destroy it
            Destroy(gameObject);
            // Stops the duplicate from claiming Instance or being kept alive.
            return; // return if not current class to not execute the rest of the code
        }
        // If instance does not exist, set instance to current class
        Instance = this;

        // prevent the GameManager to be destroyed when loading a new Scene
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// A negative value lowers the score, and the label shows the new total.
    /// </summary>
    public void AddScore(int scoreToAdd)
    {
        score += scoreToAdd;
        scoreText.text = score.ToString();
    }

}
