// Stand-in for Unity's Transform: the hierarchy, named look-ups and positions (no rotation is drawn).
// The scenes are not written, so Find and GetChild make the child that a script asks for when the
// scene holds none.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set { SetParentInternal (value); }
		}

		public void SetParent (Transform p)
		{
			SetParentInternal (p);
		}

		internal void SetParentInternal (Transform p)
		{
			if (parentTransform != null) parentTransform.children.Remove (this);
			Vector3 world = position;
			parentTransform = p;
			if (p != null) p.children.Add (this);
			position = world;
		}

		internal void CopyFrom (Transform other)
		{
			localPosition = other.localPosition;
			localScale = other.localScale;
			rotation = other.rotation;
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position {
			// World position here is only the sum of localPosition values up the chain; Unity also
			// applies each parent's rotation and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public int childCount { get { return children.Count; } }

		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				Transform next = t.children.FirstOrDefault (c => c.name == part);
				// A missing name makes a new child here, where Unity's Find returns null.
				t = next ?? t.MakeChild (part);
			}
			return t;
		}

		public Transform GetChild (int index)
		{
			while (children.Count <= index) MakeChild ("Child" + children.Count);
			return children [index];
		}

		Transform MakeChild (string childName)
		{
			GameObject g = new GameObject (childName, !gameObject.isPrefab);
			g.transform.SetParentInternal (this);
			return g.transform;
		}

		public Vector3 TransformDirection (Vector3 direction)
		{
			return direction;
		}

		public void LookAt (Vector3 target)
		{
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
		}

		/// <summary>The names from the root down, "a/b/c".</summary>
		public string Path ()
		{
			return parentTransform == null ? name : parentTransform.Path () + "/" + name;
		}
	}
}
