/*
 * Spawns the plus prefab once after five seconds of unpaused play; a Destroy message rearms it
 * with a 300-second countdown, which is also frozen while paused.
 */
using UnityEngine;
public class SpP : MonoBehaviour
{
	public Transform plus;
	private float timeLeft,time = 300;
	private bool canM = true;
	void Start()
	{
		timeLeft = 5;
	}
	void Update()
	{
		if(Player.ready || Player.isWate || Player.tar || Player.cle)return;
		if(canM && timeLeft > 0)
		{
			timeLeft -= Time.deltaTime;
		}
		else if(canM && timeLeft <= 0)
		{
			canM = false;
			Instantiate(plus,transform.position,transform.rotation);
		}
	}
	void Destroy()
	{
		timeLeft = time;
		canM = true;
	}
}
