/*
 * Controls a monkey that faces the player within 100 units, throws a coconut copy from its SpPoint
 * child when within aDi, and otherwise picks random turns, poses or idling. Destroy(int) either
 * kills it at once or starts the Escape coroutine, whose escape flag blocks attacks and random
 * actions until it ends. Once canDead is set, Update tips the body after lifeTime and destroys it
 * five seconds later.
 */
using UnityEngine;
using System.Collections;

public class Monkey : MonoBehaviour {

	Animator ani;
	
	Transform player;
	Transform spPoint;

	public Transform coconut;

	float lifeTime;
	float actionTime;
	float aniTime;

	float deadTime = 5f;

	int speed;
	int action;
	int direction;
	int randomX;

	float aDi;
	
	bool canDead;
	bool isDead;
	bool lookAt;
	bool atta;
	bool escape;

	bool canRot = true;
	
	void Start () {
		ani = GetComponent<Animator> ();
		
		player = GameObject.Find ("Player").transform;
		spPoint = this.transform.Find ("SpPoint");
	}
	
	void Update () {
		if (Player.ready || Player.isWate || Player.tar || Player.cle)
			return;

		ani.SetBool ("Left", false);
		ani.SetBool ("Right", false);
		ani.SetBool ("Attack", false);
		ani.SetBool ("Idle", false);
		ani.SetBool ("Escape2", false);
		ani.SetBool ("Escape3", false);
		ani.SetBool ("Escape4", false);
		ani.SetBool ("Escape5", false);

		ani.SetInteger ("Direction", 0);
		
		if (aniTime > 0)
			aniTime -= Time.deltaTime;
		
		ani.SetFloat ("Time", aniTime);


		if (Player.sho) {
			aDi = 80;
		} else {
			aDi = 50;
		}
		
		if (!isDead) {
			float di = Vector3.Distance(this.transform.position, player.transform.position);
			
			//플레이어와의 거리가 100보다 작고, 행동중이지 않으면.
			if(di <= 100 && aniTime <= 0 && actionTime <= 0) {
				this.transform.LookAt(player);
				lookAt = true;
				//플레이어와의 거리가 공격거리보다 작으면
				if(di <= aDi && !escape) {
					atta = true;
					
					ani.SetBool("Attack", true);
					aniTime = 1f;
					actionTime = 4f;
					
					// Spawns a copy of the coconut Transform at SpPoint's position and rotation on
					// each attack.
					Instantiate(coconut, spPoint.transform.position, spPoint.transform.rotation);
				} else {
					atta = false;
				}
			} else {
				lookAt = false;
			}
			
			//action을 고르기(플레이어 어텍한다던가, 방향전환하지 않을때) && atta == false
			if(actionTime <= 0 && !atta && !escape) {
				action = Random.Range(1,4);
				
				//좌우 방향전환(플레이어 방향전환중이 아닐 때만)
				if(action == 1 && !lookAt) {
					actionTime = Random.Range(1, 3);
					speed = Random.Range(1, 3);
					direction = Random.Range(0, 2);
					
					if(direction == 0) {
						direction = -1;
					}
					aniTime = actionTime;
					ani.SetInteger("Direction", direction);
					
				} else if(action == 2) {
					actionTime = Random.Range(1, 4);
					
					aniTime = 1f;
					// Random.Range(1, 4) yields 1, 2 or 3 as a whole number, and that value picks
					// Left, Idle or Right for a one-second pose.
					if(actionTime == 1f) {
						ani.SetBool("Left", true);
					} else if(actionTime == 2f) {
						ani.SetBool("Idle", true);
					} else {
						ani.SetBool("Right", true);
					}
					//그냥 가만히 서있기
				} else if(action == 3) {
					actionTime = Random.Range(1, 4);
					
				}
			} else if(actionTime > 0) {
				actionTime -= Time.deltaTime;
			}
			
			//행동과 방향에 따라 방향전환
			if(action == 1 && !escape) {
				// The turn is applied per frame, so speed 2 with direction -1 rotates -2 degrees
				// about y every frame.
				transform.Rotate(Vector3.up * speed * direction);
			}
		}

		if(canDead) {
			if(lifeTime > 0) {
				lifeTime -= Time.deltaTime;
			} else if(lifeTime <= 0 && canRot) {
				canRot = false;
				// Lowers the body half a unit before tipping it -90 degrees about its x axis.
				transform.Translate(Vector3.up * -0.5f);
				transform.Rotate(Vector3.right * -90);
				
				aniTime = 0;
				
				isDead = true;
			}
			
			if(deadTime > 0) {
				deadTime -= Time.deltaTime;
			} else if(deadTime <= 0) {
				Destroy(gameObject);
			}
		}
	}
		
	void AniAction(float time, int dir) {
		aniTime = time;
		
		ani.SetBool("Action", true);
	}

	void Destroy(int _randomX) {
		if (canDead)
			return;
		
		randomX = _randomX;
		
		// randomX 1 dies at once; any other value runs Escape, where 2 to 5 pick a dodge and other
		// values move nothing.
		if (randomX == 1) {
			lifeTime = 0;
			canDead = true;
			transform.tag = "Finish";
		} else {
			StartCoroutine("Escape");
		}
	}

	IEnumerator Escape() {
		ani.SetFloat("Time", 0);
		
		escape = true;
		Vector3 esc = transform.position;
		
		if(randomX == 2) {
			esc.x -= 1;
			transform.position = esc;
			ani.SetBool("Escape2", true);
		} else if(randomX == 3) {
			esc.x += 1;
			transform.position = esc;
			ani.SetBool("Escape3", true);
		} else if(randomX == 4) {
			esc.y -= 2;
			transform.position = esc;
			ani.SetBool("Escape4", true);
		} else if(randomX == 5) {
			esc.y += 2;
			transform.position = esc;
			ani.SetBool("Escape5", true);
		}
		
		if(randomX == 2 || randomX == 3) {
			yield return new WaitForSeconds(0.1f);
		} else if(randomX == 4 || randomX == 5) {
			yield return new WaitForSeconds(0.3f);
		}
		
		// Undoing the offset on esc, not the current position, returns to where Escape started: x
		// 10 becomes 9 for 0.1 s, then 10 again.
		if(randomX == 2) {
			esc.x += 1;
			transform.position = esc;
		} else if(randomX == 3) {
			esc.x -= 1;
			transform.position = esc;
		} else if(randomX == 4) {
			esc.y += 2;
			transform.position = esc;
		} else if(randomX == 5) {
			esc.y -= 2;
			transform.position = esc;
		}
		
		escape = false;
	}
}
