/*
 * Spins a pickup about its Y axis at 10 degrees a second unless the game is paused, with a
 * particle effect spawned just above it. Its Destroy message removes the effect, the SpB1 object
 * and itself.
 */
using UnityEngine;

public class PlusBullet : MonoBehaviour {
	public Transform particle; 
	private Transform obj;
	private GameObject sp;
	private Vector3 angle = new Vector3(0, 10.0f, 0);

	void Start () {
		Vector3 pos = transform.position;
		pos.y += 0.1f;
		obj = Instantiate (particle, pos, transform.rotation) as Transform;
		sp = GameObject.Find ("SpB1");
	}

	void Update (){
		if (Player.isWate) {
			return;
		}

		transform.Rotate (angle * Time.deltaTime);
	}

	void Destroy (){
		obj.SendMessage ("Destroy", 5.0f, SendMessageOptions.DontRequireReceiver);
		sp.SendMessage ("Destroy", SendMessageOptions.DontRequireReceiver);
		Destroy (gameObject);
	}
}
