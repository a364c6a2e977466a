/*
 * Drives an enemy that shoots at range and closes in up close. Each unpaused frame it clears its
 * animator bools, counts down aniTime and shotTime, then branches on distance. Beyond the
 * detection range it idles at random; within range but 30 units or farther it faces the player and
 * fires when the shot timer allows; under 30 it chases and may fire as well. aniTime gates those
 * decisions, and a shot sets it equal to the new shot delay. Death runs through canDead, lifeTime
 * and deadTime, and energy drains while touching objects tagged "FIRE".
 */
using UnityEngine;

public class HC : MonoBehaviour {
    private NavMeshAgent agent;
    private Transform player;
    private Animator ani;

    public AudioClip sh;
    public Transform bul;

    private bool canDead;
    private bool isDead;
    private bool canRot = true;
    private bool lookAt;
    private float lifeTime;
    private float deadTime = 5f;
    private float actionTime;
    private float aniTime;
    private float shotTime = 5f;
    private int speed;
    private int action;
    private int direction;
    private bool canShot;
    private float aDi;
    private float energy = 100f;

    // Use this for initialization
    void Start () {
        agent = GetComponent<NavMeshAgent>();
        ani = GetComponent<Animator>();
        player = GameObject.Find("Player").transform;
    }
	
	// Update is called once per frame
	void Update () {
        // While any of these Player flags is set the whole frame is skipped, including the death
        // timers.
        if (Player.ready || Player.isWate || Player.tar || Player.cle)
        {
            return;
        }

        ani.SetBool("Action", false);
        ani.SetBool("Move", false);
        ani.SetBool("Attack", false);
        ani.SetBool("AttackG", false);
        ani.SetBool("MoveG", false);
        ani.SetBool("ActionC", false);
        
        if (aniTime > 0)
        {
            aniTime -= Time.deltaTime;
        }

        ani.SetFloat("Time", aniTime);

        // Detection range is 100 units while Player.sho is set, otherwise 80.
        if (Player.sho)
        {
            aDi = 100f;
        }
        else
        {
            aDi = 80f;
        }

        // canShot becomes true on the first frame after shotTime reaches zero and stays so until a
        // shot spends it.
        if (shotTime > 0)
        {
            shotTime -= Time.deltaTime;
        }
        else
        {
            canShot = true;
        }

        if (!isDead)
        {
            float diS = Vector3.Distance(transform.position, player.position);
            
            if (diS <= aDi && aniTime<=0)
            {
                if (diS >= 30f && aniTime <= 0)
                {
                    // Turning to face the player first means the bullet spawned below uses that
                    // facing as its rotation.
                    transform.LookAt(player);
                    lookAt = true;
                    ani.SetBool("AttackG", true);

                    if (canShot)
                    {
                        Instantiate(bul, transform.position, transform.rotation);
                        AudioSource.PlayClipAtPoint(sh, transform.position);
                        // Random.Range with ints gives 5, 6 or 7 seconds; copying it into aniTime
                        // means no new decision is made until the next shot is nearly ready.
                        shotTime = Random.Range(5, 8);
                        aniTime = shotTime;
                        canShot = false;
                    }
                }
                else if (diS < 30f)
                {
                    // Here aniTime becomes 1 unless a shot follows, so the chase re-targets once a
                    // second; under 4 units Attack is raised, otherwise MoveG.
                    agent.stoppingDistance = 1.0f;
                    agent.destination = player.transform.position;
               
                    aniTime = 1f;

                    if (diS < 4f)
                    {
                        ani.SetBool("Attack", true);
                    }
                    else if (diS >= 4f)
                    {
                        ani.SetBool("MoveG", true);
                    }
                
                    if (canShot)
                    {
                        // The bullet uses the current facing, which in this branch comes from the
                        // agent's movement rather than a LookAt.
                        Instantiate(bul, transform.position, transform.rotation);
                        AudioSource.PlayClipAtPoint(sh, transform.position);
                        shotTime = Random.Range(5, 8);
                        aniTime = shotTime;
                        canShot = false;
                    }
                }
            }
            else if (diS > aDi)
            {
                if (actionTime <= 0)
                {
                    // Yields 1 or 2: action 1 turns on the spot for 1 or 2 seconds, action 2
                    // stands still for 1 to 3 seconds.
                    action = Random.Range(1, 3);

                    if (action == 1)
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
                    else if (action == 2)
                    {
                        actionTime = Random.Range(1, 4);
                        
                        AniAction();
                    }
                }
                else if (actionTime > 0)
                {
                    actionTime -= Time.deltaTime;
                }

                if (action == 1)
                {
                    // Turning applies speed degrees each frame, not scaled by time.
                    transform.Rotate(Vector3.up * speed * direction); 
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
                // Tips the body backward by 90 degrees once; canRot keeps it from repeating.
                transform.Rotate(Vector3.right * - 90);
                aniTime = 0;
                ani.enabled = false;
                agent.enabled = false;
                isDead = true;
            }  

            if (deadTime > 0)
            {
                deadTime -= Time.deltaTime;
            }
            else if (deadTime <= 0)
            {
                Destroy(this.gameObject);
            }
        }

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
        // A ran of 0 plays nothing; 1 raises Action and 2 raises ActionC, each held for ran
        // seconds through aniTime.
        int ran = Random.Range(0, 3);
        
        if (ran == 0)
        {
            return;
        }

        aniTime = ran;
        if (ran == 1)
        {
            ani.SetBool("Action", true);
        }
        else if (ran == 2)
        {
            ani.SetBool("ActionC", true);
        }
    }

    void Destroy(float dist)
    {
        if (canDead)
        {
            return;
        }
        
        // Delay in seconds before falling, e.g. dist 1600 gives 2; later calls are ignored once
        // canDead is set.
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
