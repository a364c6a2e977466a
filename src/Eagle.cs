/*
 * Flies a creature in a circle at a random speed and toward a random side, pulsing a Left or Right
 * animator flag for one frame every 3 to 5 seconds; all of this pauses while any Player flag is
 * set. The float Destroy overload starts its death: after a delay it pitches over, spins and
 * falls, and a 5 second timer started by that call removes it.
 */
using UnityEngine;

public class Eagle : MonoBehaviour
{
    Animator ani;
    bool canDead;
    bool isDead;
    bool canRot = true;
    float lifeTime;
    float deadTime = 5f;
    float actionTime;
    float aniTime;
    int speed;
    int action;
    int direction;
    void Start()
    {
        ani = GetComponent<Animator>();
        // Integer Random.Range excludes its top, so direction becomes -1 or 1 and speed 3 to 5.
        direction = UnityEngine.Random.Range(0, 2);
        if (direction == 0)
        {
            direction = -1;
        }

        speed = UnityEngine.Random.Range(3, 6);
    }

    void Update()
    {
        if (Player.ready || Player.isWate || Player.tar || Player.cle)
        {
            return;
        }

        ani.SetBool("Left", false);
        ani.SetBool("Right", false);

        if (aniTime > 0)
        {
            aniTime -= Time.deltaTime;
        }

        ani.SetFloat("Time", aniTime);

        if (!isDead)
        {
            if (actionTime <= 0f)
            {
                action = UnityEngine.Random.Range(1, 4);
                actionTime = UnityEngine.Random.Range(3, 6);
                aniTime = UnityEngine.Random.Range(1,3);

                if (action == 1)
                {
                    ani.SetBool("Left", true);
                }
                else if (action == 2)
                {
                    ani.SetBool("Right", true);
                }
            }
            else if (actionTime > 0)
            {
                actionTime -= Time.deltaTime;
            }

            Vector3 distanceToMove = new Vector3(0, 0, speed);

            transform.Translate(distanceToMove * Time.smoothDeltaTime);
            // Yaw is applied per frame, not per second: speed 4 turns 0.04 degrees each frame.
            transform.Rotate(Vector3.up*(float)speed/100*direction);
        }

        if (canDead)
        {
            if (lifeTime > 0)
            {
                lifeTime -= Time.deltaTime;
            }
            else if (lifeTime <= 0)
            {
                if (canRot)
                {
                    canRot = false;
                    transform.Rotate(Vector3.right * 90);
                    aniTime = 0;
                    isDead = true;
                }
                
                transform.Rotate(Vector3.forward * speed * direction);
                transform.Translate(Vector3.forward * speed * Time.smoothDeltaTime);
            }

            // deadTime counts from the Destroy call alongside lifeTime, so a delay over 5 seconds
            // removes the object before it falls.
            if (deadTime > 0)
            {
                deadTime -= Time.deltaTime;
            }
            else if (deadTime <= 0f)
            {
                Destroy(this.gameObject);
            }
        }
    }

    void Destroy(float dist)
    {
        if (canDead)
        {
            return;
        }
        // The delay is the time needed to cover dist at 800 units per second: dist 400 gives 0.5
        // seconds. Later calls return early.
        lifeTime = dist / 800f;
        canDead = true;
        transform.tag = "Finish";
    }
}
