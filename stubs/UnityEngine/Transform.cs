// Stand-in for the Unity engine: the transform hierarchy with local and world poses.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component, IEnumerable
	{
		private Vector3 pos = Vector3.zero, scale = Vector3.one;
		private Quaternion rot = Quaternion.identity;
		[System.NonSerialized] private Transform parentTransform;
		[System.NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return pos; } set { pos = value; } }
		public Quaternion localRotation { get { return rot; } set { rot = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Vector3 localEulerAngles { get { return rot.eulerAngles; } set { rot = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentTransform == null ? pos : parentTransform.TransformPoint(pos); }
			set { pos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? rot : parentTransform.rotation * rot; }
			set { rot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// The product of the local scales axis by axis, ignoring rotation; Unity derives
		/// lossyScale from the world matrix, so the two differ for a rotated child of a parent with
		/// unequal axis scales.
		/// </summary>
		public Vector3 lossyScale { get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentKeepLocal(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				scale = new Vector3(ps.x == 0 ? s.x : s.x / ps.x, ps.y == 0 ? s.y : s.y / ps.y, ps.z == 0 ? s.z : s.z / ps.z);
			}
		}

		internal void SetParentKeepLocal(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		/// <summary>The child of that name, or a path of child names separated by '/'; null when none.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (var part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		/// <summary>This transform and all below it, parents first.</summary>
		internal IEnumerable<Transform> Subtree()
		{
			yield return this;
			foreach (var c in children.ToArray())
				foreach (var t in c.Subtree()) yield return t;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			var inParent = pos + rot * Vector3.Scale(scale, p);
			return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentTransform != null) p = parentTransform.InverseTransformPoint(p);
			var v = Quaternion.Inverse(rot) * (p - pos);
			return new Vector3(scale.x == 0 ? 0 : v.x / scale.x, scale.y == 0 ? 0 : v.y / scale.y, scale.z == 0 ? 0 : v.z / scale.z);
		}

		/// <summary>Moves in the transform's own axes.</summary>
		public void Translate(Vector3 translation) { position += rotation * translation; }

		/// <summary>Turns about the transform's own axes.</summary>
		public void Rotate(Vector3 eulerAngles) { rot = rot * Quaternion.Euler(eulerAngles); }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			var d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
	}
}
