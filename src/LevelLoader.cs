/*
 * Loads the scene named Map plus the LMN preference asynchronously, with the coroutine yielding
 * each frame until loading finishes.
 */
using UnityEngine;
using System.Collections;

public class LevelLoader : MonoBehaviour {

	AsyncOperation async;

	int lmn;
	
	void Start () {
		lmn = PlayerPrefs.GetInt("LMN");
		StartCoroutine("Load", lmn);
		
	}
	
	void Update () {
		
	}

	public IEnumerator Load(int num) {
		AsyncOperation async = Application.LoadLevelAsync("Map" + num);
		while(!async.isDone) {
			yield return true;
		}
	}
}
