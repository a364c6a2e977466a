/*
 * Main menu controller: Escape toggles between the BM and BQ panels, and a Fire1 click raycasts
 * from the pointer and acts on the hit object's tag, loading a scene or quitting.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {

	GameObject ma; //메인화면
	GameObject qu;
	GameObject loa; //로딩화면

	bool esc = false;
	bool isL; //로딩 한번만 체크

	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// -1 is SleepTimeout.NeverSleep, keeping the screen on.
		Screen.sleepTimeout = -1;
		
		ma = GameObject.Find ("BM");
		qu = GameObject.Find ("BQ");
		qu.SetActive (false);
		loa = GameObject.Find ("Loading");
		loa.SetActive (false);
		esc = false;
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(!esc) {
				ma.SetActive (false);
				qu.SetActive (true);
				esc = true;
			}
			else {
				ma.SetActive (true);
				qu.SetActive (false);
				esc = false;
			}
		}
		
		// isL is set once a scene load starts, so further clicks are ignored while the loading
		// panel shows.
		if (!isL)
			if (Input.GetButtonDown ("Fire1"))
				Cm ();
	}
	
	void Cm() {
		RaycastHit hit;
		Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(r, out hit, Mathf.Infinity)) {
			string h = hit.transform.tag;
			if(h == "LEF") {
				loa.SetActive(true);
				isL = true;
				Application.LoadLevel("ChM");
			} else if(h == "RIG") {
				PlayerPrefs.SetInt("LMN", 0);
				loa.SetActive(true);
				isL = true;
				Application.LoadLevel("Ho");
			} else if(h == "FIRE") {
				Application.Quit();
			}
		}

	}
	
}
