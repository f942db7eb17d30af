// Stand-in of the Unity engine: the base of all engine objects, with Instantiate, Destroy and Unity's null rule.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>Base of engine objects: a destroyed object equals null and converts to false.</summary>
	public class Object
	{
		static int s_NextID;
		internal string m_Name;
		[NonSerialized] internal int m_InstanceID = ++s_NextID;
		[NonSerialized] internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public int GetInstanceID() { return m_InstanceID; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && this == null; }

		public override int GetHashCode() { return m_InstanceID; }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x.m_Destroyed, yNull = (object)y == null || y.m_Destroyed;
			return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object o) { return o != null; }

		/// <summary>Removes the object at the end of the frame in which t seconds have passed.</summary>
		public static void Destroy(Object obj, float t = 0f) { Host.QueueDestroy(obj, t); }

		/// <summary>Components of type T on active scene objects.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.SceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components.OfType<T>()).ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static T Instantiate<T>(T original) where T : Object { return Clone(original, null, null); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Clone(original, position, rotation);
		}

		/// <summary>
		/// Copies the original's whole GameObject hierarchy as Unity's serializer does; references to
		/// objects inside it point at their clones. The clone is a root, at position and rotation or
		/// where the original is; it wakes at once when it is active.
		/// </summary>
		static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, map);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map, 0);
			root.m_Name = src.m_Name + "(Clone)";
			Transform t = root.transform, s = src.transform;
			t.m_LocalPosition = position ?? s.position;
			t.m_LocalRotation = rotation ?? s.rotation;
			root.m_Active = src.m_Active;
			if (root.activeInHierarchy)
				Host.Activate(root);
			return (T)map[original];
		}

		/// <summary>New objects and components mirroring src's tree, inactive until the copy is done.</summary>
		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.m_Name, (Transform)Activator.CreateInstance(src.transform.GetType(), true), false);
			go.layer = src.layer;
			go.tag = src.tag;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.m_Components.Skip(1))
			{
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.m_GameObject = go;
				go.m_Components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in src.transform.m_Children)
			{
				GameObject cg = CloneTree(child.gameObject, map);
				cg.m_Active = child.gameObject.m_Active;
				cg.transform.m_Parent = go.transform;
				go.transform.m_Children.Add(cg.transform);
			}
			return go;
		}

		static readonly Assembly Engine = typeof(Object).Assembly;

		/// <summary>
		/// Engine types: every field but [NonSerialized] ones. Game types: public and [SerializeField]
		/// fields of a type Unity saves.
		/// </summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == Engine;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Saved(f.FieldType)))
						continue;
					f.SetValue(to, CloneValue(f.GetValue(from), map, depth));
				}
			}
		}

		static bool Saved(Type t)
		{
			if (t.IsArray)
				return t.GetArrayRank() == 1 && SavedItem(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return SavedItem(t.GetGenericArguments()[0]);
			return SavedItem(t);
		}

		static bool SavedItem(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (!t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && Deep(t));
		}

		/// <summary>Types copied field by field: the engine's own and [Serializable] game types.</summary>
		static bool Deep(Type t)
		{
			return t.Assembly == Engine || (t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"));
		}

		static object CloneValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is Delegate)
				return null;
			if (v is Object o)
				return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string)
				return v;
			if (v is Array a)
			{
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					r.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
				return r;
			}
			if (v is IList list && t.IsGenericType)
			{
				var r = (IList)Activator.CreateInstance(t);
				foreach (object e in list)
					if (!(e is Delegate))
						r.Add(CloneValue(e, map, depth + 1));
				return r;
			}
			if (!Deep(t) || (t.IsValueType && t.Assembly == Engine))
				return v;
			if (depth > 10)
				return null;
			object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}
	}
}
