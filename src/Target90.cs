/*
 * Drives an enemy that wanders at random, chases and attacks the player, and dies after a delay.
 * Each frame, Update first freezes it while any of the Player flags ready, isWate, tar or cle is
 * set. Otherwise it picks between roaming and a chase toward the player (always a chase when
 * RM.fight is set), then runs the death countdown. Death starts from the Destroy(float) overload
 * or from energy, which fire triggers drain, falling below zero.
 */
using UnityEngine;

public class Target90 : MonoBehaviour
{

    private bool canRot = true;
    /// <summary>
    /// Seconds from the start of death until the object is removed; it counts down alongside
    /// lifeTime, so removal comes five seconds after death starts, whatever lifeTime is.
    /// </summary>
    private float deadTime = 5f;//死亡时长
    private float energy = 100f;
    private GameObject player;
    private NavMeshAgent agent;
    private Animator ani;
    private bool canDead;
    private bool isDead;
    private float lifeTime;
    private float actionTime;
    private float aniTime;
    private int speed;
    private int action;
    private int direction;
    private float aDi;
    private bool canWa = true;

    // Use this for initialization
    void Start()
    {
        this.player = GameObject.Find("Player");
        this.agent = GetComponent<NavMeshAgent>();
        this.ani = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Player.ready || Player.isWate || Player.tar || Player.cle)
        {
            // canWa makes the stop order run once per pause; it is set again only after the pause
            // ends.
            if (this.canWa && RM.fight)
            {
                this.agent.destination = transform.position;
                this.canWa = false;
            }
            return;
        }

        this.canWa = true;

        // These bools are cleared every frame, so each stays true only in a frame where a branch
        // below sets it.
        this.ani.SetBool("Action", false);
        this.ani.SetBool("Move", false);
        this.ani.SetBool("Attack", false);

        if (aniTime > 0)
        {
            aniTime -= Time.deltaTime;
        }

        this.ani.SetFloat("Time", aniTime);

        if (Player.sho)
        {
            // Detection radius: 80 units while Player.sho is set, otherwise 50.
            this.aDi = 80f;
        }
        else
        {
            this.aDi = 50f;
        }

        if (!isDead && !RM.fight)
        {
            float di = Vector3.Distance(transform.position, player.transform.position);
            if (di <= this.aDi && aniTime <= 0)
            {
                agent.stoppingDistance = 1f;
                agent.destination = player.transform.position;
                // Setting aniTime to 1 makes the chase and attack choice run again only about once
                // per second.
                aniTime = 1f;
                if (di < 4f)
                {
                    ani.SetBool("Attack", true);
                }
                else if (di >= 4f)
                {
                    ani.SetBool("Move", true);
                }
            }
            else if (di > this.aDi)
            {
                if (actionTime <= 0)
                {
                    // The int overload of Random.Range excludes its upper bound, so action is 1
                    // (walk), 2 (turn) or 3 (idle action).
                    action = Random.Range(1, 4);
                    if (action == 1)
                    {
                        // Gives a walk of 3 to 5 seconds at speed 1 or 2.
                        actionTime = Random.Range(3, 6);
                        speed = Random.Range(1, 3);
                        this.AniMove(actionTime);
                    }
                    else if (action == 2)
                    {
                        actionTime = Random.Range(1, 3);
                        speed = Random.Range(1, 3);
                        // 0 or 1, with 0 remapped to -1, so turns go either way.
                        direction = Random.Range(0, 2);
                        if (direction == 0)
                        {
                            direction = -1;
                        }
                        this.AniAction();
                    }
                    else if (action == 3)
                    {
                        actionTime = Random.Range(1, 4);
                        this.AniAction();
                    }
                }
                else if (actionTime > 0)
                {
                    actionTime -= Time.deltaTime;
                }
                if (action == 1)
                {
                    Vector3 spe = new Vector3(0, 0, speed);
                    transform.Translate(spe * Time.smoothDeltaTime);
                }
                else if (action == 2)
                {
                    // Turns speed times direction degrees each frame, with no deltaTime scaling.
                    transform.Rotate(Vector3.up * speed * direction);
                }
            }
        }
        else if (!isDead && RM.fight)
        {
            float di = Vector3.Distance(transform.position, player.transform.position);
            agent.stoppingDistance = 1f;
            agent.destination = player.transform.position;
            if (aniTime <= 0)
            {
                aniTime = 1f;
                if (di < 3f)
                {
                    ani.SetBool("Attack", true);
                }
                else if (di >= 3f)
                {
                    ani.SetBool("Move", true);
                }
            }
        }

        if (canDead)
        {
            if (lifeTime > 0)
            {
                lifeTime -= Time.deltaTime;
            }
            else if (lifeTime <= 0 && this.canRot)
            {
                this.canRot = false;
                // Tips the body onto its side, then stops the animator and agent so the pose
                // stays.
                transform.Rotate(Vector3.forward * -90f);
                this.aniTime = 0;
                this.ani.enabled = false;
                this.agent.enabled = false;
                this.isDead = true;
            }

            if (deadTime > 0)
            {
                deadTime -= Time.deltaTime;
            }
            else if (deadTime <= 0)
            {
                Destroy(gameObject);
            }
        }

        if (energy < 0)
        {
            // A zero lifeTime makes the fall happen on the next frame.
            this.lifeTime = 0;
            this.canDead = true;
            this.energy = 0;
            transform.tag = "Finish";
        }
    }

    private void AniAction()
    {
        // Yields 0, 1 or 2; on 0 no action plays and aniTime is left as it was.
        int n = Random.Range(0, 3);
        if (n == 0)
        {
            return;
        }
        this.aniTime = n;
        this.ani.SetBool("Action", true);
    }

    private void AniMove(float n)
    {
        this.aniTime = n;
        this.ani.SetBool("Move", true);
    }

    private void Destroy(float dist)
    {
        if (canDead)
        {
            return;
        }
        // Sets the delay before the fall from the distance; for example, a distance of 400 gives
        // 0.5 seconds. A second call has no effect once death has started.
        this.lifeTime = dist / 800;
        this.canDead = true;
        transform.tag = "Finish";
    }

    private void OnTriggerStay(Collider coll)
    {
        if (coll.transform.tag == "FIRE")
        {
            // Called once per physics step while inside a FIRE trigger, so draining the initial
            // 100 takes just over 1000 steps.
            this.energy -= 0.1f;
        }
    }

}
