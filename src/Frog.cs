/*
 * Drives one wandering creature frame by frame. It freezes while any of the Player flags ready,
 * isWate, tar or cle is set. Otherwise it walks toward the player within range and picks random
 * idle moves when farther away. When RM.fight is set it chases continually instead, switching
 * between Attack and Move by distance. aniTime is a shared countdown that paces chase decisions,
 * feeds the Animator "Time" float and holds idle animations. Death is staged through canDead:
 * after a lifeTime delay the body tips over and its agent and animator stop, and it is removed
 * once deadTime runs out.
 */
using UnityEngine;

public class Frog : MonoBehaviour {
    private GameObject player;
    private NavMeshAgent agent;
    private Animator ani;
    /// <summary>
    /// Lets the stop order below run once per pause; it is set back to true on the first unpaused
    /// frame.
    /// </summary>
    private bool canWa = true;

    private bool canDead;
    private bool isDead;
    private bool canRot = true;
    private float lifeTime;
    private float deadTime = 5f;
    private float actionTime;
    private float aniTime;
    private int speed;
    private int action;
    private int direction;
    private float aDi;
    private float energy = 100f;

	// Use this for initialization
	void Start () {
        player = GameObject.Find("Player");
        agent = GetComponent<NavMeshAgent>();
        ani = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Player.ready || Player.isWate || Player.tar || Player.cle)
        {
            if (canWa && RM.fight)
            {
                // Setting the agent's destination to its own position halts it in place during a
                // fight pause.
                agent.destination = transform.position;
                canWa = false;
            }
            return;
        }

        canWa = true;
        // All animator bools are cleared every frame, so each stays true only in the frames where
        // a branch below sets it again.
        ani.SetBool("Move", false);
        ani.SetBool("Action", false);
        ani.SetBool("Attack", false);

        if (aniTime > 0)
        {
            aniTime -= Time.deltaTime;
        }

        ani.SetFloat("Time", aniTime);

        // Detection range is 80 units while Player.sho is set, otherwise 50.
        if (Player.sho)
        {
            aDi = 80f;
        }
        else
        {
            aDi = 50f;
        }

        if (!isDead && !RM.fight)
        {
            float diS = Vector3.Distance(transform.position, player.transform.position);
            
            // While aniTime is still positive and the player is in range, neither branch runs and
            // the agent keeps its last destination; setting aniTime to 1 here re-targets at most
            // once per second.
            if (diS <= aDi && aniTime <= 0)
            {
                agent.stoppingDistance = 1.0f;
                agent.destination = player.transform.position;
               
                aniTime = 1f;
 
                ani.SetBool("Move", true);
                
                
            }
            else if (diS > aDi)
            {
                if (actionTime <= 0)
                {
                    // Random.Range with ints excludes the upper bound, so this yields 1, 2 or 3;
                    // the chosen idle action lasts until actionTime counts down to zero.
                    action = Random.Range(1, 4);

                    if (action == 1)
                    {
                        actionTime = Random.Range(3, 6);
                        speed = Random.Range(1, 3);

                        AniMove(actionTime);
                    }
                    else if (action == 2)
                    {
                        actionTime = Random.Range(1, 3);
                        speed = Random.Range(1, 3);
                        direction = Random.Range(0, 2);

                        if (direction == 0)
                        {
                            direction = -1;
                        }

                        AniAction();                        
                    }
                    else if (action == 3) 
                    {
                        actionTime = Random.Range(1, 4);
                        
                        AniAction();
                    }
                }
                else if (actionTime > 0)
                {
                    actionTime -= Time.deltaTime;
                }

                // Walking moves forward at speed units per second, while turning applies speed
                // degrees each frame, not scaled by time.
                if (action == 1)
                {
                    Vector3 dir = new Vector3(0, 0, speed);
            
                    transform.Translate(dir * Time.smoothDeltaTime);
                }
                else if (action == 2)
                {
                    transform.Rotate(Vector3.up * speed * direction); 
                }
                
            }
        }
        else if (!isDead && RM.fight)
        {
            float diS = Vector3.Distance(transform.position, player.transform.position);
            
            agent.stoppingDistance = 1.0f;
            agent.destination = player.transform.position;
            
            if (aniTime <= 0)
            {
                aniTime = 1f;
                // Under 3 units the Attack bool is raised, otherwise Move.
                if (diS < 3f)
                {
                    ani.SetBool("Attack", true);
                }
                else if (diS >= 3f)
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
            else if (lifeTime <= 0 && canRot)
            {
                canRot = false;
                transform.Rotate(Vector3.forward * -180);
                aniTime = 0;
                ani.enabled = false;
                agent.enabled = false;
                isDead = true;
            }  

            // deadTime starts counting when canDead is set, not when the body falls, so removal
            // comes 5 seconds after that; for example dist 800 tips the body at 1 second and
            // removes it at 5.
            if (deadTime > 0)
            {
                deadTime -= Time.deltaTime;
            }
            else if (deadTime <= 0)
            {
                // The GameObject argument selects Unity's Object.Destroy, not the float overload
                // below.
                Destroy(this.gameObject);
            }
        }

        // energy falls 0.1 per OnTriggerStay call, so from 100 it goes negative after just over
        // 1000 calls; resetting it to 0 stops this block repeating unless more fire damage
        // follows.
        if (energy < 0)
        {
            lifeTime = 0;
            canDead = true;
            energy = 0;
            transform.tag = "Finish";
        }
    }

    void AniAction()
    {
        // ran is 0, 1 or 2; on 0 no animation plays, otherwise Action holds for ran seconds.
        int ran = Random.Range(0, 3);
            
        if (ran == 0)
        {
            return;
        }

        aniTime = ran;
        
        ani.SetBool("Action", true);
    }

    void AniMove(float n)
    {
        // The Move animation lasts as long as the walk's actionTime.
        aniTime = n;
        
        ani.SetBool("Move", true);
    }

    void Destroy(float dist)
    {
        if (canDead)
        {
            return;
        }
        
        // Death is delayed by dist / 800 seconds, so 400 gives 0.5 s; calls after canDead is set
        // are ignored, keeping the first delay.
        lifeTime = dist / 800;
        canDead = true;
        transform.tag = "Finish";
        
    }

    void OnTriggerStay(Collider coll)
    {
        if (coll.transform.tag == "FIRE")
        {
            energy -= 0.1f;
        }
    }
}
