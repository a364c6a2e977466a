/*
 * Moves a CharacterController character from desktop axes, or from a one-finger touch drag on
 * Android and iPhone. Check fills horizontal, vertical and, on desktop, isJump. Update then builds
 * velocity from them while grounded, applies gravity every frame and turns the character. Velocity
 * persists between frames, so in the air the last grounded motion carries on while gravity builds.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour
{
    public float forwardSpeed = 5.0f;
    public float backwardSpeed = 2.0f;
    public float rotateSpeed = 2.0f;
    public float jumpSpeed = 8.0F;
    public float gravity = 20.0f;
    Animator animator;
    CharacterController character;
    bool isJump;
    bool isDead;
    bool ready;
    float horizontal;
    float vertical;
    /// <summary>
    /// Set true only on Android or iPhone; otherwise it stays false and the desktop axes are read.
    /// </summary>
    public static bool mobile;
    public static bool isWate = false;
    Vector3 touchStart;
    Vector3 multyStart;
    Vector3 velocity;

    void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        animator = GetComponent<Animator>();
        character = GetComponent<CharacterController>();

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            mobile = true;
        }
    }

    void Update()
    {
        
        if (isDead)
        {
            return;
        }

        if (ready)
        {
            return;
        }

        Check();
        
        if (character.isGrounded)
        {
            // Grounded velocity is rebuilt from vertical only, in local space, and then turned
            // into world space; horizontal steers by rotation instead.
            velocity = new Vector3(0, 0, vertical);

            velocity = transform.TransformDirection(velocity);

            if (vertical > 0)
            {
                velocity *= forwardSpeed;
            }
            else if (vertical < 0)
            {
                velocity *= backwardSpeed;
            }

            if (isJump)
            {
                velocity.y = jumpSpeed;
            }
        }

        // Gravity applies even when grounded, giving a small downward move each frame that keeps
        // the controller touching the ground.
        velocity.y -= gravity * Time.deltaTime;

        character.Move(velocity * Time.deltaTime);

        // Rotation is per frame, not time-scaled: full horizontal at rotateSpeed 2 turns 2 degrees
        // a frame, mirrored when backing up so steering follows the direction of travel.
        if (vertical >= 0f)
        {
            transform.Rotate(0, horizontal * rotateSpeed, 0);
        }
        else if (vertical < 0f)
        {
            transform.Rotate(0, -horizontal * rotateSpeed, 0);
        }
    }

    void Check()
    {
        if (mobile)
        {
            if (0 < Input.touchCount)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch t = Input.GetTouch(i);
                    if (i == 0)
                    {
                        // Only the first touch steers; its start point is the reference for the
                        // whole drag.
                        if (t.phase.Equals(TouchPhase.Began))
                        {
                            touchStart = t.position;
                        }
                        if (t.phase.Equals(TouchPhase.Moved))
                        {
                            Vector3 move = t.position;
                            // Clamping only runs once the value is outside ±1, so it can overshoot
                            // by one step, for example 0.9 + 0.2 = 1.1, before the next Moved
                            // frame sets it to 1.
                            if (horizontal <= 1f && horizontal >= -1)
                            {
                                // The offset from the start is added on every Moved frame, so a
                                // held drag keeps growing the value: a finger 400 pixels right
                                // adds 0.2 per frame.
                                horizontal += (move.x - touchStart.x) / 2000;
                            }
                            else if (horizontal > 1f)
                            {
                                horizontal = 1f;
                            }
                            else if (horizontal < -1f)
                            {
                                horizontal = -1f;
                            }
                            
                            if (vertical <= 1f && vertical >= -1)
                            {
                                vertical += (move.y - touchStart.y) / 2000;
                            }
                            else if (vertical > 1f)
                            {
                                vertical = 1f;
                            }
                            else if (vertical < -1f)
                            {
                                vertical = -1f;
                            }
                            
                        }
                        if (t.phase.Equals(TouchPhase.Ended))
                        {
                            // Lifting the first finger stops both movement and turning.
                            horizontal = 0f;
                            vertical = 0f;
                        }
                    }
                    else if (i == 1)
                    {
                        if (t.phase.Equals(TouchPhase.Began))
                        {
                            // A second touch only records where it began.
                            multyStart = t.position;
                        }

                        if (t.phase.Equals(TouchPhase.Moved))
                        {

                        }

                        if (t.phase.Equals(TouchPhase.Ended))
                        {

                        }
                    }
                }
            }
        }
        else
        {
            horizontal = Input.GetAxis("Horizontal");
            vertical = Input.GetAxis("Vertical");
            // On desktop, holding Space jumps; the jump applies only when grounded.
            isJump = Input.GetKey(KeyCode.Space);

            if (Input.GetKeyDown(KeyCode.E))
            {
                
            }
        }
    }
}
