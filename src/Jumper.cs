/*
 * On player trigger contact, resets the dash count, sets the body's velocity outright to the set
 * force and plays a sound.
 */
using UnityEngine;
using MainGame;

public class Jumper : MonoBehaviour
{
    [SerializeField]
    private Vector2 force;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player")) 
        {
            collision.GetComponent<PlayerControlScript>().DashCountReset();
            collision.GetComponent<PlayerControlScript>().rb.velocity = force;
            AudioManager.instance.PlaySFX(AudioManager.instance.trump);
        }

    }
}
