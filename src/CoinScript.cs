/*
 * When the player touches the coin's trigger, it adds 50 points and destroys the coin.
 */
using UnityEngine;


public class CoinScript : MonoBehaviour
{
   private void OnTriggerEnter2D(Collider2D collision)
   {
      if(collision.CompareTag("Player"))
        {
            GameManager.Instance.AddScore(50);
            Destroy(gameObject);
        }
   }
}
