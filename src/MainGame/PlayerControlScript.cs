/*
 * Drives a 2D platformer character. OnEnable binds input-action events to handlers, Update counts
 * down timers and refreshes the ground, wall, crouch and fall probes, and FixedUpdate applies run
 * force and friction. Jumps use buffer and coyote countdowns, a cut on release and heavier gravity
 * while falling. Dashes run as coroutines that zero gravity, apply one impulse and restore state
 * after a duration, limited by dashCount and a cooldown flag. Holding grab on a wall freezes the
 * body, and a wall jump kicks away and briefly blocks steering. Move, dash, jump and start presses
 * are also checked against konamiCode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MainGame;
using System.Linq;
using System;
using Debug = UnityEngine.Debug;
using Vector2 = UnityEngine.Vector2;
using Input = UnityEngine.Input;
using UnityEngine.InputSystem;

namespace MainGame {
    public class PlayerControlScript : MonoBehaviour
    {
        public static PlayerControlScript Instance;
        public bool isRight = true;
        public bool canMove = true;

        /// <summary>
        /// Sprite object found by name in Awake. RotateSprite tilts it toward the dash direction
        /// and DashStop levels it again.
        /// </summary>
        private GameObject playerSprite;
        private PlayerAnimationManager animationCS;

        private PlayerControls controls;
        public Rigidbody2D rb;
        private PauseManager pauseManager;

        [Header("Movement")]
        public Vector2 moveInput;
        public Vector2 _moveInput;
        public Vector2 _moveInput2;
        public Vector2 rbVelocity;
        [Tooltip("Speed of player")]
        public float speed;
        public float acceleration;
        public float decceleration;
        public float velocityPower;

        public bool isFalling;
        public float fallThreshold;

        [Header("Friction")]
        public float frictionAmount;
        public float frictionStartAmount;

        [Header("GroundCheck")]
        public float groundCheck;
        public bool isGround;
        public LayerMask groundLayerMask;
        public Vector2 boxSizeGround;
        public float castDistanceGround;
        public bool isAir;
        /// <summary>
        /// Coyote window. It is refilled to jumpCoyoteTime on each grounded frame and counts down
        /// after leaving the ground, so a jump still works shortly after walking off a ledge.
        /// </summary>
        public float lastGroundedTime;

        [Header("Jump")]
        public float jumpForce;
        /// <summary>
        /// Counts down every frame. A jump press refills it from startJumpBT, and while it stays
        /// positive FixedUpdate retries the jump on landing.
        /// </summary>
        public float jumpBufferTime;
        /// <summary>
        /// Inspector value of jumpBufferTime, captured in Start and used as the refill amount.
        /// </summary>
        public float startJumpBT;
        [Range(0f, 1f)] public float jumpCutMultiplier;

        public float jumpCoyoteTime;
        public bool isInCoyoteTime;

        public bool isJumping;
        public float jumpTimer;

        /// <summary>
        /// Follows jumpBufferTime while not jumping. Jump zeroes it together with lastGroundedTime.
        /// </summary>
        public float lastJumpTime;

        /// <summary>
        /// Base gravity, restored after dashes. Falling multiplies it by gravityMultiplier.
        /// </summary>
        private float gravityScale = 1;

        public float gravityMultiplier = 1f;

        public int jumpCount = 1;
        public bool canJump = true;

        public bool JBTactive = false;

        [Header("Wall")]
        public Vector2 wallJumpForce;
        public float wallJumpDuration;
        public bool isWall;
        public bool wallJumping;
        public bool holdWall;

        public LayerMask wallLayerMask;
        public Vector3 castDistanceWall;
        public Vector2 boxSizeWall;

        /// <summary>
        /// Number of frames, each scaled by the current deltaTime, during which WallJumpLock blocks
        /// steering after a wall jump.
        /// </summary>
        [SerializeField] private int frame;

        [Header("Dash")]
        public float dashTime;
        public float dashForce;
        public float coolDown;
        public bool isDashing;
        public bool isInCoolDown;

        /// <summary>
        /// Inspector value of dashCount, captured in Start. Landing refills dashCount to it.
        /// </summary>
        private int dashStartCount;

        public bool isSuperDashing;
        public bool oneSuperDashAtTime = false;
        public bool _oneSuperDash;

        public int dashCount = 1;
        [Range(1f, 10f)] public float superDashMultiplier = 1f;

        public bool canDash = true;

        [Header("Crouch")]
        public bool isCrouching;

        public bool input = true;


        [Header("Autre")]
        public bool debugAngle = false;
        public bool boolTest;
        public bool debugGrounded;
        public bool debugFriction;
        public bool debugIsFallTrue;

        Animator cameraAnimator;

        /// <summary>
        /// Recent inputs for the code check. Directions are stored as read, with (2,0) for dash,
        /// (3,0) for jump and (4,0) for the start button. Compare clears the list on any mismatch.
        /// </summary>
        public List<Vector2> combinaisons;
        public Vector2[] konamiCode;
        /// <summary>
        /// Latch so that Crouch plays the crouch animation once per crouch rather than every frame.
        /// </summary>
        private bool unCrouching = false; 

        private void Awake()
        {
            // Scene objects are looked up by name. Without an object named PauseScreen, the
            // GetComponent call below throws.
            playerSprite = GameObject.Find("PlayerSprite");
            controls = new PlayerControls();
            rb = GetComponent<Rigidbody2D>();
            animationCS = GetComponent<PlayerAnimationManager>();
            pauseManager = GameObject.Find("PauseScreen").GetComponent<PauseManager>();
        }

        private void OnEnable()
        {
     
            // Handlers are attached only if input is true when the component is enabled.
            // controls.Enable below runs either way.
            if (input) 
                {
                controls.Player.Move.performed += ctx => moveInput = ctx.ReadValue<Vector2>();
                controls.Player.Move.canceled += ctx => moveInput = Vector2.zero;
                // Subscribers run in the order they were added, so moveInput is already updated
                // when it is appended and checked.
                controls.Player.Move.performed += ctx => combinaisons.Add(moveInput);
                controls.Player.Move.performed += ctx => Compare();
                controls.Player.Jump.performed += ctx => JumpPerformed();
                controls.Player.Jump.canceled += ctx => JumpCut();
                controls.Player.SuperDash.started += ctx => SuperDashPerformed();
                controls.Player.B.performed += ctx => DashPerformed();
                // Grab sets only the hold flag. Update freezes the body when the flag, wall
                // contact and the absence of a wall jump all hold together.
                controls.Player.Grab.performed += ctx => holdWall = true;
                controls.Player.Grab.canceled += ctx => Debug.Log("Dewall");
                controls.Player.Grab.canceled += ctx => holdWall = false;
                // Release returns the body from OnWall's FreezeAll to freezing rotation only.
                controls.Player.Grab.canceled += ctx => rb.constraints = RigidbodyConstraints2D.None;
                controls.Player.Grab.canceled += ctx => rb.constraints = RigidbodyConstraints2D.FreezeRotation; 
                controls.Player.StartEntrer.performed += ctx => combinaisons.Add(new Vector2(4, 0));
                controls.Player.StartEntrer.performed += ctx => Compare();
                controls.Player.R3T.performed += ctx => animationCS.Taunt_Animation();
                controls.Player.Pause.performed += ctx => pauseManager.LaunchResume();

            }
            controls.Enable();
        }

        /// <summary>
        /// Toggles input handling on and off. Update calls it on the P key, which is read outside
        /// controls, so it can also turn them back on.
        /// </summary>
        public void Inputer()
        {
            input = !input;

            if (input)
            {
                controls.Enable();
            }
            else if (!input) 
            {
                controls.Disable();
            }
        }

        private void OnDisable()
        {
            controls.Disable();
        }
        void Start()
        {
            #region KonamiCode
            // Target sequence for Compare: up, up, down, down, left, right, left, right, then the
            // dash, jump and start markers.
            konamiCode = new Vector2[11];
            konamiCode[0] = new Vector2(0, 1);
            konamiCode[1] = new Vector2(0, 1);
            konamiCode[2] = new Vector2(0, -1);
            konamiCode[3] = new Vector2(0, -1);
            konamiCode[4] = new Vector2(-1, 0);
            konamiCode[5] = new Vector2(1, 0);
            konamiCode[6] = new Vector2(-1, 0);
            konamiCode[7] = new Vector2(1, 0);
            konamiCode[8] = new Vector2(2, 0);
            konamiCode[9] = new Vector2(3, 0);
            konamiCode[10] = new Vector2(4, 0);
            #endregion

            // Baselines saved here let the jump buffer, dashCount and frictionAmount be restored
            // later.
            startJumpBT = jumpBufferTime;
            rb.velocity = Vector2.zero;
            GameObject mainCamera = GameObject.Find("Main Camera");
            cameraAnimator = mainCamera.GetComponent<Animator>();
            dashStartCount = dashCount;
            frictionStartAmount = frictionAmount; 
        }
        void Update()
        {
            // All three countdowns run before the dying check, so they keep decreasing during
            // death.
            jumpBufferTime -= Time.deltaTime;
            lastGroundedTime -= Time.deltaTime;
            lastJumpTime -= Time.deltaTime;

            if (Input.GetKeyDown(KeyCode.P)) 
            {
                Inputer();
            }

            if (animationCS.isDying)
            {
                return;
            }

            // Uses isGround from the previous frame, because IsGrounded is only re-evaluated
            // below.
            if (isGround)
            {
                lastGroundedTime = jumpCoyoteTime;
            }

            // While not jumping, lastJumpTime tracks the buffer, so a recent press still counts in
            // JumpPerformed.
            if (!isJumping)
            {
                lastJumpTime = jumpBufferTime;
            }

            // The probes run in this order and some have side effects. IsGrounded triggers landing
            // animations, IsCrouch sets canMove and frictionAmount, IsFall can clear isJumping,
            // and IsWall resets constraints when no wall is found.
            isGround = IsGrounded();
            isAir = IsAir();
            isCrouching = IsCrouch();
            isFalling = IsFall();
            isWall = IsWall();
            PlayerXDirection();

            rbVelocity = rb.velocity;

            // Dashes refill on touching ground, but not mid-dash, so a ground dash cannot refund
            // itself immediately.
            if (dashCount != dashStartCount && isGround && !isDashing)
            {
                DashCountReset();
            }

            // wallJumping is excluded so the freeze does not cancel the wall-jump impulse.
            if (holdWall && isWall && !wallJumping)
            {
                OnWall();
            }
            Crouch();
            JumpGravity();

            if (debugAngle)
            {
                Debug.Log(InputAngle());
            }

            if (Input.GetKeyDown(KeyCode.E))
            {
                boolTest = !boolTest; 
            }

        }
        void FixedUpdate()
        {
            // Buffered jump: a press made shortly before landing fires here once the player is
            // grounded. It goes through JumpPerformed, so it also records a jump input for the
            // code check.
            if (jumpBufferTime > 0 && isGround && !isJumping)
            {
                JumpPerformed();
            }

            // During a dash or the wall-jump lock, run force and friction are skipped so the
            // impulse is neither steered nor damped.
            if (isDashing || wallJumping)
            {
                return;
            }

            Movement();

            Friction();
        }
        /// <summary>
        /// Applies a force that closes the gap to the target speed. With speed 8, acceleration 2
        /// and velocityPower 1, input 1 at velocity 3 gives speedDif 5 and a force of 10, and the
        /// force eases off as the gap shrinks. With no input, decceleration drives velocity toward
        /// zero. Mathf.Pow takes the absolute gap and Sign restores the direction, so a fractional
        /// velocityPower works for both signs.
        /// </summary>
        void Movement()
        {
            float targetSpeed = moveInput.x * speed;
            float speedDif = targetSpeed - rb.velocity.x;
            float accelRate = (Mathf.Abs(targetSpeed) > 0.01f) ? acceleration : decceleration;
            float movement = Mathf.Pow(Mathf.Abs(speedDif) * accelRate, velocityPower) * Mathf.Sign(speedDif);

            // IsCrouch clears canMove while crouching, so only friction acts on a crouching
            // player.
            if (!canMove)
            {
                movement = 0;
            }

            rb.AddForce(movement * Vector2.right);
        }

        void Friction()
        {
            if (isDashing || isSuperDashing || isJumping)
            {
                return;
            }

            // By operator precedence this applies when grounded with no input, or whenever
            // crouching.
            if (isGround && moveInput == Vector2.zero || isCrouching)
            {
                // The impulse is capped at the current speed, so for a mass-1 body velocity
                // reaches zero without reversing. For example, vx 3 with frictionAmount 0.5 loses
                // 0.5 per step, while vx 0.2 loses 0.2.
                float amount = Mathf.Min(Math.Abs(rb.velocity.x), Mathf.Abs(frictionAmount));
                amount *= Mathf.Sign(rb.velocity.x);

                rb.AddForce(Vector2.right * -amount, ForceMode2D.Impulse);
                if (debugFriction)
                {
                    Debug.Log("Friction");
                }
            }
        }
        
        /// <summary>
        /// Flips to face the input and returns ±1 for the new facing. Otherwise it returns the x
        /// scale truncated to int, which is the facing sign while the scale is ±1. Turning right is
        /// blocked while touching a wall; turning left is not. The dash code uses the result as a
        /// horizontal direction.
        /// </summary>
        public int PlayerXDirection()
        {
            if (!isWall && moveInput.x > 0 && !isRight)
            {
                Flip();
                return 1;
            }

            if (moveInput.x < 0 && isRight)
            {
                Flip();
                return -1;
            }

            return (int)transform.localScale.x;
        }

        /// <summary>
        /// Facing is stored both as the sign of localScale.x and in isRight, and both change
        /// together here.
        /// </summary>
        void Flip()
        {
            Vector3 localScale = gameObject.transform.localScale;
            localScale.x *= -1;
            gameObject.transform.localScale = localScale;
            isRight = !isRight;
        }

        /// <summary>
        /// Atan2 with x first measures from straight up, clockwise positive: up is 0, right 90,
        /// left -90, down 180, down-right 135 and down-left -135. Callers compare exactly against
        /// ±135 and 180 to spot down and down-diagonal input.
        /// </summary>
        public float InputAngle()
        {
            return (Mathf.Atan2(moveInput.x, moveInput.y) * Mathf.Rad2Deg);
        }

        /// <summary>
        /// Every press is recorded for the code check before the dash gates run. A down-diagonal
        /// press on the ground becomes a super dash; anything else is a regular dash lasting
        /// animationCS.Frame(dashTime).
        /// </summary>
        void DashPerformed()
        {
            combinaisons.Add(new Vector2(2, 0));
            Compare();
            if (!isDashing && dashCount > 0 && !isInCoolDown && canDash && !isSuperDashing)
            {
                if ((InputAngle() == 135f && isGround) || (InputAngle() == -135f && isGround))
                {
                    DebugObtavo.Log("SuperDash");
                    StartCoroutine(SuperDashing(animationCS.Frame(dashTime)));
                }
                else
                {
                    DebugObtavo.Log("Dash classic performed");
                    StartCoroutine(Dashing(animationCS.Frame(dashTime)));
                }
            }
        }

        /// <summary>
        /// Ground-only super dash from the separate button. StartCoroutine runs SuperDashing up to
        /// its first wait, which zeroes gravity and velocity and applies the horizontal impulse.
        /// Jump then adds its vertical impulse and, because the player is grounded and dashing,
        /// restores gravity, so the dash arcs.
        /// </summary>
        void SuperDashPerformed()
        {
            if (!oneSuperDashAtTime)
            {
                if (isGround)
                {
                    if ((InputAngle() == 135f) || (InputAngle() == -135f))
                    {
                        _oneSuperDash = true;
                        StartCoroutine(SuperDashing(animationCS.Frame(dashTime)));
                        Jump();
                        Debug.Log("SuperDash Combo");
                        _oneSuperDash = false;

                    }
                    else
                    {
                        DebugObtavo.Log("SuperDash'nt");
                    }
                }
            }
        }

        /// <summary>
        /// oneSuperDashAtTime stops super dashes from overlapping. Unlike Dashing, no DashStop
        /// runs, so velocity is kept at the end, only gravity is restored, and the sprite is never
        /// rotated.
        /// </summary>
        IEnumerator SuperDashing (float t) 
        {
            if (oneSuperDashAtTime)
            {
                yield break; 
            }

            oneSuperDashAtTime = true; 
            isDashing = true;
            animationCS.animator.SetBool("isDashing", isDashing);
            isSuperDashing = true;

            // Cooldown engages on the last remaining dash or on a ground dash. IsGrounded clears
            // it again if the dash continues in the air.
            if (dashCount == 1 || isGround)
            {
                isInCoolDown = true;
            }
            dashCount--;
            // Super dashes are always horizontal along the facing, scaled by superDashMultiplier.
            DashStart(new Vector2(PlayerXDirection(), 0), superDashMultiplier);
            yield return new WaitForSeconds(t);
            rb.gravityScale = gravityScale;
            isDashing = false;
            animationCS.animator.SetBool("isDashing", isDashing);

            isSuperDashing = false;

            oneSuperDashAtTime = false; 
            yield return new WaitForSeconds(coolDown);
            isInCoolDown = false;

        }
        IEnumerator Dashing(float t)
        {
            isDashing = true;
            animationCS.animator.SetBool("isDashing", isDashing);

            if (dashCount == 1 || isGround)
            {
                isInCoolDown = true;
            }
            dashCount--;
            // With no input the dash goes along the facing. Otherwise it follows moveInput as
            // read, so a partial stick tilt gives a proportionally smaller impulse.
            if (moveInput == Vector2.zero)
            {
                DashStart(new Vector2(PlayerXDirection(), 0), 1);
                RotateSprite();
            }
            else
            {
                DashStart(moveInput, 1);
                RotateSprite();
            }
            // The cooldown only starts counting after the dash ends.
            yield return new WaitForSeconds(t);
            DashStop();
            yield return new WaitForSeconds(coolDown);
            isInCoolDown = false;

        }

        /// <summary>
        /// Gravity and velocity are zeroed first, so the impulse alone sets the dash speed,
        /// independent of prior motion: dashForce × multiplier × direction, divided by mass.
        /// </summary>
        void DashStart(Vector2 inputDirection, float superDashMultiplier = 1)
        {
            rb.gravityScale = 0f;
            rb.velocity = Vector2.zero;
            rb.AddForce(dashForce * superDashMultiplier * inputDirection, ForceMode2D.Impulse);
            animationCS.Dash_Animation();

            AudioManager.instance.PlaySFX(AudioManager.instance.dash);
        }

        void RotateSprite()
        {
            playerSprite.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, DashAngleDirection()));
        }

        /// <summary>
        /// Ends a regular dash. It keeps half the horizontal speed, drops vertical speed to zero
        /// and restores base gravity, so the player does not carry full dash speed afterward.
        /// </summary>
        void DashStop()
        {
            isDashing = false;
            animationCS.animator.SetBool("isDashing", isDashing);
            playerSprite.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            rb.velocity = new Vector2((rb.velocity.x / 2), 0);
            rb.gravityScale = gravityScale;
        }

        public void DashCountReset()
        {
            dashCount = dashStartCount;
        }

        /// <summary>
        /// Returns the sprite tilt in degrees for the dash. Both axes between 0.7 and 1 in size
        /// count as diagonal: (0.71, 0.71) gives 45 facing right and -45 facing left, because the
        /// mirrored scale reverses the visual rotation. Exactly ±1 vertical gives ±90 with the same
        /// swap; anything else, including pure horizontal input, gives 0.
        /// </summary>
        public float DashAngleDirection()
        {
            if (Mathf.Abs(moveInput.x) >= 0.7f && Mathf.Abs(moveInput.y) >= 0.7f && Mathf.Abs(moveInput.x) < 1 && Mathf.Abs(moveInput.y) < 1)
            {
                if (moveInput.y < 0 && isRight)
                {
                    return -45;
                }
                else if(moveInput.y > 0 && isRight)
                {
                    return 45;
                }
                else if (moveInput.y < 0 && !isRight)
                {
                    return 45;
                }
                else if (moveInput.y > 0 && !isRight)
                {
                    return -45;
                }
            }

            if(moveInput.y == 1 && isRight)
            {
                return 90;
            }
            else if (moveInput.y == -1 && isRight)
            {
                return -90;
            }
            else if (moveInput.y == 1 && !isRight)
            {
                return -90;
            }
            else if (moveInput.y == -1 && !isRight)
            {
                return 90;
            }

            else
            {
                return 0;
            }
        }

        void JumpPerformed()
        {
            combinaisons.Add(new Vector2(3, 0));
            Compare();
            // Every press refills the buffer so FixedUpdate can retry on landing.
            jumpBufferTime = startJumpBT;

            // This is set to a positive value just before the test, so wall jumps depend only on
            // being airborne against a wall.
            wallJumpDuration = 0.1f;

            if (!isGround && isWall && wallJumpDuration > 0)
            {
                WallJump();
            }

            // A wall jump does not return early, so the normal jump test below can also fire on
            // the same press, for example within coyote time.
            if (canJump)
            {
                // Any of three windows allows a jump: grounded and buffered timers, a buffered
                // press on ground while not falling, or remaining coyote time while not jumping.
                if (lastGroundedTime > 0 && lastJumpTime > 0 && !isJumping || jumpBufferTime > 0 && !isFalling && isGround || lastGroundedTime > 0 && !isJumping)
                {
                    Jump();
                }
            }
        }

        void Jump()
        {
            // Zeroing both windows stops the coyote and buffered paths from firing a second jump.
            lastGroundedTime = 0;
            lastJumpTime = 0;
            isJumping = true;
            animationCS.animator.SetBool("isJumping", isJumping);
            animationCS.animator.SetBool("isGrounded", isGround);
            animationCS.JumpStart_Animation();

            // Cancelling downward speed lets a coyote jump reach full height instead of fighting
            // the fall.
            if (rb.velocity.y < 0)
            {
                rb.velocity = new Vector2(rb.velocity.x, 0);
            }
            rb.AddForce(new Vector2(0, jumpForce), ForceMode2D.Impulse);
            AudioManager.instance.PlaySFX(AudioManager.instance.jump);
            // When a jump starts during a ground dash, gravity is restored so the jump arcs
            // instead of gliding at zero gravity.
            if (isGround)
            {
                if (isDashing || isSuperDashing || isDashing && isSuperDashing)
                {
                    rb.gravityScale = gravityScale;
                }
            }
        }

        /// <summary>
        /// Releasing jump while rising scales vertical speed by jumpCutMultiplier for a mass-1
        /// body: at vy 8 and multiplier 0.5 the impulse is -4, leaving 4. It is skipped mid-dash,
        /// and also once isJumping has been cleared by IsFall or an earlier cut.
        /// </summary>
        void JumpCut()
        {
            if (isDashing)
            {
                return;
            }

            if (rb.velocity.y > 0 && isJumping)
            {
                DebugObtavo.Log("jump cut");
                isJumping = false;
                animationCS.animator.SetBool("isJumping", isJumping);
                rb.AddForce(Vector2.down * rb.velocity.y * (1 - jumpCutMultiplier), ForceMode2D.Impulse);
            }
        }

        /// <summary>
        /// Falling uses gravityScale × gravityMultiplier for a faster descent, while rising or
        /// resting uses the base. Dashes control gravityScale themselves, so it is left alone
        /// during them.
        /// </summary>
        void JumpGravity()
        {
            if (isDashing || isSuperDashing)
            {
                return;
            }

            if (rb.velocity.y < 0)
            {
                rb.gravityScale = gravityScale * gravityMultiplier;
            }
            else
            {
                rb.gravityScale = gravityScale;
            }
        }

        /// <summary>
        /// Blocks steering for frame times the current deltaTime, so frame 10 at 0.016 s gives 0.16
        /// s, and Movement does not immediately cancel the horizontal kick. Clearing isWall also
        /// stops OnWall from refreezing the body.
        /// </summary>
        IEnumerator WallJumpLock()
        {
            isWall = false;
            wallJumping = true;
            yield return new WaitForSeconds(Time.deltaTime * frame);
            wallJumping = false;

        }

        void WallJump()
        {
            Debug.Log("wall jump");
            StartCoroutine(WallJumpLock());
            // The kick lifts the FreezeAll set by OnWall, keeping rotation locked.
            rb.constraints = RigidbodyConstraints2D.FreezeRotation;
            // The horizontal kick opposes the current facing, and the Flip below turns the player
            // to face along it.
            rb.AddForce(new Vector2(wallJumpForce.x * (isRight ? -1 : 1), wallJumpForce.y), ForceMode2D.Impulse);
            animationCS.WallJump_Animation();

            Flip();
        }

        /// <summary>
        /// Down, down-left or down-right input on the ground counts as crouching. As a side effect
        /// it stops run force and lowers friction to 0.5. Any other frame restores both, so these
        /// values are rewritten on every Update.
        /// </summary>
        bool IsCrouch()
        {
            if (isGround && moveInput != Vector2.zero)
            {
                if (InputAngle() == 180f || InputAngle() == -135f || InputAngle() == 135f)
                {
                    canMove = false;
                    frictionAmount = 0.5f;
                    return true;
                }
            }
            frictionAmount = frictionStartAmount;
            canMove = true;
            return false;
        }

        void Crouch()
        {
            if (isCrouching && !unCrouching)
            {
                animationCS.animator.SetBool("isCrouching", isCrouching);
                animationCS.Crouch_Animation();
                unCrouching = true;
            }
            else if (!isCrouching)
            {
                animationCS.animator.SetBool("isCrouching", isCrouching);
                unCrouching = false;
            }
        }

        /// <summary>
        /// Airborne means vertical speed above 0.2 in either direction, regardless of the ground
        /// probe.
        /// </summary>
        public bool IsAir()
        {
            if(Mathf.Abs(rb.velocity.y) > 0.2f)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Dropping below fallThreshold clears isJumping even on the ground, which disables
        /// JumpCut, but falling is reported only when also airborne. Dashes never count as falling.
        /// </summary>
        bool IsFall()
        {
            if (isDashing || isSuperDashing)
            {
                return false;
            }
           
            if (rb.velocity.y < fallThreshold)
            {
                if (debugIsFallTrue)
                {
                    Debug.Log("is fall true");
                }
                isJumping = false;
                animationCS.animator.SetBool("isJumping", isJumping);
                if (!isGround)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Box casts go along transform.right in both directions, which flipping the scale does not
        /// change, so a wall on either side counts regardless of facing. With no wall, constraints
        /// return to rotation-only, releasing OnWall's freeze.
        /// </summary>
        public bool IsWall()
        {
            if (Physics2D.BoxCast(transform.position, boxSizeWall, 0, -transform.right, castDistanceWall.x, wallLayerMask))
            {
                Debug.Log(Physics2D.BoxCast(transform.position, boxSizeWall, 0, transform.up, castDistanceWall.x, wallLayerMask).ToString() +  " Left");
                return true;
            }
            else if (Physics2D.BoxCast(transform.position,boxSizeWall,0, transform.right, castDistanceWall.x, wallLayerMask))
            {
                Debug.Log(Physics2D.BoxCast(transform.position, boxSizeWall, 0, transform.up, castDistanceWall.x, wallLayerMask).ToString() +  " Rigth");
                return true;
            }

            rb.constraints = RigidbodyConstraints2D.None;
            rb.constraints = RigidbodyConstraints2D.FreezeRotation;
            return false;
        }
        
        /// <summary>
        /// FreezeAll pins position while grab is held. WallJump, releasing grab or losing wall
        /// contact lifts it.
        /// </summary>
        void OnWall()
        {
            rb.constraints = RigidbodyConstraints2D.FreezeAll;
            animationCS.Wall_Sprite();
        }

        /// <summary>
        /// Box cast downward against groundLayerMask. On the first grounded frame, the previous
        /// frame's vertical speed picks the landing animation: above 2.35 plays the high one,
        /// otherwise the low one. Every grounded frame re-enables jumping. Airborne frames during a
        /// dash clear the cooldown, so air dashes are limited by dashCount instead.
        /// </summary>
        public bool IsGrounded()
        {
            if (Physics2D.BoxCast(transform.position, boxSizeGround, 0, -transform.up, castDistanceGround, groundLayerMask))
            {
                if(!isGround && MathF.Abs(rbVelocity.y) > 2.35f)
                {
                    animationCS.Landing_Animation_High();
                }
                else if (!isGround)
                {
                    animationCS.Landing_Animation_Low();
                }

                if (debugGrounded)
                {
                    Debug.Log("Grounded true");
                }
                canJump = true;
                animationCS.animator.SetBool("isGrounded", isGround);
                return true;
            }
            if (isDashing)
            {
                isInCoolDown = false;
            }
            animationCS.animator.SetBool("isGrounded", isGround);
            return false;
        }

        /// <summary>
        /// Draws editor shapes only: yellow boxes at the wall offsets on both sides, and a blue box
        /// at the end of the ground cast.
        /// </summary>
        void OnDrawGizmos()
        {

            Gizmos.color = UnityEngine.Color.yellow;

            Gizmos.DrawWireCube(transform.position + castDistanceWall, boxSizeWall);
            var localPos = new Vector3(castDistanceWall.x, -castDistanceWall.y, 0);
            Gizmos.DrawWireCube(transform.position - localPos, boxSizeWall);

            Gizmos.color = UnityEngine.Color.blue;
            Gizmos.DrawWireCube(transform.position - transform.up * castDistanceGround, boxSizeGround);
        }
        
        /// <summary>
        /// Checks combinaisons as a prefix of konamiCode. A mismatch or more than 11 entries clears
        /// the list and returns false, and a correct prefix shorter than 11 returns false and is
        /// kept. A full match logs, clears the list and returns true. Stick input that is not
        /// exactly a unit direction never matches.
        /// </summary>
        bool Compare()
        {
            if (combinaisons.Count != 0)
            {
                if (combinaisons.Count > 11)
                {
                    combinaisons.Clear();
                    return false;
                }
            }

            for (int i = 0; i < combinaisons.Count; i++)
            {
                if (combinaisons[i] != konamiCode[i])
                {
                    combinaisons.Clear();
                    return false;
                }
            }
            if (combinaisons.Count < 11)
            {
                return false;
            };
            if (combinaisons[10] == konamiCode[10])
            {
                Debug.Log("Secret !");
                combinaisons.Clear();
                return true;
            }
            combinaisons.Clear();
            return false;
        }

        /// <summary>
        /// The death animation starts when both this object and the one it hit carry YinYang and
        /// their Yin values differ.
        /// </summary>
        void OnCollisionEnter2D(Collision2D collision)
        {
            YinYang playerYinYang = GetComponent<YinYang>();

            if (playerYinYang == null)
            {
                return;
            }

            if (collision.gameObject.GetComponent<YinYang>() == null)
            {
                return;
            }

            if (collision.gameObject.GetComponent<YinYang>().Yin != playerYinYang.Yin)
            {
                animationCS.Death_Animation();
            }
        }
    }

}
