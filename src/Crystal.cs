/*
 * Refills the player's dash count when touched and plays a sound, then hides itself for a
 * cooldown. Touches during the cooldown do nothing. The IsCooling setter keeps the child sprite's
 * colour in step with the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MainGame;


public class Crystal : MonoBehaviour
{
    [SerializeField] float coolDown;
    [SerializeField] bool isCooling;
    [SerializeField] Color color;

    /// <summary>
    /// Setting the flag also recolours the first SpriteRenderer found on this object or its
    /// children: clear while cooling, white when ready.
    /// </summary>
    public bool IsCooling { get => isCooling; set { isCooling = value; 
            var sr = gameObject.GetComponentInChildren<SpriteRenderer>();
            if (sr == null) 
            {
                Debug.LogWarning($"{gameObject.name} n'a pas de SpriteRenderer !");
            } 
            else 
            {
                sr.color = isCooling ? Color.clear : Color.white; 
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player")&&!IsCooling)
        {
            collision.GetComponent<PlayerControlScript>().DashCountReset();
            AudioManager.instance.PlaySFX(AudioManager.instance.crystal);
            StartCoroutine(CoolDown(coolDown));
        }
    }

    IEnumerator CoolDown(float time)
    {
        IsCooling = true;
        yield return new WaitForSeconds(time);
        IsCooling = false;
    }
}
