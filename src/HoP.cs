/*
 * Drives a player object that moves, switches to a zoom scope, fires at tagged targets and lowers
 * or raises the object found as "Rotary". Start caches scene objects, which must still be active
 * at that point, and resets the static flags. Each Update runs M first: Ch reads touch or keyboard
 * and mouse input into horizontal, vertical, zoom and the button flags, and M then moves the body.
 * After that, Z eases the field of view, IsC shortens the follow-camera distance, and the shot
 * marker, quit dialog, rotary motion and clear animation are updated. MC and Cle switch between
 * the normal and scope views, FG fires and reports hits to the rotary object, and BL refills or
 * reloads after a delay.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class HoP : MonoBehaviour {
	/// <summary>
	/// Object found as "Rotary": RMD and RMU move it along its local forward axis, and it receives
	/// the TG message from FG and the Cl message from OnTriggerEnter.
	/// </summary>
	private GameObject rm;
	/// <summary>
	/// Button that lowers the rotary object. It is hidden while that object moves or while the
	/// scope view is on, and RMU shows it again when it finishes.
	/// </summary>
	private GameObject rmd;
	private GameObject mainCamera;
	/// <summary>
	/// Scope camera object tagged "Camera". It also carries SmoothFollow, it is the camera pitched
	/// while zoomed, and bullets spawn from its pose.
	/// </summary>
	private GameObject camera;
	/// <summary>
	/// Camera.main, used for the button and menu raycasts from touch or mouse positions.
	/// </summary>
	private Camera cam;
	private GameObject cli;
	/// <summary>
	/// Camera component of the MainCamera-tagged object. Z lerps its field of view, and FG casts
	/// the aiming ray through its screen center.
	/// </summary>
	private Camera fieldofView;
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
	private GameObject pla;
	private GameObject nex;
	private GameObject loa;
	private GameObject cle1;
	private GameObject cle2;
	private GameObject cle3;
	private GameObject cli1;
	private GameObject cli2;
	private GameObject cli3;
	private GameObject cli4;
	private GameObject cli5;
	private GameObject mcro;
	private GameObject mhor;
	private GameObject mver;
	private GameObject mzoo;
	private GameObject li1;
	private GameObject li2;
	private GameObject chick;
	private Vector3 pos;

	public GUISkin skin;
	public AudioClip chR;
	public AudioClip sh;
	public AudioClip cs;
	private int width;

	public Transform bullet;

	public float forwardSpeed = 4.0f;
	public float backwardSpeed = 2.0f;
	public float rotateSpeed = 2.0f;
	public float jumpSpeed = 250.0f;
	private bool isJump;
	private bool isDead;
	/// <summary>
	/// True while the quit dialog is open: M does nothing and Fire1 clicks go to Cm instead.
	/// </summary>
	public static bool isWate;
	private float energy = 100.0f;
	private float pH = 20.0f;
	private int pB = 20;
	private bool screenMove;

	/// <summary>
	/// Rounds in the magazine, 0 to 5. FG spends one and BL sets it back to 5.
	/// </summary>
	public int bulletNum = 5;
	/// <summary>
	/// Reserve count, lowered by BL(2) by the rounds spent since the magazine was last full.
	/// </summary>
	public int bulletNumber = 30;
	private float shotTime;
	private bool canShot = true;
	/// <summary>
	/// While true, the scope toggle works only when tc is 4 or 9, and MC keeps the shoot button
	/// hidden.
	/// </summary>
	public static bool ready = true;
	private float readyTime = 1.0f;
	private float readyLeft;
	private float deadTime = 1.0f;

	private float horizontal;
	private float vertical;
	/// <summary>
	/// Name of the shown child of the chick object, 1 to 9. It also gates the scope toggle while
	/// ready.
	/// </summary>
	private int tc = 1;

	/// <summary>
	/// True in any frame with at least one touch, so that Ch reads touches instead of keyboard and
	/// mouse.
	/// </summary>
	private bool mobile;
	/// <summary>
	/// Start points of the left-half (touchStart) and right-half (multyStart) virtual sticks. Drags
	/// are measured from these points.
	/// </summary>
	private Vector3 touchStart;
	private Vector3 multyStart;
	/// <summary>
	/// touch1 and mtouch1 mark finger 0 as the left or right stick, and touch2 and mtouch2 do the
	/// same for finger 1.
	/// </summary>
	private bool touch1;
	private bool touch2;
	private bool mtouch1;
	private bool mtouch2;

	/// <summary>
	/// tar blocks movement while the rotary object is in use. tard runs RMD and taru runs RMU each
	/// frame until they finish.
	/// </summary>
	public static bool tar;
	private bool tard;
	private bool taru;
	private bool taring;
	/// <summary>
	/// Set when the CLEAR trigger is entered. It freezes M and drives the clear-bar scaling in
	/// Update.
	/// </summary>
	public static bool cle;
	private float zoomPlus = 0.1f;
	/// <summary>
	/// Scope field-of-view target. The zoom inputs clamp it to 1..10, and Z resets it to 10 when
	/// the scope is off.
	/// </summary>
	private float zoom = 10.0f;
	/// <summary>
	/// Running total of the camera pitch and yaw steps, checked against -50..50. Z sets it to 0 in
	/// every unzoomed frame.
	/// </summary>
	private float limit;
	private float normal = 60.0f;
	private float smooth = 5.0f;
	private bool isZoomed;
	/// <summary>
	/// Travel left for the rotary object: 1.7 at the raised end and 0 at the lowered end. It starts
	/// raised.
	/// </summary>
	private float limitr = 1.7f;

	public static bool sho;
	/// <summary>
	/// sht and shtT are decremented once per Update, so they count frames, not seconds.
	/// </summary>
	private float sht;
	private float shtT;
	private bool shou = true;

	/// <summary>
	/// Records of which controls have been used: 1 and 2 for the left then right stick unzoomed, 3
	/// jump, 4 scope toggle while ready, 5 and 6 for the sticks in scope view, 7 shot, 8 reload, 9
	/// scope toggle after a reload, 10 rotary down, 11 rotary up.
	/// </summary>
	private bool clic1;
	private bool clic2;
	private bool clic3;
	private bool clic4;
	private bool clic5;
	private bool clic6;
	private bool clic7;
	private bool clic8;
	private bool clic9;
	private bool clic10;
	private bool clic11;
	private bool kill;

	// Use this for initialization
	void Start() {
		// GameObject.Find and FindWithTag only see active objects, so every object is looked up
		// before any is hidden below. A missing tag leaves FindWithTag returning null, and the
		// .gameObject access then throws a NullReferenceException.
		mainCamera = GameObject.FindWithTag("MainCamera").gameObject;
		camera = GameObject.FindWithTag("Camera").gameObject;
		cam = Camera.main;
		cli = GameObject.Find("CLEAR");
		rm = GameObject.Find("Rotary");
		rmd = GameObject.Find("RotaryDown");
		shot = GameObject.Find("Shot");
		qm = GameObject.Find("QuitDialog");
		pla = GameObject.Find("Play");
		loa = GameObject.Find("LOAD");
		nex = GameObject.Find("NEXT");
		ra = GameObject.Find("RELOAD");
		cle1 = GameObject.Find("Clear1");
		cle2 = GameObject.Find("Clear2");
		cle3 = GameObject.Find("Clear3");
		cli1 = GameObject.Find("Link1");
		cli2 = GameObject.Find("Link2");
		cli3 = GameObject.Find("Link3");
		cli4 = GameObject.Find("Link4");
		cli5 = GameObject.Find("Link5");
		fieldofView = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
		head = GameObject.FindWithTag("Head").gameObject;
		wingLeft = GameObject.FindWithTag("WingL").gameObject;
		wingRight = GameObject.FindWithTag("WingR").gameObject;
		gun = GameObject.FindWithTag("Gun").gameObject;
		smoothFollow = GameObject.FindWithTag("Camera").GetComponent<SmoothFollow>();
		bs = GameObject.FindWithTag("BS").gameObject;
		br = GameObject.FindWithTag("BR").gameObject;
		bl = GameObject.FindWithTag("BL").gameObject;
		bj = GameObject.FindWithTag("BJ").gameObject;
		bsc = GameObject.FindWithTag("BSC").gameObject;
		sc = GameObject.FindWithTag("SC").gameObject;
		mcro = GameObject.FindWithTag("MCRO").gameObject;
		mhor = GameObject.FindWithTag("MHOR").gameObject;
		mver = GameObject.FindWithTag("MVER").gameObject;
		mzoo = GameObject.FindWithTag("MZOO").gameObject;
		li1 = GameObject.FindWithTag("LI1").gameObject;
		li2 = GameObject.FindWithTag("LI2").gameObject;
		chick = GameObject.FindWithTag("Chick").gameObject;
		// The flags are static and outlive a scene load, so each tutorial starts them anew.
		ready = true;
		isWate = false;
		tar = false;
		cle = false;
		sho = false;
		// With isZoomed still false, MC sets up the normal view. It also shows rmd, which the last
		// line of Start hides again.
		MC();
		qm.SetActive(false);
		cli1.SetActive(false);
		cli2.SetActive(false);
		cli3.SetActive(false);
		cli4.SetActive(false);
		cli5.SetActive(false);

		// The first ready tick in Update decides whether this button appears.
		rmd.SetActive(false);
	}

	// Update is called once per frame
	void Update() {
		if (Input.touchCount == 0) {
			mobile = false;
		} else {
			mobile = true;
		}
		// Order matters: M, through Ch, reads input and may fire via FG before Z, IsC and the
		// timers below act on this frame's state.
		M();
		Z();
		IsC();
		if (sho) {
			sht--;
			shot.transform.position = new Vector3(Input.mousePosition.x + 10, Input.mousePosition.y, 0);
			if (sht <= 0) {
				sho = false;
				shot.SetActive(false);
			}
		}
		// While any clear bar is wider than 1, all three shrink by 1 in x and get y and z reset to
		// 1. During a clear the growth step below runs in the same frame, so once the bars are
		// growing the net change per frame is +2, +4 and +6 in x, and y and z end each frame at
		// 0.1.
		if (1 < cle1.transform.localScale.x || 1 < cle2.transform.localScale.x || 1 < cle3.transform.localScale.x) {
			cle1.transform.localScale = new Vector3(cle1.transform.localScale.x - 1, 1, 1);
			cle2.transform.localScale = new Vector3(cle2.transform.localScale.x - 1, 1, 1);
			cle3.transform.localScale = new Vector3(cle3.transform.localScale.x - 1, 1, 1);
		}
		// Escape opens the quit dialog. From the next frame on, each click reads the mouse ray
		// in Cm until a choice is made.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			qm.SetActive(true);
			isWate = true;
		} else if (isWate && Input.GetButtonDown("Fire1")) {
			Cm();
		}
		if (shot.activeSelf) {
			shot.transform.Rotate(Vector3.right * 10.0f * Time.deltaTime);
			shtT--;
			if (shtT <= 0) {
				shot.SetActive(false);
			}
		}
		if (taring)
			L();
		// Runs RMU each frame while taru is set, keeping rmd hidden until RMU's final step shows
		// it again and clears taru.
		if (taru && shou) {
			RMU();
			rmd.SetActive(false);
			kill = true;
		}
		if (tard) {
			RMD();
		}
		if (ready == true) {
			// readyTime starts at 1, so the first Update that sees ready does the pick. readyTime
			// is not reset, so if ready is set true again, the next Update picks again at once.
			readyTime--;
			if (readyTime <= 0) {
				ready = false;
				// Loops until the "chick" child named tc shows. If Range(1, 10) picks a
				// name with no matching child, FindChild returns null and the SetActive call
				// throws. The int overload excludes its upper bound, so tc is 1 to 9.
				while (!chick.transform.FindChild("" + tc).gameObject.activeSelf) {
					tc = UnityEngine.Random.Range(1, 10);
					chick.transform.FindChild("" + tc).gameObject.SetActive(true);
				}
				// For tc 4 and 9 the rotary button stays hidden. These are also the only values
				// that allow the scope toggle while ready.
				if (tc != 4 && tc != 9) {
					rmd.SetActive(true);
				} else {
					rmd.SetActive(false);
				}
				// Shows one link by range, for example tc 5 shows Link2.
				if (tc >= 1 && tc <= 3) {
					cli1.SetActive(true);
				} else if (tc >= 4 && tc <= 6) {
					cli2.SetActive(true);
				} else if (tc >= 7 && tc <= 9) {
					cli3.SetActive(true);
				} else if (tc == 10) {
					cli4.SetActive(true);
				} else if (tc == 11) {
					cli5.SetActive(true);
				}
			}
		}
		if (cle) {
			cle1.transform.localScale = new Vector3(cle1.transform.localScale.x + 3, cle1.transform.localScale.y * 0.1f,
				cle1.transform.localScale.z * 0.1f);
			cle2.transform.localScale = new Vector3(cle2.transform.localScale.x + 5, cle2.transform.localScale.y * 0.1f,
				cle2.transform.localScale.z * 0.1f);
			cle3.transform.localScale = new Vector3(cle3.transform.localScale.x + 7, cle3.transform.localScale.y * 0.1f,
				cle3.transform.localScale.z * 0.1f);
			// Once the first bar reaches width 3, NEXT and RELOAD are placed right and left of
			// center in screen pixels. Screen.width / 3 is integer division: a width of 1280 gives
			// 426, so NEXT goes to x 882 and RELOAD to 396.
			if (3 <= cle1.transform.localScale.x) {
				nex.transform.position = new Vector3(Screen.width / 3 * 2 + 30, Screen.height / 2, 0);
				ra.transform.position = new Vector3(Screen.width / 3 - 30, Screen.height / 2, 0);
			}
		}
	}

	void M() {
		// Movement and input are frozen while the quit dialog is open or the level is cleared.
		if (isWate || cle) {
			return;
		}
		// Ch still runs while tar is set, so rotary buttons and drags are read; only movement is
		// skipped.
		Ch();
		if (tar) {
			return;
		}

		// Jump
		if (IsG() && isJump) {
			// On the keyboard path isJump follows Space being held, so force is added in every
			// grounded frame while it is held, not once.
			transform.rigidbody.AddForce(Vector3.up * jumpSpeed);
		}

		// Translation is scaled by smoothDeltaTime, but rotation is applied per frame. With
		// horizontal 1 and rotateSpeed 2 the body turns 2 degrees a frame, or 0.2 in the scope.
		// Vertical -1 moves it back at 2 units per second. Backing up unzoomed inverts the turn
		// direction; zoomed it does not.
		if (0 <= vertical) {
			transform.Translate(0, 0, vertical * forwardSpeed * Time.smoothDeltaTime);
			if (!isZoomed) {
				transform.Rotate(0, horizontal * rotateSpeed, 0);
			}
			else {
				transform.Rotate(0, horizontal * rotateSpeed / 10, 0);
			}
		} else {
			transform.Translate(0, 0, vertical * backwardSpeed * Time.smoothDeltaTime);
			if (!isZoomed) {
				transform.Rotate(0, -horizontal * rotateSpeed, 0);
			}
			else {
				transform.Rotate(0, horizontal * rotateSpeed / 10, 0);
			}
		}
	}

	/// <summary>
	/// Callers flip isZoomed and then call this to apply the view. The shoot button bs only appears
	/// in the scope view once ready is false.
	/// </summary>
	void MC() {
		if ( isZoomed) {
			mainCamera.SetActive(false);
			camera.SetActive(true);
			head.SetActive(false);
			wingLeft.SetActive(false);
			wingRight.SetActive(false);
			gun.SetActive(false);
			if (!ready) {
				bs.SetActive(true);
			}
			sc.SetActive(true);
			rmd.SetActive(false);
		} else if (!isZoomed) {
			mainCamera.SetActive(true);
			camera.SetActive(false);
			head.SetActive(true);
			wingLeft.SetActive(true);
			wingRight.SetActive(true);
			gun.SetActive(true);
			bs.SetActive(false);
			sc.SetActive(false);
			rmd.SetActive(true);
		}
	}
	/// <summary>
	/// A Lerp with t = deltaTime * 5 closes a fixed share of the remaining gap each frame, about 8%
	/// at 60 fps. Unzoomed, it also resets zoom to its widest value, levels the scope camera's
	/// pitch and zeroes limit, so the next scope entry starts level.
	/// </summary>
	void Z() {
		if (isZoomed) {
			fieldofView.fieldOfView = Mathf.Lerp(fieldofView.fieldOfView, zoom, Time.deltaTime * smooth);
		} else {
			zoom = 10;
			fieldofView.fieldOfView = Mathf.Lerp(fieldofView.fieldOfView, normal, Time.deltaTime * smooth);
			Vector3 temp = camera.transform.eulerAngles;
			temp.x = 0;
			camera.transform.eulerAngles = temp;
			limit = 0;
		}
	}

	/// <summary>
	/// Fires only with a round loaded and no reload running. The bullet spawns at the scope
	/// camera's pose, but hits are decided by a separate ray through the center of fieldofView.
	/// </summary>
	void FG() {
		if (0 < bulletNum && canShot) {
			Instantiate(bullet, camera.transform.position, camera.transform.rotation);
			AudioSource.PlayClipAtPoint(sh, transform.position);
			bulletNum--;
			// BL(1) resets the magazine to 5 half a second later, so at most five shots fit before
			// the first refill lands.
			StartCoroutine("BL", 1);

			RaycastHit hit;
			Ray ray = fieldofView.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
			Debug.Log("Ready");
			if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
				Debug.Log("Raycast");
				// Hit objects need tags of at least two characters. TG tags need two digits after
				// "TG", so "TG07" parses to 7. Shorter tags make Substring throw, and non-digits
				// make Int32.Parse throw.
				if(hit.transform.tag.Substring(0,2) == "TG")
				{
					float d = Vector3.Distance(transform.position, hit.transform.position);
					// Hits farther than 2000 units are ignored entirely: no message is sent and no
					// marker is shown.
					if (d <= 2000)
					{
						int num = Int32.Parse(hit.transform.tag.Substring(2, 2));
						// The target receives its distance and the rotary object receives the
						// target number. DontRequireReceiver means a missing handler is not an
						// error.
						hit.transform.SendMessage("Destroy", d,SendMessageOptions.DontRequireReceiver);
						UnityEngine.Debug.Log("shot");
						
						rm.SendMessage("TG", num, SendMessageOptions.DontRequireReceiver);
						ra.SetActive(false);
						sho = true;
						sht = 5.0f;
		                shot.SetActive(true);
						shtT = 1.0f;
					}
				}
			}
		}
		// Counts every call, whether or not a round was fired.
		shotTime++;
	}
	/// <summary>
	/// Started by the name "BL", so renaming this method means updating those strings. Mode 1
	/// refills after 0.5 s. Mode 2 is the reload: canShot stays false for 1 s, then the reserve
	/// loses the rounds spent, so bulletNum 2 gives 30 - 3 = 27. bulletNum is read after the wait,
	/// so if a BL(1) refill lands first, the reserve loses nothing.
	/// </summary>
	IEnumerator BL(int auto) {
		if (auto == 1) {
			yield return new WaitForSeconds(0.5f);
			bulletNum = 5;
			if (bulletNum <= 0) {
				bulletNum = 5;
			}
		} else if (auto == 2) {
			canShot = false;
			yield return new WaitForSeconds(1f);
			bulletNumber -= 5 - bulletNum;
			bulletNum = 5;
			canShot = true;
			if (bulletNum <= 0) {
				bulletNum = 5;
			}
		}
	}

	/// <summary>
	/// Moves the rotary object 1.7 units along its local forward axis over about one second. Each
	/// frame spends 1.7 * smoothDeltaTime of limitr, about 0.028 at 60 fps. The step that takes
	/// limitr below 0 still moves; the next call snaps the object to its end point and clears tard.
	/// </summary>
	void RMD() {
		if (limitr >= 0.0f && limitr <= 1.7f) {
			limitr -= 1.7f * Time.smoothDeltaTime;
			rm.transform.Translate(Vector3.forward * 1.7f * Time.smoothDeltaTime);
		} else if (limitr < 0.0f) {
			tard = false;
			limitr = 0.0f;
			rm.transform.position = new Vector3(0.0f, -1000f, 4.5f);
		}
	}
	/// <summary>
	/// Reverse of RMD. When limitr passes 1.7, it clears tar and taru so movement resumes. It then
	/// snaps the object to a point 1.7 higher in y than RMD's end and shows the lower button again.
	/// </summary>
	void RMU() {
		if (limitr >= 0.0f && limitr <= 1.7f) {
			limitr += 1.7f * Time.smoothDeltaTime;
			rm.transform.Translate(Vector3.back * 1.7f * Time.smoothDeltaTime);
		} else if (limitr > 1.7) {
			tar = false;
			taru = false;
			limitr = 1.7f;
			rm.transform.position = new Vector3(0.0f, -998.3f, 4.5f);
			rmd.SetActive(true);
			clic11 = true;
			if (taring) {
				taring = false;
			}
		}
	}

	/// <summary>
	/// Touch input handles fingers 0 and 1 in near-identical blocks. A touch that begins on a
	/// button collider triggers that button, and a touch on the left or right half of the screen
	/// becomes a virtual stick. Without touches, keys and the mouse set the same fields.
	/// </summary>
	void Ch() {
		if (mobile) {
			if (0 < Input.touchCount) {       // 지금 터치가 몇개인가? 이게 필요합니다.
				for (int i = 0; i < Input.touchCount; i++) {    // 한번에 두 손가락을 사용하는걸 체크
					Touch touchInfo = Input.GetTouch(i);    //Touch라고 선언을 하고  Input.GetTouch 함수를 이용하여 구체적인 터치 정보를 받아온다.
					if (i == 0) {
						RaycastHit hit;
						Ray ray = cam.ScreenPointToRay(touchInfo.position);
						// Buttons are hit-tested only when a touch begins, so dragging onto a
						// button does nothing. Finger 0 shoots only in the scope view with canShot
						// set, and reloads only with canShot set and a partly empty magazine.
						if (touchInfo.phase.Equals(TouchPhase.Began) && Physics.Raycast(ray, out hit, Mathf.Infinity)) {
							if (hit.transform.tag == "BJ") {
								isJump = true;
								clic3 = true;
							} else if (hit.transform.tag == "BS" && isZoomed && canShot) {
								clic7 = true;
								FG();
							} else if (hit.transform.tag == "BR" && canShot && bulletNum < 5) {
								clic8 = true;
								StartCoroutine("BL", 2);
							} else if (hit.transform.tag == "BSC") {
								// While ready, the scope toggles only for tc 4 or 9. The toggle
								// first drops both stick claims so no drag carries over into the
								// new view.
								if (ready) {
									if (tc == 4 || tc == 9) {
										if (touch1) {
											touch1 = false;
										}
										if (mtouch1) {
											mtouch1 = false;
										}
										isZoomed = !isZoomed;
										MC();
										clic4 = true;
										if (clic8) {
											clic9 = true;
										}
									}
								} else if (!ready) {
									isZoomed = !isZoomed;
									MC();
								}
							} else if (hit.transform.tag == "RMD") {
								tar = true;
								tard = true;
								rmd.SetActive(false);
								clic10 = true;
							} else if (hit.transform.tag == "RM") {
								taru = true;
							}
						}
						if (isZoomed && !tar) {
							if (touchInfo.phase.Equals(TouchPhase.Began)) {
								if (!mtouch1) {
									// The left-half test runs first, and the right-half test is
									// skipped once touch1 is set, so one finger claims only one
									// side. A touch exactly on the integer center line claims
									// neither side.
									if (touchInfo.position.x < Screen.width / 2) {
										touchStart = touchInfo.position;
										touch1 = true;
										clic5 = true;
									}
								}
								if (!touch1) {
									if (touchInfo.position.x > Screen.width / 2) {
										multyStart = touchInfo.position;
										mtouch1 = true;
										if (clic5) {
											clic6 = true;
										}
									}
								}
							} else if (touch1 && touchInfo.phase.Equals(TouchPhase.Moved)) {
								Vector3 touchPos = touchInfo.position;
								if (limit <= 50 && limit >= -50) {
									// Each Moved event adds the full offset from the start point
									// again, so a held drag keeps accumulating. A finger held 100
									// px above its start pitches the scope camera by 0.05 degree
									// and lowers limit by 0.05 per event.
									limit -= (touchPos.y - touchStart.y) / 2000;
									camera.transform.Rotate(Vector3.right * -(touchPos.y - touchStart.y) / 2000);
								}
								// horizontal can pass ±1 by one step; the next Moved event clamps
								// it back.
								if (horizontal <= 1 && horizontal >= -1) {
									horizontal += (touchPos.x - touchStart.x) / 2000;
								} else if (horizontal > 1) {
									horizontal = 1;
								} else if (horizontal < -1) {
									horizontal = -1;
								}
							} else if (mtouch1 && touchInfo.phase.Equals(TouchPhase.Moved)) {
								Vector3 touchPos = touchInfo.position;
								// Dragging up lowers zoom and narrows the FOV target. A finger 200
								// px up subtracts 0.1 per event, kept within 1..10.
								if (zoom >= 1 && zoom <= 10) {
									zoom -= (touchPos.y - multyStart.y) / 2000;
								}
								if (zoom < 1) {
									zoom = 1;
								}
								if (zoom > 10) {
									zoom = 10;
								}
							} else if (touchInfo.phase == TouchPhase.Ended) {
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
							if (touchInfo.phase.Equals(TouchPhase.Began)) {
								if (!mtouch1) {
									if (touchInfo.position.x < Screen.width / 2) {
										touchStart = touchInfo.position;
										touch1 = true;
										clic1 = true;
									}
								}
								if (!touch1) {
									if (touchInfo.position.x > Screen.width / 2) {
										multyStart = touchInfo.position;
										mtouch1 = true;
										if (clic1) {
											clic2 = true;
										}
									}
								}
							} else if (touchInfo.phase.Equals(TouchPhase.Moved)) {
								Vector3 touchPos = touchInfo.position;
								// Unzoomed, the left stick drives vertical and the right stick
								// drives horizontal. Both values keep their last value when the
								// finger lifts, and M keeps using them.
								if (touch1 && vertical <= 1 && vertical >= -1) {
									vertical += (touchPos.y - touchStart.y) / 2000;
								} else if (vertical > 1) {
									vertical = 1;
								} else if (vertical < -1) {
									vertical = -1;
								}
								if (mtouch1 && horizontal <= 1 && horizontal >= -1) {
									horizontal += (touchPos.x - multyStart.x) / 2000;
								} else if (horizontal > 1) {
									horizontal = 1;
								} else if (horizontal < -1) {
									horizontal = -1;
								}
							} else if (touchInfo.phase == TouchPhase.Ended) {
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
						Ray ray = cam.ScreenPointToRay(touchInfo.position);
						if (touchInfo.phase.Equals(TouchPhase.Began) && Physics.Raycast(ray, out hit, Mathf.Infinity)) {
							if (hit.transform.tag == "BJ") {
								isJump = true;
								clic3 = true;
							} else if (hit.transform.tag == "BS") {
								clic7 = true;
								FG();
							} else if (hit.transform.tag == "BR") {
								clic8 = true;
								StartCoroutine("BL", 2);
							} else if (hit.transform.tag == "BSC") {
								if (ready) {
									if (tc == 4 || tc == 9) {
										if (touch1) {
											touch1 = false;
										}
										if (mtouch1) {
											mtouch1 = false;
										}
										isZoomed = !isZoomed;
										MC();
										clic4 = true;
										if (clic8) {
											clic9 = true;
										}
									}
								} else if (!ready) {
									isZoomed = !isZoomed;
									MC();
								}
							}
						}
						if (isZoomed && !tar) {
							if (touchInfo.phase.Equals(TouchPhase.Began)) {
								// Finger 1 takes the left side only if finger 0 does not hold it,
								// and the right side only if finger 0 does not hold mtouch1.
								if (!touch1) {
									if (touchInfo.position.x < Screen.width / 2) {
										touchStart = touchInfo.position;
										touch2 = true;
										clic5 = true;
									}
								}
								if (!mtouch1) {
									if (touchInfo.position.x > Screen.width / 2) {
										multyStart = touchInfo.position;
										mtouch2 = true;
										if (clic5) {
											clic6 = true;
										}
									}
								}
							} else if (touch2 && touchInfo.phase.Equals(TouchPhase.Moved)) {
								Vector3 touchPos = touchInfo.position;
								if (limit <= 50 && limit >= -50) {
									limit -= (touchPos.y - touchStart.y) / 2000;
									camera.transform.Rotate(Vector3.right * -(touchPos.y - touchStart.y) / 2000);
								}
								if (horizontal <= 1 && horizontal >= -1) {
									horizontal += (touchPos.x - touchStart.x) / 2000;
								} else if (horizontal > 1) {
									horizontal = 1;
								} else if (horizontal < -1) {
									horizontal = -1;
								}
							} else if (mtouch2 && touchInfo.phase.Equals(TouchPhase.Moved)) {
								Vector3 touchPos = touchInfo.position;
								if (zoom >= 1 && zoom <= 10) {
									zoom -= (touchPos.y - multyStart.y) / 2000;
								}
								if (zoom < 1) {
									zoom = 1;
								}
								if (zoom > 10) {
									zoom = 10;
								}
							} else if (touchInfo.phase == TouchPhase.Ended) {
								if (touch2) {
									touch2 = false;
								}
								if (mtouch2) {
									mtouch2 = false;
								}
							}
						} else if (!isZoomed && !tar) {
							if (touchInfo.phase.Equals(TouchPhase.Began)) {
								if (!touch1) {
									if (touchInfo.position.x < Screen.width / 2) {
										touchStart = touchInfo.position;
										touch2 = true;
										clic1 = true;
									}
								}
								if (!mtouch1) {
									if (touchInfo.position.x > Screen.width / 2) {
										multyStart = touchInfo.position;
										mtouch2 = true;
										if (clic1) {
											clic2 = true;
										}
									}
								}
							} else if (touchInfo.phase.Equals(TouchPhase.Moved)) {
								Vector3 touchPos = touchInfo.position;
								if (touch2 && vertical <= 1 && vertical >= -1) {
									vertical += (touchPos.y - touchStart.y) / 2000;
								} else if (vertical > 1) {
									vertical = 1;
								} else if (vertical < -1) {
									vertical = -1;
								}
								if (mtouch2 && horizontal <= 1 && horizontal >= -1) {
									horizontal += (touchPos.x - multyStart.x) / 2000;
								} else if (horizontal > 1) {
									horizontal = 1;
								} else if (horizontal < -1) {
									horizontal = -1;
								}
							} else if (touchInfo.phase == TouchPhase.Ended) {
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
			// Unzoomed, holding T or G enters free look: screenMove zeroes movement and disables
			// SmoothFollow. T and G pitch the main camera in opposite directions, and A and D yaw
			// it, by 0.1 degree per frame. Z zeroes limit after Ch in every unzoomed frame, so
			// these bounds only see this frame's steps.
			if (!isZoomed) {
				if (Input.GetKeyDown(KeyCode.T) || Input.GetKeyDown(KeyCode.G)) {
					screenMove = true;
				} else if (Input.GetKeyUp(KeyCode.T) || Input.GetKeyUp(KeyCode.G)) {
					screenMove = false;
				}
			}
			if (!isZoomed && Input.GetKey(KeyCode.T)) {
				if (limit >= -50) {
					limit -= zoomPlus;
					mainCamera.transform.Rotate(Vector3.right * -zoomPlus);
				}
				if (Input.GetKey(KeyCode.A)) {
					if (limit >= -50) {
						limit -= zoomPlus;
						mainCamera.transform.Rotate(Vector3.up * -zoomPlus);
					}
				} else if (Input.GetKey(KeyCode.D)) {
					if (limit <= 50 && limit >= -50) {
						limit += zoomPlus;
						mainCamera.transform.Rotate(Vector3.up * zoomPlus);
					}
				}
			} else if (!isZoomed && Input.GetKey(KeyCode.G)) {
				if (limit <= 50 && limit >= -50) {
					limit += zoomPlus;
					mainCamera.transform.Rotate(Vector3.right * zoomPlus);
				}
				if (Input.GetKey(KeyCode.A)) {
					if (limit >= -50) {
						limit -= zoomPlus;
						mainCamera.transform.Rotate(Vector3.up * -zoomPlus);
					}
				} else if (Input.GetKey(KeyCode.D)) {
					if (limit <= 50 && limit >= -50) {
						limit += zoomPlus;
						mainCamera.transform.Rotate(Vector3.up * zoomPlus);
					}
				}
			}
			if (screenMove) {
				horizontal = 0;
				vertical = 0;
				isJump = false;
				smoothFollow.enabled = false;
			} else {
				smoothFollow.enabled = true;
				// Normal keyboard control: the axes feed M, holding Space jumps, E toggles the
				// scope and Q reloads a partly empty magazine.
				horizontal = Input.GetAxis("Horizontal");
				vertical = Input.GetAxis("Vertical");
				isJump = Input.GetKey(KeyCode.Space);
				if (isJump) {
					clic3 = true;
				}
				if (Input.GetKeyDown(KeyCode.E)) {
					if (ready) {
						if (tc == 4 || tc == 9) {
							isZoomed = !isZoomed;
							MC();
							clic4 = true;
							if (clic8) {
								clic9 = true;
							}
						}
					} else if (!ready) {
						isZoomed = !isZoomed;
						MC();
					}
				}
				if (canShot && Input.GetKeyDown(KeyCode.Q) && bulletNum < 5) {
					clic8 = true;
					StartCoroutine("BL", 2);
				}
				// R and F step zoom by 0.1 per frame, so going from 10 to 1 takes 90 frames. Each
				// key clamps only its own end of the range.
				if (isZoomed && Input.GetKey(KeyCode.R)) {
					if (zoom >= 1 && zoom <= 10) {
						zoom -= zoomPlus;
					}
					if (zoom < 1) {
						zoom = 1;
					}
				} else if (isZoomed && Input.GetKey(KeyCode.F)) {
					if (zoom >= 1 && zoom <= 10) {
						zoom += zoomPlus;
					}
					if (zoom > 10) {
						zoom = 10;
					}
				}
				// In the scope view, T and G pitch the scope camera instead of the main one.
				if (isZoomed && Input.GetKey(KeyCode.T)) {
					if (limit >= -50) {
						limit -= zoomPlus;
						camera.transform.Rotate(Vector3.right * -zoomPlus);
					}
				} else if (isZoomed && Input.GetKey(KeyCode.G)) {
					if (limit <= 50 && limit >= -50) {
						limit += zoomPlus;
						camera.transform.Rotate(Vector3.right * zoomPlus);
					}
				}
				if (isZoomed && Input.GetButtonDown("Fire1") && canShot) {
					clic7 = true;
					FG();
				}
				// Every Fire1 click, in the scope or not, also raycasts from the mouse for the
				// rotary buttons.
				if (Input.GetButtonDown("Fire1")) {
					RaycastHit hit;
					Ray ray = cam.ScreenPointToRay(Input.mousePosition);
					if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
						if(hit.transform.tag == "RMD")
						{
							tar = true;
							tard = true;
							rmd.SetActive(false);
							clic10 = true;
						}
						else if(hit.transform.tag == "RM")
						{
							taru = true;
							clic11 = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Moves limit back by one 0.1 step per call when it is outside ±50, turning the scope camera
	/// with it so the two stay matched.
	/// </summary>
	void L() {
		if (limit < -50) {
			limit += zoomPlus;
			camera.transform.Rotate(Vector3.right * zoomPlus);
		} else if (limit > 50) {
			limit -= zoomPlus;
			camera.transform.Rotate(Vector3.right * -zoomPlus);
		}
	}

	/// <summary>
	/// NO closes the dialog. YES, RES and MEN show the loading object and load the Main, Ho or ChM
	/// scene. cle is static, so it is cleared before the load.
	/// </summary>
	void Cm() {
		RaycastHit hit;
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
			if (hit.transform.tag == "NO") {
				isWate = false;
				qm.SetActive(false);
			} else if (hit.transform.tag == "YES") {
				loa.SetActive(true);
				Application.LoadLevel("Main");
			} else if (hit.transform.tag == "RES") {
				pla.SetActive(false);
				loa.SetActive(true);
				cle = false;
				Application.LoadLevel("Ho");
			} else if (hit.transform.tag == "MEN") {
				pla.SetActive(false);
				loa.SetActive(true);
				cle = false;
				Application.LoadLevel("ChM");
			}
		}
	}

	/// <summary>
	/// Casts down from the pivot for the collider's half-height, using the mask 256 | 512 = 768 for
	/// layers 8 and 9. True means ground lies within that distance.
	/// </summary>
	bool IsG() {
		int layerMask = 1 << 8;
		layerMask |= 1 << 9;
		if (Physics.Raycast(transform.position, Vector3.down, collider.bounds.extents.y, layerMask) ||
			Physics.Raycast(transform.position, Vector3.down, collider.bounds.extents.y, 1 << 9)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Casts backward up to 15 units against layer 8 and pulls the follow distance in to the hit.
	/// Height blends from 2 at 14 units to 1 at 15, so a hit at 14.5 gives 1.5. That meets the
	/// no-hit values of distance 15 and height 1 without a jump.
	/// </summary>
	void IsC() {
		RaycastHit lookHit;
		int layerMask = 1 << 8;
		if (Physics.Raycast(transform.position, -transform.forward, out lookHit, 15.0f, layerMask)) {
			smoothFollow.distance = lookHit.distance;
			if (lookHit.distance > 14.0f && lookHit.distance < 15.0f) {
				smoothFollow.height = 16 - lookHit.distance;
			} else if (lookHit.distance <= 14.0f) {
				smoothFollow.height = 2.0f;
			}
		} else {
			smoothFollow.distance = 15;
			smoothFollow.height = 1;
		}
	}

	/// <summary>
	/// Leaves the scope view without calling MC, so rmd is not shown again. It then hides the BR,
	/// BL, BJ and BSC buttons and rmd.
	/// </summary>
	void Cle() {
		if (isZoomed) {
			isZoomed = false;
			mainCamera.SetActive(true);
			camera.SetActive(false);
			head.SetActive(true);
			wingLeft.SetActive(true);
			wingRight.SetActive(true);
			gun.SetActive(true);
			bs.SetActive(false);
			sc.SetActive(false);
		}
		br.SetActive(false);
		bl.SetActive(false);
		bj.SetActive(false);
		bsc.SetActive(false);
		rmd.SetActive(false);
	}

	/// <summary>
	/// Destroying the trigger keeps the clear from firing twice. cle then freezes M and starts the
	/// bar animation in Update, and the rotary object is told with "Cl".
	/// </summary>
	void OnTriggerEnter(Collider coll) {
		if (coll.transform.tag == "CLEAR") {
			cle = true;
			Destroy(coll.gameObject);
			rm.SendMessage("Cl", SendMessageOptions.DontRequireReceiver);
			Cle();
		}
	}
}
