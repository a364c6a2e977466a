/*
 * After its first Destroy(dist) call it waits dist/800 seconds (400 gives 0.5), then sinks 2 units
 * per second and is removed once below y -0.5.
 */
using UnityEngine;
public class TG13 : MonoBehaviour
{
	private bool canDead;
	private float lifeTime;
	void Start () 
	{
	}
	void Update()
	{
		if(canDead)
		{
			lifeTime -= Time.deltaTime;
			if(lifeTime <= 0)
			{
				transform.Translate(Vector3.up * -2 * Time.smoothDeltaTime);
			}
			if(transform.position.y < -0.5f)
			{
				Destroy(gameObject);
			}
		}
	}
	void Destroy(float dist)
	{
		if(canDead)return;
		lifeTime = dist/800;
		canDead = true;
		transform.tag = "Finish";
	}
}
