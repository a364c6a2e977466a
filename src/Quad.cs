/*
 * While Fire1.auto holds, it moves 3 units per second along local negative x, then along local
 * negative y, and is destroyed once world x passes 58.
 */
using UnityEngine;
public class Quad : MonoBehaviour
{
	private int speed = 3;
	private int num = 1;
	void Start () 
	{
	}
	void Update()
	{
		if(!Fire1.auto){return;}
		float spe = speed * Time.smoothDeltaTime;
		if(num == 1)
		{
			transform.Translate (Vector3.right * -spe);
		}
		else
		{
			transform.Translate (Vector3.up * -spe);
		}
		// Crossing z -72.5 clamps z there and switches to the second direction for good.
		if(transform.position.z < -72.5f)
		{
			Vector3 pos = transform.position;
			pos.z = -72.5f;
			transform.position = pos;
			num = 2;
		}
		if(transform.position.x > 58)
		{
			Destroy(gameObject);
		}
	}
}
