// Stand-in for the Unity engine: colliders as axis-aligned boxes, raycasts and overlap tests against them, trigger entry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyConstraints
	{
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezeRotation = 112
	}

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; }
		public bool isTrigger { get; set; }

		public Collider () { enabled = true; }

		// the box in local units around the object's position
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		/// <summary>
		/// Rotation does not change the box's size here, so a rotated collider keeps its unrotated
		/// extents, whereas Unity's bounds enclose the rotated shape.
		/// </summary>
		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				Vector3 size = Vector3.Scale (LocalSize, new Vector3 (Math.Abs (s.x), Math.Abs (s.y), Math.Abs (s.z)));
				return new Bounds (transform.TransformPoint (LocalCenter), size);
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }

		public BoxCollider () { size = Vector3.one; }

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; }
		public float height { get; set; }

		public CapsuleCollider () { radius = 0.5f; height = 2f; }

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return new Vector3 (2f * radius, Math.Max (height, 2f * radius), 2f * radius); } }
	}

	public class Collision
	{
		GameObject m_GameObject;

		public Collision (GameObject other) { m_GameObject = other; }

		public GameObject gameObject { get { return m_GameObject; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		static List<KeyValuePair<Collider, Collider>> s_Ignored = new List<KeyValuePair<Collider, Collider>> ();

		internal static void Reset () { s_Ignored.Clear (); }

		static List<Collider> Colliders (int layerMask)
		{
			List<Collider> list = new List<Collider> ();
			foreach (GameObject go in Engine.AllObjects ()) {
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
					continue;
				foreach (Component c in go.m_Components)
					if (c is Collider && ((Collider)c).enabled && !c.m_Destroyed)
						list.Add ((Collider)c);
			}
			return list;
		}

		// ray against box (slab test); distance of entry or -1
		static float Hit (Vector3 o, Vector3 d, Bounds b)
		{
			Vector3 lo = b.min, hi = b.max;
			float tmin = 0f, tmax = float.PositiveInfinity;
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, ll = { lo.x, lo.y, lo.z }, hh = { hi.x, hi.y, hi.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (dd[i]) < 1e-9f) {
					if (oo[i] < ll[i] || oo[i] > hh[i])
						return -1f;
					continue;
				}
				float t1 = (ll[i] - oo[i]) / dd[i], t2 = (hh[i] - oo[i]) / dd[i];
				if (t1 > t2) {
					float t = t1;
					t1 = t2;
					t2 = t;
				}
				tmin = Math.Max (tmin, t1);
				tmax = Math.Min (tmax, t2);
				if (tmin > tmax)
					return -1f;
			}
			return tmin;
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit ();
			Vector3 d = direction.normalized;
			float best = float.PositiveInfinity;
			bool found = false;
			foreach (Collider c in Colliders (layerMask)) {
				Bounds b = c.bounds;
				if (b.Contains (origin))
					continue;
				float t = Hit (origin, d, b);
				if (t < 0f || t > maxDistance || t >= best)
					continue;
				best = t;
				hitInfo = new RaycastHit (origin + d * t, c);
				found = true;
			}
			return found;
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast (origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			return Raycast (ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast (ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius) { return OverlapSphere (position, radius, -1); }

		public static Collider[] OverlapSphere (Vector3 position, float radius, int layerMask)
		{
			List<Collider> found = new List<Collider> ();
			foreach (Collider c in Colliders (layerMask)) {
				Bounds b = c.bounds;
				Vector3 lo = b.min, hi = b.max;
				Vector3 n = new Vector3 (Mathf.Clamp (position.x, lo.x, hi.x), Mathf.Clamp (position.y, lo.y, hi.y), Mathf.Clamp (position.z, lo.z, hi.z));
				if ((n - position).sqrMagnitude <= radius * radius)
					found.Add (c);
			}
			return found.ToArray ();
		}

		// moves a body; a trigger that its collider enters gets OnTriggerEnter, as does the body (once, on entering)
		internal static void Move (GameObject body, Vector3 by)
		{
			// Solid colliders never block the move, and no OnTriggerStay or OnTriggerExit is ever
			// sent, unlike Unity's physics, which stops bodies at colliders and reports staying in
			// and leaving triggers.
			Collider me = body.GetComponent<Collider> ();
			List<Collider> before = Triggers (me);
			body.transform.position += by;
			foreach (Collider t in Triggers (me))
				if (!before.Contains (t)) {
					Engine.SendMessage (t.gameObject, "OnTriggerEnter", me);
					Engine.SendMessage (body, "OnTriggerEnter", t);
				}
		}

		// the triggers whose boxes overlap the collider's
		static List<Collider> Triggers (Collider me)
		{
			List<Collider> found = new List<Collider> ();
			if (me == null)
				return found;
			Bounds b = me.bounds;
			foreach (Collider c in Colliders (-1)) {
				if (!c.isTrigger || c == me)
					continue;
				Bounds t = c.bounds;
				Vector3 d = t.center - b.center, e = t.extents + b.extents;
				if (Math.Abs (d.x) <= e.x && Math.Abs (d.y) <= e.y && Math.Abs (d.z) <= e.z)
					found.Add (c);
			}
			return found;
		}

		public static void IgnoreCollision (Collider collider1, Collider collider2) { IgnoreCollision (collider1, collider2, true); }

		/// <summary>
		/// The pair is only recorded: neither the queries nor Move here look it up, whereas in
		/// Unity an ignored pair no longer collides.
		/// </summary>
		public static void IgnoreCollision (Collider collider1, Collider collider2, bool ignore)
		{
			s_Ignored.RemoveAll (p => (p.Key == collider1 && p.Value == collider2) || (p.Key == collider2 && p.Value == collider1));
			if (ignore)
				s_Ignored.Add (new KeyValuePair<Collider, Collider> (collider1, collider2));
		}
	}
}
