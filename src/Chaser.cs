/*
 * Runs an enemy that walks to the player within aDi and otherwise wanders at random, dying through
 * the float overload of Destroy or when fire contact drains energy. Each Update pauses on the
 * Player flags, clears the animator bools, then handles chasing or wandering, the death countdown
 * and the energy check.
 */
using UnityEngine;

public class Chaser : MonoBehaviour {

	GameObject player;

	NavMeshAgent agent;

	Animator ani;

	float lifeTime;
	float actionTime;
	float aniTime;
	float deadTime = 5f;
	float energy = 100f;

	int speed;
	int action;
	int direction;

	float aDi;

	bool canDead;
	bool isDead;
	bool canRot = true;
	
	void Start () {
		player = GameObject.Find("Player");
		agent = GetComponent<NavMeshAgent>();

		ani = GetComponent<Animator>();
	}

	void Update () {
		if (Player.ready || Player.isWate || Player.tar || Player.cle)
			return;

		ani.SetBool("Action", false);
		ani.SetBool("Move", false);
		ani.SetBool("Attack", false);

		if (aniTime > 0)
			aniTime -= Time.deltaTime;
		
		ani.SetFloat("Time", aniTime);


		if (Player.sho) {
			aDi = 80;
		} else {
			aDi = 50;
		}

		if(!isDead) {
		//플레이어 추적
		float di = Vector3.Distance(this.transform.position, player.transform.position);
		// aniTime works as a one-second throttle, so the destination and the Move or Attack bool
		// are set at most once a second while the player is in range.
		if(di <= aDi && aniTime <= 0) {
			agent.stoppingDistance = 1;
			
			agent.destination = player.transform.position;
			aniTime = 1;
		       
			if (di < 3) {
				ani.SetBool("Attack", true);
			} else if (di >= 3) {
				ani.SetBool("Move", true);
			}
		//action값으로 행동
		} else if (di > aDi) {
			//랜덤으로 action 고르기
			if(actionTime <= 0) {
				action = Random.Range(1, 4);
				
				//움직이기
				if(action == 1) {
					// Integer Random.Range excludes its upper bound: 3 to 5 seconds of forward
					// walking at speed 1 or 2.
					actionTime = Random.Range(3, 6);
					speed = Random.Range(1,3);
					AniMove(actionTime);
					
					//좌우회전
				} else if(action == 2) {
					actionTime = Random.Range(1, 3);
					speed = Random.Range(1,3);
					
					direction = Random.Range(0, 2);
					if(direction == 0) {
						direction = -1;
					}
					
					AniAction();
					
				} else if(action == 3) {
					actionTime = Random.Range(1, 4);
					
					AniAction();
				}
				
				//action 수행시간
			} else if(actionTime > 0) {
				actionTime -= Time.deltaTime;
			}
			
			//행동값으로 행동하기
			if (action == 1) {
				Vector3 movevec = new Vector3(0f,0f,speed);
				transform.Translate(movevec * Time.smoothDeltaTime);
			} else if(action == 2) {
				transform.Rotate(Vector3.up * speed * direction);
			}
		}
		}

		if(canDead) {
			if(lifeTime > 0) {
				lifeTime -= Time.deltaTime;
			} else if(lifeTime <= 0 && canRot) {
				// canRot makes the tip-over run once; disabling the Animator and NavMeshAgent
				// stops them moving the fallen body.
				canRot = false;
				
				transform.Rotate(Vector3.right * -90);
				
				aniTime = 0;
				
				ani.enabled = false;
				agent.enabled = false;

				isDead = true;
			}

			// deadTime starts counting with lifeTime, so removal comes five seconds after canDead
			// is set; a lifeTime above 5 (dist over 4000) means the body is removed before it
			// tips.
			if(deadTime > 0) {
				deadTime -= Time.deltaTime;
			} else if(deadTime <= 0) {
				Destroy(gameObject);
			}
		}

		if (energy < 0) {
			lifeTime = 0;
			canDead = true;
			energy = 0;
			transform.tag = "Finish";
		}
	}
		
	void AniAction() {
		int r = Random.Range(0, 3);
		if (r == 0) {
			return;
		}

		aniTime = r;
		ani.SetBool("Action", true);
	}
	
	void AniMove(float a) {
		aniTime = a;
		ani.SetBool("Move", true);
	}


	void Destroy(float dist) {
		if (canDead)
			return;
		
		// A dist of 400 gives 0.5 s before the body tips over.
		lifeTime = dist / 800;
		canDead = true;
		
		transform.tag = "Finish";
	}

	void OnTriggerStay(Collider coll) {
		if (coll.transform.tag == "FIRE") {
			energy -= 0.1f;
		}
	}
}
