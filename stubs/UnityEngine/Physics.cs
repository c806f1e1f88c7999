// Stand-in for the Unity engine: box colliders, rigidbodies, raycasts and trigger messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
				{
					var r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		/// <summary>
		/// Any collider but BoxCollider reports no bounds, so raycasts and trigger checks skip it;
		/// in Unity sphere, capsule and mesh colliders are hit and trigger too.
		/// </summary>
		internal virtual bool Bounds(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>The world-space box that holds the collider's transformed corners.</summary>
		internal override bool Bounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				var corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				var p = transform.TransformPoint(corner);
				for (int a = 0; a < 3; a++) { min[a] = Mathf.Min(min[a], p[a]); max[a] = Mathf.Max(max[a], p[a]); }
			}
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
	}

	public struct RaycastHit
	{
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		private static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Reset() { touching.Clear(); }

		private static List<Collider> Live()
		{
			var list = new List<Collider>();
			foreach (var go in Engine.Objects)
				if (go.activeInHierarchy)
					foreach (var c in go.components)
						if (c is Collider && ((Collider)c).enabled && !c.destroyed) list.Add((Collider)c);
			return list;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity)
		{
			var hits = RaycastAll(ray, distance);
			hitInfo = hits.Length > 0 ? hits.OrderBy(h => h.distance).First() : new RaycastHit();
			return hits.Length > 0;
		}

		/// <summary>Every enabled box of an active object that the ray enters within distance; a box holding the origin is not hit.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity)
		{
			var hits = new List<RaycastHit>();
			foreach (var c in Live())
			{
				Vector3 min, max;
				// Tests the ray against the axis-aligned box around the collider's corners, so a
				// rotated box can be hit in empty corners that Unity, which tests the turned box
				// itself, would miss.
				if (!c.Bounds(out min, out max)) continue;
				float near = 0, far = distance;
				int axis = -1;
				bool inside = true, miss = false;
				for (int a = 0; a < 3 && !miss; a++)
				{
					float o = ray.origin[a], d = ray.direction[a];
					if (o < min[a] || o > max[a]) inside = false;
					if (Mathf.Abs(d) < 1e-8f) { miss = o < min[a] || o > max[a]; continue; }
					float t1 = (min[a] - o) / d, t2 = (max[a] - o) / d;
					if (t1 > t2) { var s = t1; t1 = t2; t2 = s; }
					if (t1 > near) { near = t1; axis = a; }
					far = Mathf.Min(far, t2);
					if (near > far) miss = true;
				}
				if (miss || inside || axis < 0) continue;
				hits.Add(new RaycastHit { collider = c, distance = near });
			}
			return hits.ToArray();
		}

		/// <summary>Trigger enter and exit between the colliders of a rigidbody's objects and trigger colliders.</summary>
		internal static void Step()
		{
			var live = Live();
			var boxes = new Dictionary<Collider, Vector3[]>();
			foreach (var c in live)
			{
				Vector3 min, max;
				if (c.Bounds(out min, out max)) boxes[c] = new[] { min, max };
			}
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (var a in boxes.Keys)
			{
				var body = a.attachedRigidbody;
				if (body == null) continue;
				foreach (var b in boxes.Keys)
				{
					if (a == b || !(a.isTrigger || b.isTrigger) || b.attachedRigidbody == body) continue;
					if (b.attachedRigidbody != null && b.GetHashCode() < a.GetHashCode()) continue;
					Vector3[] ba = boxes[a], bb = boxes[b];
					bool overlap = true;
					for (int i = 0; i < 3; i++) overlap &= ba[0][i] <= bb[1][i] && bb[0][i] <= ba[1][i];
					if (overlap) now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			}
			// Only enter and exit are sent; Unity also sends OnTriggerStay every physics step
			// while a pair keeps overlapping.
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Notify(pair, "OnTriggerEnter");
			foreach (var pair in touching.Where(p => !now.Contains(p) && !p.Key.destroyed && !p.Value.destroyed).ToList()) Notify(pair, "OnTriggerExit");
			touching = now;
		}

		private static void Notify(KeyValuePair<Collider, Collider> pair, string message)
		{
			Collider a = pair.Key, b = pair.Value;
			var body = a.attachedRigidbody;
			foreach (var go in new[] { a.gameObject, body != null && body.gameObject != a.gameObject ? body.gameObject : null })
				if (go != null && go.activeInHierarchy) Engine.SendToObject(go, message, b);
			if (b.gameObject.activeInHierarchy) Engine.SendToObject(b.gameObject, message, a);
		}
	}
}
