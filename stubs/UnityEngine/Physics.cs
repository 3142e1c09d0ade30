// Stand-in for the Unity engine (not Unity's code): plain physics with axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Vector3 Size => new Vector3(1, 1, 1);

		/// <summary>The box in the world: size times the size of the scale product up the parents.</summary>
		internal void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 s = Size;
			for (Transform t = transform; t is not null; t = t.parent)
			{
				s = new Vector3(s.x * Math.Abs(t.localScale.x), s.y * Math.Abs(t.localScale.y), s.z * Math.Abs(t.localScale.z));
			}
			Vector3 c = transform.position;
			min = c - s / 2;
			max = c + s / 2;
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
			Physics.Cast(new[] { this }, ray.origin, ray.direction, out hitInfo, maxDistance);
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal override Vector3 Size => size;
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionY = 4 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		public void WakeUp() { }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
			Cast(Colliders(), origin, direction, out hitInfo, maxDistance);

		internal static List<Collider> Colliders() =>
			Engine.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

		/// <summary>The nearest box the ray meets within maxDistance, leaving out boxes that hold the origin.</summary>
		internal static bool Cast(IEnumerable<Collider> colliders, Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			Vector3 d = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (Collider c in colliders)
			{
				c.Box(out Vector3 min, out Vector3 max);
				float near = 0, far = float.PositiveInfinity;
				bool inside = true;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					inside &= origin[i] >= min[i] && origin[i] <= max[i];
					if (Math.Abs(d[i]) < 1e-9)
					{
						if (origin[i] < min[i] || origin[i] > max[i]) far = -1;
						continue;
					}
					float t1 = (min[i] - origin[i]) / d[i], t2 = (max[i] - origin[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!inside && near <= far && near <= maxDistance && near < best)
				{
					best = near;
					hit = new RaycastHit { point = origin + d * near, distance = near, collider = c };
				}
			}
			return hit.collider is not null;
		}

		internal static Rigidbody Body(Collider c)
		{
			for (Transform t = c.transform; t is not null; t = t.parent)
			{
				Rigidbody r = t.GetComponent<Rigidbody>();
				if (r is not null) return r;
			}
			return null;
		}

		/// <summary>Overlap of two boxes on each axis; negative where they are apart.</summary>
		internal static Vector3 Overlap(Collider a, Collider b)
		{
			a.Box(out Vector3 amin, out Vector3 amax);
			b.Box(out Vector3 bmin, out Vector3 bmax);
			float On(int i) => Math.Min(amax[i], bmax[i]) - Math.Max(amin[i], bmin[i]);
			return new Vector3(On(0), On(1), On(2));
		}

		/// <summary>Gravity, then the body's box pushed out of fixed boxes along the axis of least overlap.</summary>
		internal static void Move(Rigidbody body, List<Collider> colliders)
		{
			Transform t = body.transform;
			if (body.useGravity && (body.constraints & RigidbodyConstraints.FreezePositionY) == 0)
			{
				body.velocity.y -= 9.81f * Time.deltaTime;
				t.position += new Vector3(0, body.velocity.y * Time.deltaTime, 0);
			}
			Collider own = body.GetComponent<Collider>();
			if (own is null || !own.enabled || own.isTrigger) return;
			foreach (Collider c in colliders.Where(c => c.gameObject != body.gameObject && !c.isTrigger && Body(c) is null))
			{
				Vector3 o = Overlap(own, c);
				if (o.x <= 0 || o.y <= 0 || o.z <= 0) continue;
				int axis = o.x <= o.y && o.x <= o.z ? 0 : o.y <= o.z ? 1 : 2;
				own.Box(out Vector3 amin, out Vector3 amax);
				c.Box(out Vector3 bmin, out Vector3 bmax);
				float push = (amin[axis] + amax[axis] < bmin[axis] + bmax[axis] ? -1 : 1) * o[axis];
				t.position += new Vector3(axis == 0 ? push : 0, axis == 1 ? push : 0, axis == 2 ? push : 0);
				body.velocity = new Vector3(axis == 0 ? 0 : body.velocity.x, axis == 1 ? 0 : body.velocity.y, axis == 2 ? 0 : body.velocity.z);
			}
		}
	}
}
