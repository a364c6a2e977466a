/*
 * Spinning pickup: it spawns its particle 0.6 above itself and turns 10 degrees per second about Y
 * unless Player.isWate. A Destroy message removes it, releases the particle after 5f and notifies
 * SpH1.
 */
using UnityEngine;
public class PlusHeal : MonoBehaviour
{
	public Transform particle;
	private Transform obj;
	private GameObject sp;
	private Vector3 angle = new Vector3(0,10,0);
	void Start () 
	{
		Vector3 pos = transform.position;
		pos.y += 0.6f;
		obj = Instantiate(particle,pos,transform.rotation)as Transform;
		sp = GameObject.Find("SpH1");
	}
	void Update()
	{
		if(Player.isWate){return;}
		transform.Rotate(angle * Time.deltaTime);
	}
	void Destroy()
	{
		obj.SendMessage("Destroy",5f,SendMessageOptions.DontRequireReceiver);
		sp.SendMessage("Destroy",SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
}
