/*
 * Stays still until Destroy(float) arms it, then rises about one world unit per second and is
 * destroyed after that many seconds.
 */
using UnityEngine;

public class Particle : MonoBehaviour {

	float lifeTime;

	bool destroy;
	
	void Update () {
		if (!destroy)
			return;
		
		lifeTime -= Time.deltaTime;
		transform.Translate(Vector3.up * Time.smoothDeltaTime, Space.World);

		if (lifeTime <= 0)
			Destroy(gameObject);
	}

	void Destroy(float num) {
		lifeTime = num;
		destroy = true;
	}
}
