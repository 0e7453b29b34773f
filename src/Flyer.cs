/*
 * Base for flying hazards: while ColActive is true, touching the player plays the player's death
 * animation. Subclasses add movement using the shared speed and delay fields.
 */
using MainGame;
using UnityEngine;

public abstract class Flyer : MonoBehaviour
{
    [SerializeField] protected float moveSpeed;
    [SerializeField] protected float delay;
    [SerializeField] private bool colActive;
    public bool ColActive { get => colActive; set => colActive = value; }

    private void Start()
    {
        ColActive = true;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!ColActive) return;
        if (collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<PlayerAnimationManager>().Death_Animation();
        }
    }

}
