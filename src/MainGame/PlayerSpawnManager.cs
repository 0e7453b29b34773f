/*
 * Places the player at spawnPoint on start. Whenever the player enters a trigger tagged Spawn,
 * that trigger's transform is recorded as actualSpawnPoint.
 */
using UnityEngine;

namespace MainGame {

    public class PlayerSpawnManager : MonoBehaviour
    {
        public Transform actualSpawnPoint;
        public Transform spawnPoint;
        PlayerAnimationManager animationCS;
        void Start()
        {
            actualSpawnPoint = spawnPoint;
            transform.position = spawnPoint.position;
            animationCS = PlayerAnimationManager.Instance;
        }

        void Update()
        {
        }

        void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.CompareTag("Spawn"))
            {
                actualSpawnPoint = collision.transform;
            }
        }
    }
}
