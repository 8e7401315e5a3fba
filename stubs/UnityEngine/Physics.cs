// Stand-in for the Unity engine: Ray, RaycastHit, Physics.Raycast, Collider, BoxCollider, Rigidbody.
// No simulation: a raycast tests the active, enabled colliders as boxes around their transforms.
using System;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 o, d;
		public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
		public Vector3 origin { get { return o; } set { o = value; } }
		public Vector3 direction { get { return d; } set { d = value.normalized; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		// The box tested by Physics.Raycast: size (scaled by the transform's localScale) around center.
		internal virtual Vector3 boxCenter => Vector3.zero;
		internal virtual Vector3 boxSize => Vector3.one;
		/// <summary>
		/// This box ignores rotation and parent scale; Unity's collider follows the full world
		/// transform.
		/// </summary>
		internal bool Hit(Ray ray, out float dist)
		{
			Vector3 c = transform.position + Vector3.Scale(boxCenter, transform.localScale);
			Vector3 e = Vector3.Scale(boxSize, transform.localScale) / 2f;
			// With tmin starting at 0, a ray that starts inside the box hits it at distance 0;
			// Unity's raycast skips such colliders.
			double tmin = 0, tmax = double.MaxValue;
			dist = 0;
			for (int i = 0; i < 3; i++) {
				double o = ray.origin[i] - c[i], d = ray.direction[i], h = Math.Abs(e[i]);
				if (Math.Abs(d) < 1e-9) { if (Math.Abs(o) > h) return false; continue; }
				double t1 = (-h - o) / d, t2 = (h - o) / d;
				tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
				if (tmin > tmax) return false;
			}
			dist = (float)tmin;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 boxCenter => center;
		internal override Vector3 boxSize => size;
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
				if (c.enabled && c.Hit(ray, out float d) && d <= best) {
					best = d; found = true;
					hitInfo = new RaycastHit { collider = c };
				}
			return found;
		}
	}
}
