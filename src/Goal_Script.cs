/*
 * Hides the victory text at Start. When the player reaches the goal, it shows the text and plays
 * the player's death animation.
 */
using MainGame;
using TMPro;
using UnityEngine;

public class Goal_Script : MonoBehaviour
{
    public TextMeshProUGUI victoryTxt;

    void Start()
    {
        victoryTxt.gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Debug.Log("Victory");
            victoryTxt.gameObject.SetActive(true);
            collision.gameObject.GetComponent<PlayerAnimationManager>().Death_Animation();


        }

    }

}
