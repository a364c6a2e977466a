/*
 * Removes its own Animator once Fire1.auto turns false; MK spawns the quad prefab at the position
 * and rotation of the child SpPoint.
 */
using UnityEngine;
public class QuadM : MonoBehaviour
{
	private Transform spPoint;
	public Transform quad;
	void Start () 
	{
		spPoint = transform.Find("SpPoint");
	}
	void Update()
	{
		if(!Fire1.auto)
		{
			if(GetComponent<Animator>())
			{
				Destroy(GetComponent<Animator>());
			}
		}
	}
	void MK()
	{
		Instantiate(quad,spPoint.transform.position,spPoint.transform.rotation);
	}
}
