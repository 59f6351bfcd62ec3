// Stand-in for the engine's physics: box-shaped colliders for raycasts, rigidbodies integrated with
// angular drag each frame (no gravity, no collision detection), and the Collision data the host delivers.
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, VelocityChange }

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active object hit by the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (var c in Host.objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider>()))
			{
				float t;
				if (c.enabled && HitBox(ray, c, out t) && t < hitInfo.distance)
					hitInfo = new RaycastHit { distance = t, point = ray.origin + ray.direction * t, collider = c };
			}
			return hitInfo.collider != null;
		}

		static bool HitBox(Ray ray, Collider c, out float hit)
		{
			// Every collider is tested as a unit box scaled by lossyScale, whatever its type. A
			// Unity BoxCollider's own size and center play no part here.
			var t = c.transform;
			var half = t.lossyScale * 0.5f;
			var inverse = Quaternion.Inverse(t.rotation);
			var o = inverse * (ray.origin - t.position);
			var d = inverse * ray.direction;
			// Starting near at 0 means a box that contains the ray's origin is hit at distance 0.
			// Unity's raycasts skip colliders that contain the origin.
			float near = 0f, far = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { half.x, half.y, half.z };
			hit = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(ds[i]) < 1e-8f)
				{
					if (Mathf.Abs(os[i]) > hs[i]) return false;
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
				if (near > far) return false;
			}
			hit = near;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, angularDrag = 0.05f;
		public bool isKinematic;
		Vector3 force, torque;

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			if (mode == ForceMode.VelocityChange) velocity += f;
			else force += f;
		}
		public void AddTorque(Vector3 t) { AddTorque(t, ForceMode.Force); }
		public void AddTorque(float x, float y, float z, ForceMode mode) { AddTorque(new Vector3(x, y, z), mode); }
		public void AddTorque(Vector3 t, ForceMode mode)
		{
			if (mode == ForceMode.VelocityChange) angularVelocity += t;
			else torque += t;
		}
		public void AddForceAtPosition(Vector3 f, Vector3 position)
		{
			AddForce(f);
			AddTorque(Vector3.Cross(position - transform.position, f));
		}

		internal void Step(float dt)
		{
			if (isKinematic) { force = torque = Vector3.zero; return; }
			velocity += force / mass * dt;
			// Torque is divided by mass here, whereas Unity divides it by the inertia tensor.
			angularVelocity = (angularVelocity + torque / mass * dt) * Mathf.Clamp01(1f - angularDrag * dt);
			force = torque = Vector3.zero;
			transform.position += velocity * dt;
			float speed = angularVelocity.magnitude;
			if (speed > 0f) transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public struct ContactPoint
	{
		public Collider otherCollider { get; internal set; }
	}

	/// <summary>What OnCollisionEnter receives; the host fills it in.</summary>
	public class Collision
	{
		public Collision(Collider other) { contacts = new[] { new ContactPoint { otherCollider = other } }; }
		public Transform transform { get { return contacts[0].otherCollider.transform; } }
		public ContactPoint[] contacts { get; private set; }
	}
}
