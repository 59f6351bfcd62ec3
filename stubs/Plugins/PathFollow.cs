// Stand-in for the PathFollow script: moves its object along a closed path of points at speed
// units a second, facing the way it goes.
using UnityEngine;

public class PathFollow : MonoBehaviour
{
	public float speed;
	public Vector3[] path;
	int next;

	void Update()
	{
		float step = speed * Time.deltaTime;
		while (step > 0f && path.Length > 1)
		{
			var toNext = path[next] - transform.position;
			if (toNext.magnitude > step)
			{
				transform.position += toNext.normalized * step;
				transform.rotation = Quaternion.LookRotation(toNext);
				return;
			}
			transform.position = path[next];
			step -= toNext.magnitude;
			next = (next + 1) % path.Length;
		}
	}
}
