/*
 * Splash screen: sets landscape, keeps the screen awake, and loads the Main scene after one
 * second.
 */
using UnityEngine;

public class Op : MonoBehaviour {

	float openTime = 1;
	
	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Screen.sleepTimeout = -1;
	}
	
	void Update () {
		if (openTime > 0) {
			openTime -= Time.deltaTime;
		} else if (openTime <= 0) {
			Application.LoadLevel ("Main");
		}
	}
}
