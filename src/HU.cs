/*
 * Drives a creature that follows the player when within range and wanders otherwise, with no fight
 * mode of its own. Unpaused frames clear animator bools, tick aniTime and compare distance to a
 * range set by Player.sho. Inside it the agent heads for the player with Attack or Move raised by
 * distance; outside it one of three random idle actions runs until actionTime expires. Death is
 * staged by canDead: a fall after lifeTime, then removal when deadTime ends.
 */
using UnityEngine;

public class HU : MonoBehaviour {
    private GameObject player;
    private NavMeshAgent agent;
    private Animator ani;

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
	void Update () {
        // While any of these flags is set the frame returns at once, freezing every timer below.
        if (Player.ready || Player.isWate || Player.tar || Player.cle)
        {
            return;
        }
        
        ani.SetBool("Action", false);
        ani.SetBool("Move", false);
        ani.SetBool("Attack", false);
        
        if (aniTime > 0)
        {
            aniTime -= Time.deltaTime;
        }

        ani.SetFloat("Time", aniTime);

        if (Player.sho)
        {
            // 80 units while Player.sho is set, otherwise 50.
            aDi = 80f;
        }
        else
        {
            aDi = 50f;
        }
        
        if (!isDead)
        {
            float diS = Vector3.Distance(transform.position, player.transform.position);
            
            // An aniTime of 1 spaces re-targeting to once a second; while it is still positive in
            // range nothing is decided.
            if (diS <= aDi && aniTime <= 0)
            {
                agent.stoppingDistance = 1.0f;
                agent.destination = player.transform.position;
               
                aniTime = 1f;

                if (diS < 4f)
                {
                    ani.SetBool("Attack", true);
                }
                else if (diS >= 4f)
                {
                    ani.SetBool("Move", true);
                }
                
            }
            else if (diS > aDi)
            {
                if (actionTime <= 0)
                {
                    // Action 1 walks forward for 3 to 5 seconds, 2 turns for 1 or 2 seconds, 3
                    // stands for 1 to 3 seconds.
                    action = Random.Range(1, 4);

                    if (action == 1)
                    {
                        actionTime = Random.Range(3, 6);
                        speed = Random.Range(1, 3);

                        // Passing actionTime keeps the Move animation running exactly as long as
                        // the walk.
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

                if (action == 1)
                {
                    Vector3 dir = new Vector3(0, 0, speed);
            
                    // Moves forward speed units per second along the local z axis.
                    transform.Translate(dir * Time.smoothDeltaTime);
                }
                else if (action == 2)
                {
                    // Turns speed degrees each frame, not scaled by time.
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
                transform.Rotate(Vector3.right * -90);
                aniTime = 0;
                ani.enabled = false;
                agent.enabled = false;
                isDead = true;
            }  

            // Counts from the moment canDead is set, so the object is removed 5 seconds later even
            // if the fall delay is longer.
            if (deadTime > 0)
            {
                deadTime -= Time.deltaTime;
            }
            else if (deadTime <= 0)
            {
                Destroy(this.gameObject);
            }
        }

        // Energy only drops inside "FIRE" triggers, 0.1 per call; setting it to 0 stops this block
        // from repeating.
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
        // A roll of 0 skips the animation; 1 or 2 sets aniTime to that many seconds with Action
        // raised.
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
        aniTime = n;
        
        ani.SetBool("Move", true);
    }

    void Destroy(float dist)
    {
        if (canDead)
        {
            return;
        }
        
        // dist 400 gives a half-second delay; once canDead is set further calls return early.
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
