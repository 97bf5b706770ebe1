// Stand-in of the Unity engine (UnityEngine): GameObject (hierarchy, activity, components, Find) and the blank scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>An object of the scene: a name, a Transform, components and an active flag.</summary>
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelfValue = true;
		[NonSerialized] internal bool blank;
		[NonSerialized] internal bool activityUnknown;
		[NonSerialized] internal bool madeBlank;
		[NonSerialized] internal bool isAsset;
		[NonSerialized] readonly RectTransform transformValue;

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool register)
		{
			this.name = name;
			transformValue = new RectTransform();
			Attach(transformValue);
			if (register) EngineHost.AddRoot(this);
		}

		public Transform transform
		{
			get { return transformValue; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public string tag { get; set; } = "Untagged";

		public int layer { get; set; }

		/// <summary>
		/// Whether the object itself is active. A part the blank scene made has no saved activity: it counts as active
		/// until the code asks this before ever setting it, which only a window the code opens does, so it was hidden.
		/// </summary>
		public bool activeSelf
		{
			get
			{
				if (activityUnknown) SetActive(false);
				return activeSelfValue;
			}
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transformValue; ; t = t.parentTransform)
				{
					if (!t.gameObject.activeSelfValue || t.gameObject.destroyed) return false;
					if (t.parentTransform == null) return !t.gameObject.isAsset;
				}
			}
		}

		/// <summary>True when the object is part of an asset (a loaded prefab), not of the scene.</summary>
		internal bool InAsset
		{
			get
			{
				Transform t = transformValue;
				while (t.parentTransform != null) t = t.parentTransform;
				return t.gameObject.isAsset;
			}
		}

		/// <summary>True when the object belongs to a scene or a loaded prefab: its missing parts are made blank.</summary>
		internal bool IsBlank
		{
			get
			{
				for (Transform t = transformValue; t != null; t = t.parentTransform)
				{
					if (t.gameObject.blank) return true;
				}
				return false;
			}
		}

		public void SetActive(bool value)
		{
			activityUnknown = false;
			if (activeSelfValue == value) return;
			activeSelfValue = value;
			EngineHost.Reconcile(this);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour b && !InAsset) EngineHost.Register(b);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType)) return transformValue;
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			if (IsBlank) Blank.Fill(c);
			EngineHost.Reconcile(c);
			return c;
		}

		internal Component FindComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		/// <summary>The component of the type; on a blank object a missing one is added blank.</summary>
		public Component GetComponent(Type type)
		{
			Component c = FindComponent(type);
			if (c == null && Blank.CanAdd(type) && IsBlank) c = AddComponent(type);
			return c;
		}

		/// <summary>The components of the type the object has (none is added).</summary>
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components)
			{
				if (!c.destroyed && c is T t) list.Add(t);
			}
			return list.ToArray();
		}

		internal Component FindComponentInTree(Type type, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return null;
			Component c = FindComponent(type);
			if (c != null) return c;
			foreach (Transform child in transformValue.children.ToArray())
			{
				if (child.destroyed) continue;
				c = child.gameObject.FindComponentInTree(type, includeInactive);
				if (c != null) return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			Component c = FindComponentInTree(typeof(T), false);
			if (c == null && IsBlank)
			{
				c = FindComponentInTree(typeof(T), true);
				if (c == null && Blank.CanAdd(typeof(T))) c = AddComponent(typeof(T));
			}
			return (T)(object)c;
		}

		internal void CollectComponents(Type type, bool includeInactive, System.Collections.IList into)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c)) into.Add(c);
			}
			foreach (Transform child in transformValue.children.ToArray())
			{
				if (!child.destroyed) child.gameObject.CollectComponents(type, includeInactive, into);
			}
		}

		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			CollectComponents(typeof(T), false, list);
			return list.ToArray();
		}

		/// <summary>An active object by its path from a root object ("/Root/a/b"). A missing root gives null.</summary>
		public static GameObject Find(string name)
		{
			Transform t = Transform.FindAbsolute(name);
			return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
		}
	}

	/// <summary>The blank scene: what a scene would have held is made on demand, blank.</summary>
	static class Blank
	{
		internal const int ArrayLength = 16;
		[ThreadStatic] static int depth;

		internal static bool CanAdd(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && !type.ContainsGenericParameters;
		}

		static bool Fillable(Type type)
		{
			if (!typeof(Object).IsAssignableFrom(type) || type == typeof(Object) || type.IsAbstract) return false;
			if (type.Assembly == typeof(Object).Assembly) return true;
			return typeof(Component).IsAssignableFrom(type);
		}

		/// <summary>
		/// Fills the null Inspector fields of engine types and of components of a component added to a blank object.
		/// A blank array is as long as the longest table the component holds (its tables are indexed alike), at least ArrayLength;
		/// its scene objects are named from 1 (card_unit1 for card_unit[0]), as the code looks them up.
		/// </summary>
		internal static void Fill(Component c)
		{
			if (c.GetType().Assembly == typeof(Object).Assembly || depth > 3) return;
			depth++;
			try
			{
				int length = ArrayLength;
				foreach (FieldInfo f in Cloner.Fields(c.GetType()))
				{
					if (f.GetValue(c) is Array table) length = Math.Max(length, table.GetLength(0));
				}
				foreach (FieldInfo f in Cloner.Fields(c.GetType()))
				{
					if (f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
					if (!Cloner.IsSerialized(f) || f.IsDefined(typeof(HideInInspector), true)) continue;
					Type ft = f.FieldType;
					if (ft.IsArray && ft.GetArrayRank() == 1 && Fillable(ft.GetElementType()))
					{
						var a = (Array)f.GetValue(c);
						if (a == null)
						{
							a = Array.CreateInstance(ft.GetElementType(), length);
							f.SetValue(c, a);
						}
						int first = ft.GetElementType() == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft.GetElementType()) ? 1 : 0;
						for (int i = 0; i < a.Length; i++)
						{
							if (a.GetValue(i) == null) a.SetValue(Make(ft.GetElementType(), f.Name + (i + first), c), i);
						}
					}
					else if (Fillable(ft) && f.GetValue(c) == null)
					{
						f.SetValue(c, Make(ft, f.Name, c));
					}
				}
			}
			finally
			{
				depth--;
			}
		}

		/// <summary>
		/// A blank object for a field: a child of the owner named after the field; a field named ...content is a
		/// scroll view's content, which Unity lays out as ScrollView/Viewport/Content, so it is made there.
		/// </summary>
		static Object Make(Type type, string name, Component owner)
		{
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				Transform holder = name.EndsWith("content", StringComparison.OrdinalIgnoreCase) ? owner.transform.Find("ScrollView/Viewport") : owner.transform;
				Transform child = holder.FindExisting(name) ?? holder.MakeBlankChild(name);
				if (type == typeof(GameObject)) return child.gameObject;
				return child.gameObject.GetComponent(type);
			}
			var o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}
	}
}
