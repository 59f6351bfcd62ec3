// Stand-in for the SmoothFollow3D camera script: follows its target smoothly and looks at it.
using UnityEngine;

public class SmoothFollow3D : MonoBehaviour
{
	public Transform target;
	const float Distance = 3f, Height = 1f, Damping = 3f;

	void LateUpdate()
	{
		if (target == null) return;
		var wanted = target.position - target.forward * Distance + Vector3.up * Height;
		transform.position = Vector3.Lerp(transform.position, wanted, Damping * Time.deltaTime);
		transform.LookAt(target);
	}
}
