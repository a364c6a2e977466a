// Stand-in of the engine's standard camera-follow script: no damping, it sits distance behind and
// height above its target, looking at it.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;

	void LateUpdate()
	{
		if (!target)
			return;
		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.LookAt(target);
	}
}
