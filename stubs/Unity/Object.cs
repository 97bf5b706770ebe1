// Stand-in of the Unity engine (UnityEngine): the base Object (== null after Destroy), Instantiate, Destroy, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Base of every engine object: a destroyed object compares equal to null.</summary>
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = "";

		/// <summary>Name of the object (a component shares its game object's name).</summary>
		public virtual string name
		{
			get { return objectName; }
			set { objectName = value ?? ""; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>Deep copy of a game object (or of the game object of a component) with its children and components.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Instantiate(original, null, null);
		}

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineHost.ScheduleDestroy(obj, t);
		}

		/// <summary>Nothing to do: a scene load here unloads nothing, as the game loads every scene additively.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		/// <summary>First active, loaded object of the type.</summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject root in EngineHost.RootsSnapshot())
			{
				Component c = root.FindComponentInTree(type, false);
				if (c != null) return c;
			}
			return null;
		}
	}

	/// <summary>The deep copy behind Instantiate: fields are copied as Unity serializes them, references into the copied tree re-pointed.</summary>
	static class Cloner
	{
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject cloneGo = CloneTree(srcGo, null, map);
			cloneGo.name = srcGo.name + "(Clone)";
			foreach (var pair in map)
			{
				if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map, 0);
			}
			if (position.HasValue) cloneGo.transform.position = position.Value;
			if (rotation.HasValue) cloneGo.transform.rotation = rotation.Value;
			EngineHost.AddRoot(cloneGo);
			EngineHost.Reconcile(cloneGo);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false);
			go.blank = parent == null ? src.IsBlank : src.blank;
			go.activeSelfValue = src.activeSelfValue;
			go.activityUnknown = src.activityUnknown;
			go.madeBlank = src.madeBlank;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.CopyValuesFrom(st);
			if (parent != null)
			{
				t.parentTransform = parent;
				parent.children.Add(t);
			}
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(nc);
				map[c] = nc;
			}
			foreach (Transform child in st.children.ToArray())
			{
				if (!child.destroyed) CloneTree(child.gameObject, t, map);
			}
			return go;
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsNotSerialized) return false;
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					yield return f;
				}
			}
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
			{
				if (!IsSerialized(f)) continue;
				f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (v is Events.UnityEvent) return Activator.CreateInstance(t, true);
			if (v is Array a)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) nl.Add(CopyValue(e, map, depth));
				return nl;
			}
			if (depth < 8 && t.IsDefined(typeof(SerializableAttribute), false) && t.Namespace != "System" && !t.IsValueType)
			{
				object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, n, map, depth + 1);
				return n;
			}
			return v;
		}
	}

	/// <summary>Hides a field from the Inspector (it is still serialized).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	/// <summary>Serializes a non-public field.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	/// <summary>Runs the script in edit mode (no effect here).</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
