using System.Collections;
using UnityEngine;

namespace MainGame
{
    /// <summary>
    /// Plays the player's animator states by name, and runs the death: control stops while the
    /// death state plays, then the player comes back at its spawn point.
    /// </summary>
    public class PlayerAnimationManager : MonoBehaviour
    {
        public static PlayerAnimationManager Instance;
        public Animator animator;
        public bool isDying;

        [Tooltip("Length of the death state, in animation frames")]
        [SerializeField] float deathFrames = 60f;

        enum AnimationEnum
        {
            Wall_Sprite,
            Taunt_Animation,
            Dash_Animation,
            JumpStart_Animation,
            WallJump_Animation,
            Crouch_Animation,
            Landing_Animation_High,
            Landing_Animation_Low,
            Death_Animation,
        }

        void Awake()
        {
            Instance = this;
            animator = GetComponentInChildren<Animator>();
        }

        /// <summary>
        /// Turns animation frames into seconds, at 60 frames a second.
        /// </summary>
        public float Frame(float frames)
        {
            return frames / 60f;
        }

        public void Wall_Sprite()
        {
            Play(AnimationEnum.Wall_Sprite);
        }

        public void Taunt_Animation()
        {
            Play(AnimationEnum.Taunt_Animation);
        }

        public void Dash_Animation()
        {
            Play(AnimationEnum.Dash_Animation);
        }

        public void JumpStart_Animation()
        {
            Play(AnimationEnum.JumpStart_Animation);
        }

        public void WallJump_Animation()
        {
            Play(AnimationEnum.WallJump_Animation);
        }

        public void Crouch_Animation()
        {
            Play(AnimationEnum.Crouch_Animation);
        }

        public void Landing_Animation_High()
        {
            Play(AnimationEnum.Landing_Animation_High);
        }

        public void Landing_Animation_Low()
        {
            Play(AnimationEnum.Landing_Animation_Low);
        }

        /// <summary>
        /// Ignored while already dying; isDying stops PlayerControlScript until the respawn.
        /// </summary>
        public void Death_Animation()
        {
            if (isDying)
            {
                return;
            }
            isDying = true;
            StartCoroutine(Death());
        }

        IEnumerator Death()
        {
            Rigidbody2D rb = GetComponent<Rigidbody2D>();
            rb.velocity = Vector2.zero;
            rb.constraints = RigidbodyConstraints2D.FreezeAll;
            Play(AnimationEnum.Death_Animation);
            yield return new WaitForSeconds(Frame(deathFrames));
            // The respawn point is the latest Spawn trigger entered, or the level's spawnPoint.
            transform.position = GetComponent<PlayerSpawnManager>().actualSpawnPoint.position;
            rb.constraints = RigidbodyConstraints2D.FreezeRotation;
            isDying = false;
        }

        void Play(AnimationEnum state)
        {
            animator.Play(state.ToString());
        }
    }
}
