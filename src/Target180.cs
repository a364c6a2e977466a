/*
 * Enemy with an Animator and a NavMeshAgent. Out of range it wanders at random; in range, or while
 * RM.fight holds, it chases and attacks the player. It flips over and vanishes after a
 * Destroy(dist) delay or when fire drains its energy.
 */
using UnityEngine;
public class Target180 : MonoBehaviour
{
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
	private bool canRot = true;
	private float deadTime = 5f;
	private float energy = 100;
	/// <summary>
	/// Halts the agent on the first paused frame only; each unpaused frame rearms it.
	/// </summary>
	private bool canWa = true;
	void Start()
	{
		player = GameObject.Find("Player");
		agent = GetComponent<NavMeshAgent>();
		ani = GetComponent<Animator>();
	}
	void Update()
	{
		if(Player.ready || Player.isWate || Player.tar || Player.cle)
		{
			if(canWa && RM.fight)
			{
				agent.destination = transform.position;
				canWa = false;
			}
			return;
		}
		canWa = true;
		
		// The bools are cleared every frame, so each one is set only on the frame a new action
		// begins.
		ani.SetBool("Action",false);
		ani.SetBool("Move",false);
		ani.SetBool("Attack",false);
		
		if(aniTime > 0)
		{
			aniTime -= Time.deltaTime;
		}
		ani.SetFloat("Time",aniTime);
		
		if(Player.sho)
		{
			aDi = 80;
		}
		else
		{
			aDi = 50;
		}
		if(!isDead && !RM.fight)
		{
			float dist = Vector3.Distance(transform.position,player.transform.position);
			if(dist <= aDi && aniTime <= 0)
			{
				agent.stoppingDistance = 1;
				agent.destination = player.transform.position;
				// An aniTime of 1 means the path to the player is refreshed at most once a second.
				aniTime = 1;
				if(dist < 3)
				{
					ani.SetBool("Attack",true);
				}
				else if(dist >= 3)
				{
					ani.SetBool("Move",true);
				}
			}
			else if(dist > aDi)
			{
				if(actionTime <= 0)
				{
					// Random.Range on ints excludes the max, so action is 1 to 3, walks last 3 to
					// 5 seconds, speed is 1 or 2, and direction is -1 or 1.
					action = Random.Range(1,4);
					if(action == 1)
					{
						actionTime = Random.Range(3,6);
						speed = Random.Range(1,3);
						AniMove(actionTime);
					}
					else if(action == 2)
					{
						actionTime = Random.Range(1,3);
						speed = Random.Range(1,3);
						direction = Random.Range(0,2);
						if(direction == 0)
						{
							direction = -1;
						}
						AniAction();
					}
					else if(action == 3)
					{
						actionTime = Random.Range(1,4);
						AniAction();
					}
				}
				else if(actionTime > 0)
				{
					actionTime -= Time.deltaTime;
				}
				
				if(action == 1)
				{
					Vector3 pos = new Vector3(0,0,speed);
					transform.Translate(pos * Time.smoothDeltaTime);
				}
				else if(action == 2)
				{
					transform.Rotate(Vector3.up * speed * direction);
				}
			}
		}
		else if(!isDead && RM.fight)
		{
			float dist = Vector3.Distance(transform.position,player.transform.position);
			agent.stoppingDistance = 1;
			agent.destination = player.transform.position;
			if(aniTime <= 0)
			{
				aniTime = 1;
				if(dist < 3)
				{
					ani.SetBool("Attack",true);
				}
				else if(dist >= 3)
				{
					ani.SetBool("Move",true);
				}
			}
		}
		
		if(canDead)
		{
			if(lifeTime > 0)
			{
				lifeTime -= Time.deltaTime;
			}
			else if(lifeTime <= 0 && canRot)
			{
				canRot = false;
				transform.Rotate(Vector3.forward * -180);
				aniTime = 0;
				ani.enabled = false;
				agent.enabled = false;
				isDead = true;
			}
			// deadTime runs down alongside lifeTime from the moment death begins, so the body goes
			// 5 seconds after that point, not 5 seconds after the flip.
			if(deadTime > 0)
			{
				deadTime -= Time.deltaTime;
			}
			else if(deadTime <= 0)
			{
				Destroy(gameObject);
			}
		}
		// Fire drains 0.1 per physics step, so it takes just over 1000 steps from 100; a zero
		// lifeTime makes the flip happen on the next frame.
		if(energy < 0)
		{
			lifeTime = 0;
			canDead = true;
			energy = 0;
			transform.tag = "Finish";
		}
	}
	void AniAction()
	{
		int num = Random.Range(0,3);
		if(num == 0)
		{
			return;
		}
		aniTime = num;
		ani.SetBool("Action",true);
	}
	void AniMove(float time)
	{
		aniTime = time;
		ani.SetBool("Move",true);
	}
	void Destroy(float dist)
	{
		if(canDead)return;
		// Only the first call counts; for example, a dist of 800 delays the flip by one second.
		lifeTime = dist/800;
		canDead = true;
		transform.tag = "Finish";
	}
	void OnTriggerStay(Collider coll)
	{
		if(coll.transform.tag == "FIRE")
		{
			energy -= 0.1f;
		}
	}
}
