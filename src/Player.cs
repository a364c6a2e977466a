/*
 * Runs one player in a map scene: each frame it reads touch or keyboard and mouse input into
 * turning, driving, jumping, zooming and firing, then eases the camera and counts down short-lived
 * effects and the death timer. MC swaps between two views, a follow view and a zoomed aiming
 * camera, and each change to isZoomed is followed by MC or Cle so the shown objects stay in step.
 * Energy falls through collisions, fire and enemy bullets and rises through pickups; at zero the
 * map reloads. The static flags ready, isWate, tar, cle and sho are shared with other scripts, and
 * Start resets them for each map.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {
	private Animator ani;
	private GameObject rm;
	private GameObject rmd;
	private GameObject mainCamera;
	private GameObject camera;
	private Camera cam;
	private GameObject camra;
	private Camera fieldofView;
	private GameObject space;
	private GameObject coin;
	private GameObject head;
	private GameObject wingLeft;
	private GameObject wingRight;
	private GameObject gun;
	private SmoothFollow smoothFollow;
	private GameObject bs;
	private GameObject br;
	private GameObject bl;
	private GameObject bj;
	private GameObject bsc;
	private GameObject sc;
	private GameObject shot;
	private GameObject qm;
	private GameObject ra;
	private GameObject cli;
	private GameObject pla;
	private GameObject nex;
	private GameObject loa;
	private GameObject cle1;
	private GameObject cle2;
	private GameObject cle3;
	public GUISkin skin;
	public AudioClip chR;
	public AudioClip sh;
	public AudioClip cs;
	private int width = 0;
	/// <summary>
	/// Map number read from the LMN preference at Start. It names the scene to reload ("Map" + lmn)
	/// and picks the per-map rules in FG and OnTriggerEnter; lmnN is the next map, saved when NEX
	/// is chosen.
	/// </summary>
	private int lmn;
	private int lmnN;
	public Transform bullet;
	public float forwardSpeed = 4.0f;
	public float backwardSpeed = 2.0f;
	public float rotateSpeed = 2.0f;
	public float jumpSpeed = 250.0f;
	private bool isJump = false;
	private bool isDead = false;
	private bool screenMove = false;
	private bool fiC = false;
	private bool fiS = false;
	/// <summary>
	/// Starts full at 100 and heal pickups cap it at 100; any value of zero or less marks the
	/// player dead in Update.
	/// </summary>
	private float energy = 100.0f;
	/// <summary>
	/// Amounts added by one HEAL pickup and one BULLET pickup.
	/// </summary>
	private float pH = 20;
	private int pB = 20;
	/// <summary>
	/// Rounds in the magazine, at most 5 after a reload; bulletNumber is the reserve, which a
	/// reload drains and a pickup refills up to 99.
	/// </summary>
	public int bulletNum = 5;
	public int bulletNumber = 30;
	private bool canD = true;
	/// <summary>
	/// Cleared by each shot and set again when the BL countdown ends, so there is at most one shot
	/// per countdown.
	/// </summary>
	private bool canShot = true;
	/// <summary>
	/// Length in seconds of the BL countdown; deadTime is the wait in seconds between death and the
	/// reload of the map.
	/// </summary>
	private float readyTime = 1.0f;
	private float deadTime = 1.0f;
	private float shotTime = 0.0f;
	private int tc = 1;
	private float readyLeft = 0.0f;
	/// <summary>
	/// Steering and drive values in the range -1 to 1, written by Ch and consumed by M.
	/// </summary>
	private float horizontal = 0.0f;
	private float vertical = 0.0f;
	/// <summary>
	/// Per-frame step for keyboard zoom and camera tilt. zoom is the aiming field of view, kept
	/// between 1 and 10, normal is the unzoomed one, and smooth is the Lerp rate used by Z.
	/// </summary>
	private float zoomPlus = 0.1f;
	private float zoom = 10.0f;
	private float normal = 60.0f;
	private float smooth = 5.0f;
	private bool mobile = false;
	/// <summary>
	/// Start points of the current drags: touchStart for a finger on the left half of the screen,
	/// multyStart for one on the right. touch1 and mtouch1 claim these roles for the first touch,
	/// touch2 and mtouch2 for the second.
	/// </summary>
	private Vector3 touchStart;
	private Vector3 multyStart;
	private bool touch1 = false;
	private bool touch2 = false;
	private bool mtouch1 = false;
	private bool mtouch2 = false;
	/// <summary>
	/// True from a press on an RMD object until RMU finishes; while it is set, M reads input but
	/// does not move the player, and touching a target does no harm.
	/// </summary>
	public static bool tar = false;
	/// <summary>
	/// tard makes Update run RMD each frame and taru makes it run RMU, until that slide ends;
	/// taring makes it run L.
	/// </summary>
	private bool tard = false;
	private bool taru = false;
	private bool taring = false;
	/// <summary>
	/// Set when the player enters a CLEAR trigger; it freezes movement, lets Fire1 reach Cm and
	/// runs the clear animation in Update.
	/// </summary>
	public static bool cle = false;
	private bool isZoomed = false;
	/// <summary>
	/// Running total of manual camera tilt and pan, meant to stay within about -50 to 50; Z puts it
	/// back to 0 when leaving the aiming view.
	/// </summary>
	private float limit = 0;
	/// <summary>
	/// Slide position of rm between 0 and 1.7, counted down by RMD and up by RMU.
	/// </summary>
	private float limitr = 1.7f;
	/// <summary>
	/// sht and shtT are frame counts, not seconds: sht drops by one per Update while sho is set,
	/// and shtT drops by one while the shot object is active.
	/// </summary>
	public static bool sho = false;
	private float sht = 0;
	private float shtT = 0;
	private bool fin = false;
	/// <summary>
	/// While ready or isWate is true, M skips all input and movement; isWate also pauses PlusBullet
	/// and collision damage.
	/// </summary>
	public static bool ready = true;
	public static bool isWate = true;
	
	/// <summary>
	/// Every object looked up by tag must exist in the scene, since FindWithTag returns null and
	/// the following .gameObject then throws. GameObject.Find only sees active objects, so the
	/// dialog, shot and mark objects have to start active and are hidden at the end of Start.
	/// </summary>
	void Start () {
		mainCamera = GameObject.FindWithTag ("MainCamera").gameObject;
		camera = GameObject.FindWithTag ("Camera").gameObject;
		cam = Camera.main;
		fieldofView = GameObject.FindWithTag ("MainCamera").GetComponent<Camera> ();
		smoothFollow = GameObject.FindWithTag ("Camera").GetComponent<SmoothFollow> ();
		rm = GameObject.Find ("Rotary");
		rmd = GameObject.Find ("RotaryDown");
		shot = GameObject.Find ("Shot");
		qm = GameObject.Find ("QuitDialog");
		pla = GameObject.Find ("Play");
		loa = GameObject.Find ("LOAD");
		nex = GameObject.Find ("NEXT");
		ra = GameObject.Find ("RELOAD");
		cle1 = GameObject.Find ("Clear1");
		cle2 = GameObject.Find ("Clear2");
		cle3 = GameObject.Find ("Clear3");
		space = GameObject.Find ("SpaceMark");
		coin = GameObject.Find ("CoinMark");
		head = GameObject.FindWithTag ("Head").gameObject;
		wingLeft = GameObject.FindWithTag ("WingL").gameObject;
		wingRight = GameObject.FindWithTag ("WingR").gameObject;
		gun = GameObject.FindWithTag ("Gun").gameObject;
		bs = GameObject.FindWithTag ("BS").gameObject;
		br = GameObject.FindWithTag ("BR").gameObject;
		bl = GameObject.FindWithTag ("BL").gameObject;
		bj = GameObject.FindWithTag ("BJ").gameObject;
		bsc = GameObject.FindWithTag ("BSC").gameObject;
		sc = GameObject.FindWithTag ("SC").gameObject;
		// GetInt gives 0 when the key has never been saved.
		lmn = PlayerPrefs.GetInt ("LMN");
		lmnN = lmn + 1;
		// The flags are static and outlive a scene load, so each map starts them anew.
		ready = false;
		isWate = false;
		tar = false;
		cle = false;
		sho = false;
		// isZoomed starts false, so this applies the follow view before the first frame.
		MC ();
		qm.SetActive (false);
		shot.SetActive (false);
		space.SetActive (false);
		coin.SetActive (false);
	}
	
	void Update () {
		// Any touch this frame switches Ch to the touch controls; with none, keyboard and mouse
		// are read.
		if (Input.touchCount == 0) {
			mobile = false;
		} else {
			mobile = true;
		}
		// Input and movement run before the Escape check, so the frame that pauses still moves
		// once.
		M ();
		if (Input.GetKeyDown (KeyCode.Escape)) {
			qm.SetActive (true);
			isWate = true;
		} else if ((isWate || cle) && Input.GetButtonDown ("Fire1")) {
			Cm ();
		}
		// Runs every frame so the field of view keeps easing toward its target.
		Z ();
		IsC ();
		if (taring) {
			L ();
		}
		if (taru) {
			RMU ();
		}
		if (tard) {
			RMD ();
		}
		if (sho) {
			sht--;
			if (sht <= 0) {
				sho = false;
				shot.SetActive (false);
			}
		}
		if (shot.activeSelf) {
			shot.transform.Rotate (Vector3.right * 10.0f * Time.deltaTime);
			shtT--;
			if (shtT <= 0) {
				shot.SetActive (false);
			}
		}
		// Each frame stretches the three bars along x by 3, 5 and 7 and shrinks them tenfold in y
		// and z. Once cle1 is at least 3 wide, the NEXT and RELOAD buttons move to two thirds and
		// one third of the screen width with integer division: on a screen 1080 wide, 1080 / 3 * 2
		// + 30 = 750 and 1080 / 3 - 30 = 330.
		if (cle) {
			cle1.transform.localScale = new Vector3 (cle1.transform.localScale.x + 3, cle1.transform.localScale.y * 0.1f, cle1.transform.localScale.z * 0.1f);
			cle2.transform.localScale = new Vector3 (cle2.transform.localScale.x + 5, cle2.transform.localScale.y * 0.1f, cle2.transform.localScale.z * 0.1f);
			cle3.transform.localScale = new Vector3 (cle3.transform.localScale.x + 7, cle3.transform.localScale.y * 0.1f, cle3.transform.localScale.z * 0.1f);
			if (3 <= cle1.transform.localScale.x) {
				nex.transform.position = new Vector3 (Screen.width / 3 * 2 + 30, Screen.height / 2, 0);
				ra.transform.position = new Vector3 (Screen.width / 3 - 30, Screen.height / 2, 0);
			}
		}
		// Energy spent: the player dies, and deadTime later the map starts again.
		if (energy <= 0) {
			isDead = true;
		}
		if (isDead) {
			// deadTime is in seconds; reloading the same map restarts the player with full energy.
			deadTime -= Time.deltaTime;
			if (deadTime <= 0) {
				pla.SetActive (false);
				loa.SetActive (true);
				cle = false;
				Application.LoadLevel ("Map" + lmn);
			}
		}
	}
	
	/// <summary>
	/// Returns before reading input while ready, isWate or cle is set, and after reading input
	/// while tar is set, so on-screen presses can still start the rm slides. Jump force is added on
	/// every frame the player is grounded and isJump is on.
	/// </summary>
	void M () {
		if (ready || isWate || cle) {
			return;
		}
		
		Ch ();
		
		if (tar) {
			return;
		}
		
		if (IsG () && isJump) {
			rigidbody.AddForce (Vector3.up * jumpSpeed);
		}
		
		// Driving backward uses backwardSpeed and flips the turn direction; in the aiming view the
		// turn is not flipped and is ten times slower. Turning is in degrees per frame, not per
		// second: horizontal 0.5 with rotateSpeed 2 turns 1 degree a frame, or 0.1 when zoomed.
		if (vertical >= 0){
			transform.Translate (0,0,vertical * forwardSpeed * Time.smoothDeltaTime);
			if (!isZoomed) {
				transform.Rotate (0, horizontal * rotateSpeed, 0);
			} else {
				transform.Rotate (0, horizontal * rotateSpeed / 10, 0);
			}
		} else {
			transform.Translate (0,0,vertical * backwardSpeed * Time.smoothDeltaTime);
			if (!isZoomed) {
				transform.Rotate (0, -horizontal * rotateSpeed, 0);
			} else {
				transform.Rotate (0, horizontal * rotateSpeed / 10, 0);
			}
		}
	}
	
	/// <summary>
	/// Zoomed shows the "Camera"-tagged camera, hides the head, wings and gun and shows bs and sc;
	/// unzoomed does the reverse.
	/// </summary>
	void MC (){
		if (isZoomed) {
			mainCamera.SetActive (false);
			camera.SetActive (true);
			head.SetActive (false);
			wingLeft.SetActive (false);
			wingRight.SetActive (false);
			gun.SetActive (false);
			
			bs.SetActive (true);
			sc.SetActive (true);
			rmd.SetActive (false);
		} else if (!isZoomed) {
			mainCamera.SetActive (true);
			camera.SetActive (false);
			head.SetActive (true);
			wingLeft.SetActive (true);
			wingRight.SetActive (true);
			gun.SetActive (true);
			
			bs.SetActive (false);
			sc.SetActive (false);
			rmd.SetActive (true);
		}
	}
	
	/// <summary>
	/// Lerp closes a fixed share of the gap each frame: from 60 toward 10, with a 0.02 s frame and
	/// smooth 5, the share is 0.1 and the view goes to 55. Leaving the aiming view also resets zoom
	/// to 10, levels the aiming camera's pitch and clears limit, so the next zoom starts fresh.
	/// </summary>
	void Z (){
		if (isZoomed) {
			fieldofView.fieldOfView = Mathf.Lerp (fieldofView.fieldOfView, zoom, Time.deltaTime * smooth);
		} else {
			zoom = 10.0f;
			fieldofView.fieldOfView = Mathf.Lerp (fieldofView.fieldOfView, normal, Time.deltaTime * smooth);
			Vector3 eulerAngles = camera.transform.eulerAngles;
			eulerAngles.x = 0;
			camera.transform.eulerAngles = eulerAngles;
			limit = 0;
		}
	}
	
	/// <summary>
	/// Fires when a round is loaded and canShot is set: spawns the bullet at the aiming camera,
	/// uses up a round and starts the BL(1) countdown. The hit comes from a ray through the screen
	/// centre of the main-tagged camera, not from the bullet. Only tags that begin with TG and lie
	/// within 2000 units count; the two characters after TG are parsed as the target number, so
	/// "TG08" gives 8.
	/// </summary>
	void FG (){
		if (bulletNum > 0 && canShot){
			Instantiate (bullet, camera.transform.position, camera.transform.rotation);
			AudioSource.PlayClipAtPoint (sh, transform.position);
			bulletNum--;
			canShot = false;
			StartCoroutine ("BL", 1);
			
			RaycastHit hit;
			Ray ray = fieldofView.ScreenPointToRay (new Vector3 (Screen.width / 2f, Screen.height / 2f, 0));
			Debug.Log ("Ready");
			if (Physics.Raycast (ray, out hit, Mathf.Infinity)){
				Debug.Log ("Raycast");
				if (hit.transform.tag.Substring (0, 2) == "TG"){
					float dis = Vector3.Distance (transform.position, hit.transform.position);
					if (dis <= 2000) {
						int targetNum = int.Parse (hit.transform.tag.Substring (2, 2));
						
						// On maps 1 and 3, target 8 is sent a roll from Random.Range(1, 6), an
						// integer from 1 to 5 because the upper bound is excluded, and only a roll
						// of 1 is reported to rm and shows the shot. Every other hit passes its
						// distance to Destroy and is reported.
						if (lmn == 1 || lmn == 3) {
							if (targetNum == 8) {
								int num = Random.Range (1, 6);
								hit.transform.SendMessage ("Destroy", num, SendMessageOptions.DontRequireReceiver);
								
								if (num == 1) {
									Debug.Log ("shot");
									rm.SendMessage ("TG", targetNum, SendMessageOptions.DontRequireReceiver);
									sho = true;
									sht = 5;
									shot.SetActive (true);
									shtT = 1;
								}
							} else {
								hit.transform.SendMessage ("Destroy", dis, SendMessageOptions.DontRequireReceiver);
								Debug.Log ("shot");
								rm.SendMessage ("TG", targetNum, SendMessageOptions.DontRequireReceiver);
								sho = true;
								sht = 5;
								shot.SetActive (true);
								shtT = 1;
							}
						} else {
							hit.transform.SendMessage ("Destroy", dis, SendMessageOptions.DontRequireReceiver);
							Debug.Log ("shot");
							rm.SendMessage ("TG", targetNum, SendMessageOptions.DontRequireReceiver);
							sho = true;
							sht = 5;
							shot.SetActive (true);
							shtT = 1;
						}
						
						// On map 5, targets 13, 14 and 15 also get Fir on top of the hit above.
						if (lmn == 5) {
							if (targetNum == 13 || targetNum == 14 || targetNum == 15) {
								hit.transform.SendMessage ("Fir", SendMessageOptions.DontRequireReceiver);
							}
						}
					}
				}
			}
		}
		shotTime++;
	}
	
	/// <summary>
	/// Started by name, so StartCoroutine("BL", n) runs it; n is 1 for a cooldown and 2 for a
	/// reload. The countdown subtracts smoothDeltaTime once per frame from readyTime plus two
	/// frames' worth, so readyTime 1 at 60 frames a second lasts about 1.03 s after the 0.1 s wait.
	/// </summary>
	IEnumerator BL (int auto) {
		if (auto == 1) {
			yield return new WaitForSeconds (0.1f);
			canShot = false;
			bl.SetActive (true);
			tc = 1;
			readyLeft = readyTime;
			readyLeft += Time.smoothDeltaTime * 2;
			while (readyLeft > 0.0f) {
				readyLeft -= Time.smoothDeltaTime;
				yield return 0;
			}
			bl.SetActive (false);
			canShot = true;
		} else if (auto == 2) {
			// The reload moves just enough rounds from the reserve to fill the magazine to 5: with
			// 2 loaded and 30 spare it takes 3, leaving 5 and 27; with 2 loaded and 2 spare it
			// leaves 4 and 0.
			if (bulletNum < 5 && bulletNumber > 0) {
				if (bulletNumber > (5 - bulletNum)) {
					bulletNumber = bulletNumber - (5 - bulletNum);
					bulletNum = 5;
				} else if (bulletNumber <= (5 - bulletNum)) {
					bulletNum = bulletNum + bulletNumber;
					bulletNumber = 0;
				}
				
				bl.SetActive (false);
				br.SetActive (true);
				AudioSource.PlayClipAtPoint (chR, transform.position);
				tc = 2;
				readyLeft = readyTime;
				readyLeft += Time.smoothDeltaTime * 2;
				while (readyLeft > 0.0f) {
					readyLeft -= Time.smoothDeltaTime;
					yield return 0;
				}
				br.SetActive (false);
				bl.SetActive (true);
			} else if (bulletNum == 5) {
				br.SetActive (false);
				bl.SetActive (true);
			} else if (bulletNumber == 0) {
				br.SetActive (false);
				bl.SetActive (true);
			}
		}
	}
	
	/// <summary>
	/// Slides rm forward at 1.7 units a second while counting limitr down by the same amount, so
	/// the slide takes about one second; once limitr drops below 0 it stops and snaps rm to a fixed
	/// position. tar stays set until RMU runs.
	/// </summary>
	void RMD () {
		if (limitr >= 0 && limitr <= 1.7f) {
			limitr -= 1.7f * Time.smoothDeltaTime;
			rm.transform.Translate (Vector3.forward * 1.7f * Time.smoothDeltaTime);
		} else if (limitr < 0) {
			tard = false;
			limitr = 0;
			rm.transform.position = new Vector3 (0, -1000, 4.5f);
		}
	}
	
	/// <summary>
	/// The reverse slide; once limitr passes 1.7 it snaps rm to its other position, clears tar so
	/// movement resumes, and shows rmd again.
	/// </summary>
	void RMU () {
		if (limitr >= 0 && limitr <= 1.7f) {
			limitr += 1.7f * Time.smoothDeltaTime;
			rm.transform.Translate (Vector3.back * 1.7f * Time.smoothDeltaTime);
		} else if (limitr > 1.7f) {
			tar = false;
			taru = false;
			limitr = 1.7f;
			rm.transform.position = new Vector3 (0, -998.3f, 4.5f);
			rmd.SetActive (true);
			if (taring) {
				taring = false;
			}
		}
	}
	
	/// <summary>
	/// With touches present, only the first two are acted on. Each Began touch is first tested
	/// against on-screen buttons by a ray from the main camera and then used to start or end a
	/// drag.
	/// </summary>
	void Ch () {
		if (mobile) {
			if (0 < Input.touchCount) {
				for (var i = 0; i < Input.touchCount; i++) {
					var touch = Input.GetTouch(i);
					
					if (i == 0) {
						RaycastHit hit;
						Ray ray = cam.ScreenPointToRay (touch.position);
						// The tag of the ray hit chooses the action: BJ jumps, BS fires (aiming
						// view only), BR reloads, BSC toggles the view, and RMD or RM starts a
						// slide. Toggling the view drops both first-touch drags so an old start
						// point is not reused.
						if (touch.phase.Equals (TouchPhase.Began)) {
							if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
								if (hit.transform.tag == "BJ") {
									isJump = true;
								} else if (hit.transform.tag == "BS" && isZoomed && canShot) {
									FG ();
								} else if (hit.transform.tag == "BR" && canShot && bulletNum < 5) {
									StartCoroutine ("BL", 2);
								} else if (hit.transform.tag == "BSC") {
									if (touch1) {
										touch1 = false;
									}
									if (mtouch1) {
										mtouch1 = false;
									}
									isZoomed = !isZoomed;
									MC ();
								} else if (hit.transform.tag == "RMD") {
									tar = true;
									tard = true;
									rmd.SetActive (false);
								}else if (hit.transform.tag == "RM") {
									taru = true;
								}
							}
						}
						
						// In the aiming view a left-half drag pitches the aiming camera and turns
						// the player, and a right-half drag changes the zoom, with an upward drag
						// lowering it. Drags use the distance from the start point, not from the
						// last frame, so a finger held 200 pixels above its start keeps adding 0.1
						// to the tilt each frame.
						if (isZoomed && !tar) {
							if (touch.phase.Equals (TouchPhase.Began)) {
								if (!mtouch1) {
									if (touch.position.x < Screen.width / 2) {
										touchStart = touch.position;
										touch1 = true;
									}
								}
								if (!touch1) {
									if (touch.position.x > Screen.width / 2) {
										multyStart = touch.position;
										mtouch1 = true;
									}
								}
							} else if (touch1 && touch.phase.Equals(TouchPhase.Moved)) {
								Vector3 pos = touch.position;
								if (limit <= 50 && limit >= -50) {
									limit -= (pos.y - touchStart.y) / 2000;
									camera.transform.Rotate (Vector3.right * -(pos.y - touchStart.y) / 2000);
								}
								// The value only grows while it is inside -1 to 1 and is clamped
								// on a later frame, so it can overshoot by one step: 0.95 + 0.1
								// gives 1.05, then 1.
								if (horizontal <= 1.0f && horizontal >= -1.0f) {
									horizontal += (pos.x - touchStart.x) / 2000;
								} else if (horizontal > 1.0f) {
									horizontal = 1.0f;
								} else if (horizontal < -1.0f) {
									horizontal = -1.0f;
								}
							} else if (mtouch1 && touch.phase.Equals(TouchPhase.Moved)) {
								Vector3 pos = touch.position;
								if (zoom >= 1.0f && zoom <= 10.0f) {
									zoom -= (pos.y - multyStart.y) / 2000;
								}
								if (zoom < 1.0f) {
									zoom = 1.0f;
								}
								if (zoom > 10.0f) {
									zoom = 10.0f;
								}
							} else if (touch.phase == TouchPhase.Ended) {
								if (touch1) {
									touch1 = false;
								}
								if (mtouch1) {
									mtouch1 = false;
								}
								mtouch2 = false;
								touch2 = false;
							}
						} else if (!isZoomed && !tar) {
							if (touch.phase.Equals (TouchPhase.Began)) {
								if (!mtouch1) {
									if (touch.position.x < Screen.width / 2) {
										touchStart = touch.position;
										touch1 = true;
									}
								}
								if (!touch1) {
									if (touch.position.x > Screen.width / 2) {
										multyStart = touch.position;
										mtouch1 = true;
									}
								}
							} else if (touch.phase.Equals (TouchPhase.Moved)) {
								Vector3 pos = touch.position;
								if (touch1 && vertical <= 1.0f && vertical >= -1.0f) {
									vertical += (pos.y - touchStart.y) / 2000;
								} else if (vertical > 1.0f) {
									vertical = 1.0f;
								} else if (vertical < -1.0f) {
									vertical = -1.0f;
								}
								
								if (mtouch1 && horizontal <= 1.0f && horizontal >= -1.0f) {
									horizontal += (pos.x - multyStart.x) / 2000;
								} else if (horizontal > 1.0f) {
									horizontal = 1.0f;
								} else if (horizontal < -1.0f) {
									horizontal = -1.0f;
								}
							} else if (touch.phase == TouchPhase.Ended) {
								if (touch1) {
									touch1 = false;
								}
								if (mtouch1) {
									mtouch1 = false;
								}
								mtouch2 = false;
								touch2 = false;
							}
						}
					} else if (i == 1) {
						RaycastHit hit;
						Ray ray = cam.ScreenPointToRay (touch.position);
						if (touch.phase.Equals (TouchPhase.Began)) {
							if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
								if (hit.transform.tag == "BJ") {
									isJump = true;
								} else if (hit.transform.tag == "BS") {
									FG ();
								} else if (hit.transform.tag == "BR" && canShot && bulletNum < 5) {
									StartCoroutine ("BL", 2);
								} else if (hit.transform.tag == "BSC") {
									if (touch1) {
										touch1 = false;
									}
									if (mtouch1) {
										mtouch1 = false;
									}
									isZoomed = !isZoomed;
									MC ();
								}
							}
						}
						
						if (isZoomed && !tar) {
							if (touch.phase.Equals (TouchPhase.Began)) {
								if (!touch1) {
									if (touch.position.x < Screen.width / 2) {
										touchStart = touch.position;
										touch2 = true;
									}
								}
								if (!mtouch1) {
									if (touch.position.x > Screen.width / 2) {
										multyStart = touch.position;
										mtouch2 = true;
									}
								}
							} else if (touch2 && touch.phase.Equals(TouchPhase.Moved)) {
								Vector3 pos = touch.position;
								if (limit <= 50 && limit >= -50) {
									limit -= (pos.y - touchStart.y) / 2000;
									camera.transform.Rotate (Vector3.right * -(pos.y - touchStart.y) / 2000);
								}
								if (horizontal <= 1.0f && horizontal >= -1.0f) {
									horizontal += (pos.x - touchStart.x) / 2000;
								} else if (horizontal > 1.0f) {
									horizontal = 1.0f;
								} else if (horizontal < -1.0f) {
									horizontal = -1.0f;
								}
							} else if (mtouch2 && touch.phase.Equals(TouchPhase.Moved)) {
								Vector3 pos = touch.position;
								if (zoom >= 1.0f && zoom <= 10.0f) {
									zoom -= (pos.y - multyStart.y) / 2000;
								}
								if (zoom < 1.0f) {
									zoom = 1.0f;
								}
								if (zoom > 10.0f) {
									zoom = 10.0f;
								}
							} else if (touch.phase == TouchPhase.Ended) {
								if (touch2) {
									touch2 = false;
								}
								if (mtouch2) {
									mtouch2 = false;
								}
							}
						} else if (!isZoomed && !tar) {
							if (touch.phase.Equals (TouchPhase.Began)) {
								if (!touch1) {
									if (touch.position.x < Screen.width / 2) {
										touchStart = touch.position;
										touch2 = true;
									}
								}
								if (!mtouch1) {
									if (touch.position.x > Screen.width / 2) {
										multyStart = touch.position;
										mtouch2 = true;
									}
								}
							} else if (touch.phase.Equals (TouchPhase.Moved)) {
								Vector3 pos = touch.position;
								if (touch2 && vertical <= 1.0f && vertical >= -1.0f) {
									vertical += (pos.y - touchStart.y) / 2000;
								} else if (vertical > 1.0f) {
									vertical = 1.0f;
								} else if (vertical < -1.0f) {
									vertical = -1.0f;
								}
								
								if (mtouch2 && horizontal <= 1.0f && horizontal >= -1.0f) {
									horizontal += (pos.x - multyStart.x) / 2000;
								} else if (horizontal > 1.0f) {
									horizontal = 1.0f;
								} else if (horizontal < -1.0f) {
									horizontal = -1.0f;
								}
							} else if (touch.phase == TouchPhase.Ended) {
								if (touch2) {
									touch2 = false;
								}
								if (mtouch2) {
									mtouch2 = false;
								}
							}
						}
					}
				}
			}
		} else {
			// Holding T or G turns on screenMove and steers the follow camera by hand: T tilts up,
			// G tilts down, and A or D pan while one is held; all of these share the limit total.
			if (!isZoomed && (Input.GetKeyDown (KeyCode.T) || Input.GetKeyDown (KeyCode.G))) {
				screenMove = true;
			} else if (!isZoomed && (Input.GetKeyUp (KeyCode.T) || Input.GetKeyUp (KeyCode.G))) {
				screenMove = false;
			}
			if (!isZoomed && Input.GetKey (KeyCode.T)) {
				if (limit >= -50) {
					limit -= zoomPlus;
					mainCamera.transform.Rotate (Vector3.right * -zoomPlus);
				}
				if (Input.GetKey (KeyCode.A)) {
					if (limit >= -50) {
						limit -= zoomPlus;
						mainCamera.transform.Rotate (Vector3.up * -zoomPlus);
					}
				} else if (Input.GetKey (KeyCode.D) && limit <= 50 && limit >= -50) {
					limit += zoomPlus;
					mainCamera.transform.Rotate (Vector3.up * zoomPlus);
				}
			} else if (!isZoomed && Input.GetKey (KeyCode.G)) {
				if (limit <= 50 && limit >= -50) {
					limit += zoomPlus;
					mainCamera.transform.Rotate (Vector3.right * zoomPlus);
				}
				if (Input.GetKey (KeyCode.A)) {
					if (limit >= -50) {
						limit -= zoomPlus;
						mainCamera.transform.Rotate (Vector3.up * -zoomPlus);
					}
				} else if (Input.GetKey (KeyCode.D) && limit <= 50 && limit >= -50) {
					limit += zoomPlus;
					mainCamera.transform.Rotate (Vector3.up * zoomPlus);
				}
			}
			
			// While the camera is steered by hand the player stops, SmoothFollow is switched off
			// and the rest of the keyboard input is skipped.
			if (!isDead && screenMove) {
				horizontal = 0;
				vertical = 0;
				isJump = false;
				smoothFollow.enabled = false;
				return;
			} else if (!isDead && !screenMove) {
				smoothFollow.enabled = true;
			}
			
			// Axis values come from the Input Manager settings and are already in -1 to 1.
			horizontal = Input.GetAxis ("Horizontal");
			vertical = Input.GetAxis ("Vertical");
			isJump = Input.GetKey (KeyCode.Space);
			if (Input.GetKeyDown (KeyCode.E)) {
				isZoomed = !isZoomed;
				MC ();
			}
			
			// A reload is refused during the countdown and with a full magazine.
			if (canShot && Input.GetKeyDown (KeyCode.Q) && bulletNum < 5) {
				StartCoroutine ("BL", 2);
			}
			
			// R narrows the view and F widens it by 0.1 a frame, so going from 10 to 1 takes about
			// 90 frames.
			if (isZoomed && Input.GetKey (KeyCode.R)) {
				if (zoom >= 1.0f && zoom <= 10.0f) {
					zoom -= zoomPlus;
				}
				
				if (zoom < 1.0f) {
					zoom = 1.0f;
				}
			} else if (isZoomed && Input.GetKey (KeyCode.F)) {
				if (zoom >= 1.0f && zoom <= 10.0f) {
					zoom += zoomPlus;
				}
				
				if (zoom > 10.0f) {
					zoom = 10.0f;
				}
			}
			
			if (isZoomed && Input.GetKey (KeyCode.T)) {
				if (limit >= -50) {
					limit -= zoomPlus;
					camera.transform.Rotate (Vector3.right * -zoomPlus);
				}
			} else if (isZoomed && Input.GetKey (KeyCode.G) && limit <= 50 && limit >= -50) {
				limit += zoomPlus;
				camera.transform.Rotate (Vector3.right * zoomPlus);
			}
			
			if (isZoomed && Input.GetButtonDown ("Fire1") && canShot) {
				FG ();
			}
			
			// Each click, in either view, is also tested against the RMD and RM objects.
			if (Input.GetButtonDown ("Fire1")) {
				RaycastHit hit;
				Ray ray = cam.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
					if (hit.transform.tag == "RMD") {
						tar = true;
						tard = true;
						rmd.SetActive (false);
					} else if (hit.transform.tag == "RM") {
						taru = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Turns the aiming camera back by one step per call while limit is outside -50 to 50.
	/// </summary>
	void L () {
		if (limit < -50) {
			limit += zoomPlus;
			camera.transform.Rotate (Vector3.right * zoomPlus);
		} else if (limit > 50) {
			limit -= zoomPlus;
			camera.transform.Rotate (Vector3.right * -zoomPlus);
		}
	}
	
	/// <summary>
	/// Reads a click on the dialog or clear-screen buttons by tag. NEX saves lmnN under LMN before
	/// loading, so the next map's Start reads its own number; cle is cleared before each load
	/// because it is static.
	/// </summary>
	void Cm () {
		RaycastHit hit;
		Ray ray = cam.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
			if (hit.transform.tag == "NO") {
				isWate = false;
				qm.SetActive (false);
			} else if (hit.transform.tag == "YES") {
				loa.SetActive (true);
				Application.LoadLevel ("ChM");
			} else if (hit.transform.tag == "RES") {
				pla.SetActive (false);
				loa.SetActive (true);
				cle = false;
				Application.LoadLevel ("Map" + lmn);
			} else if (hit.transform.tag == "NEX") {
				pla.SetActive (false);
				PlayerPrefs.SetInt ("LMN", lmnN);
				loa.SetActive (true);
				cle = false;
				Application.LoadLevel ("Map" + lmnN);
			} else if (hit.transform.tag == "MEN") {
				pla.SetActive (false);
				loa.SetActive (true);
				cle = false;
				Application.LoadLevel ("ChM");
			}
		}
	}
	
	/// <summary>
	/// Casts two rays straight down from the player's position, each as long as half the collider's
	/// height, one against layer 8 and one against layer 9; a hit on either counts as grounded.
	/// </summary>
	bool IsG () {
		int layerMask = 1 << 8;
		int layerMask2 = 1 << 9;
		if (Physics.Raycast (transform.position, Vector3.down, collider.bounds.extents.y, layerMask) || Physics.Raycast (transform.position, Vector3.down, collider.bounds.extents.y, layerMask2)) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Pulls the follow camera in when a layer 8 collider lies within 15 units behind the player.
	/// distance becomes the hit distance, and height climbs from 1 to 2 as the hit nears, for
	/// example 16 - 14.5 = 1.5 at 14.5 units, then stays at 2 closer in. With no hit the camera
	/// sits 15 back and 1 up.
	/// </summary>
	void IsC () {
		RaycastHit hit;
		int layerMask = 1 << 8;
		if (Physics.Raycast (transform.position, -transform.forward, out hit, 15.0f, layerMask)) {
			smoothFollow.distance = hit.distance;
			if (hit.distance > 14.0f && hit.distance < 15.0f) {
				smoothFollow.height = 16.0f - hit.distance;
			} else if (hit.distance <= 14.0f) {
				smoothFollow.height = 2.0f;
			}
		} else {
			smoothFollow.distance = 15.0f;
			smoothFollow.height = 1.0f;
		}
	}
	
	/// <summary>
	/// Leaves the aiming view the same way MC does but without a toggle, then hides the on-screen
	/// buttons, rmd included, for the clear screen.
	/// </summary>
	void Cle (){
		if (isZoomed) {
			isZoomed = false;
			mainCamera.SetActive (true);
			camera.SetActive (false);
			head.SetActive (true);
			wingLeft.SetActive (true);
			wingRight.SetActive (true);
			gun.SetActive (true);
			bs.SetActive (false);
			sc.SetActive (false);
		}
		br.SetActive (false);
		bl.SetActive (false);
		bj.SetActive (false);
		bsc.SetActive (false);
		rmd.SetActive (false);
	}
	
	/// <summary>
	/// Drains 0.1 energy per physics step while the player touches a TG target other than 13, 14 or
	/// 15, unless tar, death or the pause is on.
	/// </summary>
	void OnCollisionStay (Collision coll){
		if (coll.transform.tag.Substring (0, 2) == "TG" && !tar && !isDead && !isWate) {
			if (coll.transform.tag.Substring (2, 2) == "13" || coll.transform.tag.Substring (2, 2) == "14" || coll.transform.tag.Substring (2, 2) == "15") {
				return;
			}
			
			energy -= 0.1f;
		}
	}
	
	/// <summary>
	/// Impacts faster than 10 units a second cost their full speed, so a hit at 12 removes 12
	/// energy; COCONUT is exempt here, and a fast BUL hit pays both costs.
	/// </summary>
	void OnCollisionEnter (Collision coll) {
		if (coll.transform.tag != "COCONUT") {
			if (coll.relativeVelocity.magnitude > 10.0f) {
				energy -= coll.relativeVelocity.magnitude;
			}
		}
		
		if (coll.transform.tag == "BUL") {
			energy -= 5;
			Destroy (coll.gameObject);
		}
	}
	
	/// <summary>
	/// Each pickup is sent Destroy. BULLET also runs the BL(1) countdown, so firing pauses briefly
	/// after the pickup.
	/// </summary>
	void OnTriggerEnter (Collider coll) {
		if (coll.transform.tag == "HEAL") {
			coll.SendMessage ("Destroy", SendMessageOptions.DontRequireReceiver);
			energy += pH;
			if (energy > 100) {
				energy = 100;
			}
		} else if (coll.transform.tag == "BULLET") {
			coll.SendMessage ("Destroy", SendMessageOptions.DontRequireReceiver);
			bulletNumber += pB;
			if (bulletNumber > 99) {
				bulletNumber = 99;
			}
			StartCoroutine ("BL", 1);
		} else if (coll.transform.tag == "SPACE") {
			coll.SendMessage ("Destroy", SendMessageOptions.DontRequireReceiver);
			rm.SendMessage ("St", SendMessageOptions.DontRequireReceiver);
			space.SetActive (true);
			fiS = true;
		} else if (coll.transform.tag == "COIN") {
			coll.SendMessage ("Destroy", SendMessageOptions.DontRequireReceiver);
			rm.SendMessage ("Co", SendMessageOptions.DontRequireReceiver);
			coin.SetActive (true);
			fiC = true;
		}
		
		// Destroy only takes effect at the end of the frame, so the message sent next still
		// reaches the coconut.
		if (coll.transform.tag == "COCONUT") {
			energy -= 5;
			Destroy (coll.gameObject);
			coll.SendMessage ("Sd", SendMessageOptions.DontRequireReceiver);
		}
		
		// Reaching CLEAR freezes play through cle and resets the view for the clear screen.
		if (coll.transform.tag == "CLEAR") {
			cle = true;
			Destroy (coll.gameObject);
			rm.SendMessage ("Cl", SendMessageOptions.DontRequireReceiver);
			Cle ();
		}
		
		// TG13 is handled per map: on map 4 it is reported to rm and removed, and on map 5 it is
		// sent Fir.
		if (lmn == 4 && coll.transform.tag == "TG13"){
			rm.SendMessage ("TG", 13, SendMessageOptions.DontRequireReceiver);
			Destroy (coll.gameObject);
		} else if (lmn == 5 && coll.transform.tag == "TG13"){
			coll.SendMessage ("Fir", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// 0.1 energy per physics step inside FIRE; with a 0.02 s step that is 5 energy a second.
	/// </summary>
	void OnTriggerStay (Collider coll) {
		if (coll.transform.tag == "FIRE") {
			energy -= 0.1f;
		}
	}
}
