// Stand-in of the Unity engine (UnityEngine): Component, Behaviour, Transform and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A part of a game object.</summary>
	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject
		{
			get { return go; }
		}

		public Transform transform
		{
			get { return go.transform; }
		}

		public override string name
		{
			get { return go != null ? go.name : base.name; }
			set { if (go != null) go.name = value; else base.name = value; }
		}

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}

	}

	/// <summary>A component that can be enabled and disabled.</summary>
	public class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (this is MonoBehaviour b) EngineHost.Reconcile(b);
			}
		}
	}

	/// <summary>Place of an object in the hierarchy: parent, children, position, rotation, scale.</summary>
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		[NonSerialized] Vector3 localPositionValue;
		[NonSerialized] Vector3 localEulerValue;
		[NonSerialized] Vector3 localScaleValue = Vector3.one;

		internal virtual void CopyValuesFrom(Transform t)
		{
			localPositionValue = t.localPositionValue;
			localEulerValue = t.localEulerValue;
			localScaleValue = t.localScaleValue;
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		/// <summary>Moves the object under the parent (a root object when null), keeping its world position, rotation and scale.</summary>
		public void SetParent(Transform parent)
		{
			if (ReferenceEquals(parent, parentTransform)) return;
			for (Transform p = parent; p != null; p = p.parentTransform)
			{
				if (ReferenceEquals(p, this)) return;
			}
			Vector3 pos = position, euler = eulerAngles, scale = lossyScale;
			if (parentTransform != null) parentTransform.children.Remove(this);
			else EngineHost.RemoveRoot(gameObject);
			parentTransform = parent;
			if (parent != null) parent.children.Add(this);
			else EngineHost.AddRoot(gameObject);
			position = pos;
			eulerAngles = euler;
			Vector3 ps = parent != null ? parent.lossyScale : Vector3.one;
			localScaleValue = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			EngineHost.Reconcile(gameObject);
		}

		static float Div(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		/// <summary>The children, in order.</summary>
		public IEnumerator GetEnumerator()
		{
			return children.FindAll(c => !c.destroyed).GetEnumerator();
		}

		public void SetAsFirstSibling()
		{
			if (parentTransform == null) return;
			parentTransform.children.Remove(this);
			parentTransform.children.Insert(0, this);
		}

		public Vector3 localPosition
		{
			get { return localPositionValue; }
			set { localPositionValue = value; }
		}

		internal Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScaleValue;
				for (Transform p = parentTransform; p != null; p = p.parentTransform)
				{
					s = new Vector3(s.x * p.localScaleValue.x, s.y * p.localScaleValue.y, s.z * p.localScaleValue.z);
				}
				return s;
			}
		}

		/// <summary>World position (rotation of the parents is not applied).</summary>
		public Vector3 position
		{
			get
			{
				if (parentTransform == null) return localPositionValue;
				Vector3 ps = parentTransform.lossyScale;
				Vector3 l = localPositionValue;
				return parentTransform.position + new Vector3(l.x * ps.x, l.y * ps.y, l.z * ps.z);
			}
			set
			{
				if (parentTransform == null)
				{
					localPositionValue = value;
					return;
				}
				Vector3 ps = parentTransform.lossyScale;
				Vector3 d = value - parentTransform.position;
				localPositionValue = new Vector3(Div(d.x, ps.x), Div(d.y, ps.y), Div(d.z, ps.z));
			}
		}

		public Vector3 localScale
		{
			get { return localScaleValue; }
			set { localScaleValue = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return Quaternion.Normalize(localEulerValue); }
			set { localEulerValue = value; }
		}

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 e = localEulerValue;
				for (Transform p = parentTransform; p != null; p = p.parentTransform) e += p.localEulerValue;
				return Quaternion.Normalize(e);
			}
			set
			{
				Vector3 e = value;
				for (Transform p = parentTransform; p != null; p = p.parentTransform) e -= p.localEulerValue;
				localEulerValue = e;
			}
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		/// <summary>A child by name or path ("a/b"); "/Root/a" starts at a root object. On a blank object a missing child is made blank.</summary>
		public Transform Find(string n)
		{
			if (n == null) return null;
			if (n.StartsWith("/")) return FindAbsolute(n);
			return Walk(this, n, true);
		}

		internal Transform FindExisting(string path)
		{
			return Walk(this, path, false);
		}

		internal static Transform FindAbsolute(string path)
		{
			string rest = path.TrimStart('/');
			int slash = rest.IndexOf('/');
			string rootName = slash < 0 ? rest : rest.Substring(0, slash);
			GameObject root = null;
			foreach (GameObject r in EngineHost.RootsSnapshot())
			{
				if (r.name == rootName && (root == null || !root.activeSelf && r.activeSelf)) root = r;
			}
			if (root == null) return null;
			return slash < 0 ? root.transform : Walk(root.transform, rest.Substring(slash + 1), true);
		}

		static Transform Walk(Transform from, string path, bool makeBlank)
		{
			string[] segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			Transform found = Search(from, segments, 0);
			if (found != null || !makeBlank) return found;
			Transform cur = from;
			foreach (string seg in segments)
			{
				Transform next = cur.children.Find(c => !c.destroyed && c.name == seg);
				if (next == null)
				{
					if (!cur.gameObject.IsBlank) return null;
					next = cur.MakeBlankChild(seg);
				}
				cur = next;
			}
			return cur;
		}

		/// <summary>
		/// Like Unity: among children of the same name, the first one under which the rest of the path exists; a part the
		/// blank scene made for an earlier lookup gives way to a real object of that path added since.
		/// </summary>
		static Transform Search(Transform cur, string[] segments, int index)
		{
			if (index == segments.Length) return cur;
			Transform made = null;
			foreach (Transform c in cur.children.ToArray())
			{
				if (c.destroyed || c.name != segments[index]) continue;
				Transform found = Search(c, segments, index + 1);
				if (found != null && !found.gameObject.madeBlank) return found;
				made = made ?? found;
			}
			return made;
		}

		internal Transform MakeBlankChild(string childName)
		{
			var child = new GameObject(childName, false);
			child.blank = true;
			child.activityUnknown = true;
			child.madeBlank = true;
			child.transform.parentTransform = this;
			children.Add(child.transform);
			return child.transform;
		}
	}

	/// <summary>Transform of a UI element.</summary>
	public class RectTransform : Transform
	{
		[NonSerialized] Vector2 sizeDeltaValue = new Vector2(100f, 100f);

		internal override void CopyValuesFrom(Transform t)
		{
			base.CopyValuesFrom(t);
			if (t is RectTransform r) sizeDeltaValue = r.sizeDeltaValue;
		}

		public Vector2 sizeDelta
		{
			get { return sizeDeltaValue; }
			set { sizeDeltaValue = value; }
		}

		/// <summary>Position against the anchors, taken as the centre of the parent.</summary>
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
