/*
 * Spins 10 degrees per second about Y, even while paused, with a particle spawned 0.1 above it. NP
 * releases the particle after 0.5f, so a later Destroy skips the 5f release.
 */
using UnityEngine;
public class Star1 : MonoBehaviour
{
	public Transform particle;
	private Transform obj;
	private Vector3 angle = new Vector3(0,10,0);
	private bool par = true;
	void Start () 
	{
		Vector3 pos = transform.position;
		pos.y += 0.1f;
		obj = Instantiate(particle,pos,transform.rotation)as Transform;
	}
	void Update()
	{
		transform.Rotate(angle * Time.deltaTime);
	}
	void Destroy()
	{
		if(par)
		{
			obj.SendMessage("Destroy",5f,SendMessageOptions.DontRequireReceiver);
		}
		Destroy(gameObject);
	}
	void NP()
	{
		par = false;
		obj.SendMessage("Destroy",0.5f,SendMessageOptions.DontRequireReceiver);
	}
}
