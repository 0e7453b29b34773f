/*
 * Fades out a tilemap that hides a secret area once the player enters its trigger, and plays a
 * reveal sound once on entry.
 */
using UnityEngine;

public class Secret : MonoBehaviour
{
    [SerializeField] UnityEngine.Tilemaps.Tilemap tilemap;
    [SerializeField, Range(0,1)] float alpha;
    [SerializeField] float time;
    [SerializeField] bool isIn;



    void Update()
    {
        if (isIn)
        {
            // Alpha drops one per second, so starting from 1 the tiles disappear in about a
            // second; the value keeps falling after that.
            alpha -= Time.deltaTime;
            tilemap.color = new Color(255, 255, 255, alpha);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            {
                isIn = true;
                MainGame.AudioManager.instance.PlaySFX(MainGame.AudioManager.instance.secret_Reveal);
            }
        }
    }
}
