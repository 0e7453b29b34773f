/*
 * A platform that fades while the player stands on it and turns passable once alpha drops below
 * pied. It comes back after respawnTime. Contact sets col, Update lowers alpha and tints the
 * sprite, and a coroutine restores the collider and alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Disapear : MonoBehaviour
{
    [SerializeField] SpriteRenderer spriteRenderer;
    [SerializeField, Range(0,1)] float alpha;
    [SerializeField, Range(0, 1)] float pied;
    [SerializeField] float respawnTime;

    [SerializeField] Color present;
    [SerializeField] Color transparent;

    [SerializeField] bool col;

    [SerializeField] BoxCollider2D boxCol;

    private void OnCollisionStay2D(Collision2D collision)
    {
    
        if (collision.gameObject.CompareTag("Player"))
        {
            // Stays true after the player steps off, so the fade goes on until alpha falls below
            // zero.
            col = true;
        }
       
    }

    void Update()
    {
        if (col)
        {
            spriteRenderer.color = Color.Lerp(transparent, present, alpha);
            // Alpha falls by one per second: from 1 with pied at 0.3, the platform turns passable
            // after about 0.7 s.
            alpha -= Time.deltaTime;
        }
        // The first frame below pied makes the platform passable and starts one respawn coroutine.
        if (alpha < pied)
        {
            if (alpha < 0)
            {
                col = false;
            }
            if (!boxCol.isTrigger)
            {
                boxCol.isTrigger = true;
                StartCoroutine( RespawnTime(respawnTime));
            }
        }
       
    }

    IEnumerator RespawnTime(float t)
    {
        yield return new WaitForSeconds(t);
        spriteRenderer.color = Color.white;
        boxCol.isTrigger = false;
        alpha = 1;
    }
}
