/*
 * Once at start, it spawns the smoke prefab unrotated at the child spPoint.
 */
using UnityEngine;
public class Smoke : MonoBehaviour
{
	private Transform spPoint;
	public Transform smoke;
	void Start () 
	{
		spPoint = transform.Find("spPoint");
		Instantiate(smoke,spPoint.position,Quaternion.identity);
	}
}
