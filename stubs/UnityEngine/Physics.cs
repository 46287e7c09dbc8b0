// Stand-in for the game engine's 2D physics (UnityEngine): bodies that integrate their forces each
// physics step, box colliders, and rays against them. No gravity and no contacts: the example and
// the tests send the collision and trigger messages themselves.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		/// <summary>Degrees a second, counterclockwise.</summary>
		public float angularVelocity;
		public float mass = 1;
		Vector2 force;
		float torque;

		public void AddForce(Vector2 force) { this.force = this.force + force; }
		public void AddTorque(float torque) { this.torque += torque; }

		internal void Step(float dt) {
			velocity = velocity + force * (dt / mass);
			angularVelocity += torque * Mathf.Rad2Deg * dt / mass;
			transform.position = transform.position + (Vector3)(velocity * dt);
			transform.rotation = new Quaternion(transform.rotation.angle + angularVelocity * dt);
			force = new Vector2();
			torque = 0;
		}
	}

	/// <summary>A box of that size, centred on the object.</summary>
	public class Collider2D : Component
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public struct RaycastHit2D
	{
		public Transform transform;
		public Vector2 point;
	}

	public static class Physics2D
	{
		/// <summary>The active boxes the ray crosses within the distance, nearest first, each with the point where the ray enters.</summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance) {
			Vector2 d = direction * (1 / direction.magnitude);
			List<KeyValuePair<float, RaycastHit2D>> hits = new List<KeyValuePair<float, RaycastHit2D>>();
			foreach (Collider2D box in Object.FindObjectsOfType(typeof(Collider2D))) {
				Vector2 centre = box.transform.position;
				float[] o = { origin.x - centre.x, origin.y - centre.y }, dir = { d.x, d.y }, half = { box.size.x / 2, box.size.y / 2 };
				float enter = 0, exit = distance;
				for (int axis = 0; axis < 2 && enter <= exit; axis++) {
					if (Math.Abs(dir[axis]) < 1e-6f) {
						if (Math.Abs(o[axis]) > half[axis]) enter = float.MaxValue;
						continue;
					}
					float t1 = (-half[axis] - o[axis]) / dir[axis], t2 = (half[axis] - o[axis]) / dir[axis];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter > exit) continue;
				RaycastHit2D hit = new RaycastHit2D();
				hit.transform = box.transform;
				hit.point = origin + d * enter;
				hits.Add(new KeyValuePair<float, RaycastHit2D>(enter, hit));
			}
			hits.Sort((a, b) => a.Key.CompareTo(b.Key));
			return hits.ConvertAll(h => h.Value).ToArray();
		}
	}
}
