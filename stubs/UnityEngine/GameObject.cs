// Stand-in of the Unity engine: GameObject, the node that carries a Transform and components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A scene node: active flag, layer, tag, its Transform and its components.</summary>
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
		[NonSerialized] internal Transform m_Transform;
		[NonSerialized] internal bool m_Active, m_IsPrefab;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components) : this(name, new Transform(), true)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		internal GameObject(string name, Transform transform, bool active)
		{
			m_Name = name;
			m_Active = active;
			m_Transform = transform;
			transform.m_GameObject = this;
			m_Components.Add(transform);
			Host.Objects.Add(this);
		}

		/// <summary>Live objects in the scene (not prefabs).</summary>
		internal static IEnumerable<GameObject> SceneObjects
		{
			get { return Host.Objects.Where(g => !g.m_Destroyed && !g.transform.root.gameObject.m_IsPrefab).ToArray(); }
		}

		public Transform transform { get { return m_Transform; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_Active; } }

		/// <summary>Active itself and under active parents; a prefab never is.</summary>
		public bool activeInHierarchy
		{
			get
			{
				Transform p = m_Transform.m_Parent;
				return m_Active && (p == null ? !m_IsPrefab : p.gameObject.activeInHierarchy);
			}
		}

		/// <summary>Wakes (Awake, OnEnable) or puts to sleep (OnDisable, coroutines end) the hierarchy.</summary>
		public void SetActive(bool value)
		{
			if (m_Active == value)
				return;
			bool was = activeInHierarchy;
			m_Active = value;
			if (was != activeInHierarchy)
			{
				if (was)
					Host.Deactivate(this);
				else
					Host.Activate(this);
			}
		}

		public T GetComponent<T>() { return m_Components.OfType<T>().FirstOrDefault(); }

		public Component GetComponent(Type type) { return m_Components.FirstOrDefault(type.IsInstanceOfType); }

		public T[] GetComponents<T>() { return m_Components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

		/// <summary>Depth first, this object first; inactive objects only when asked.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			list.AddRange(go.m_Components.OfType<T>());
			foreach (Transform child in go.transform.m_Children)
				Collect(child.gameObject, includeInactive, list);
		}

		/// <summary>This object's or the nearest active parent's component.</summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.m_Parent)
				if (t.gameObject.activeInHierarchy)
					foreach (T c in t.gameObject.m_Components.OfType<T>())
						return c;
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds the [RequireComponent] types first; on an active object the new one wakes at once.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!rc.m_Type0.IsAbstract && GetComponent(rc.m_Type0) == null)
					AddComponent(rc.m_Type0);
			if (type == typeof(RectTransform))
			{
				if (!(m_Transform is RectTransform))
					m_Transform.ReplaceWith(new RectTransform());
				return m_Transform;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour mb)
				Host.Awaken(mb);
			return c;
		}

		/// <summary>Calls the named method on every MonoBehaviour of this active object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (activeInHierarchy)
				foreach (MonoBehaviour mb in m_Components.OfType<MonoBehaviour>().ToArray())
					Host.Call(mb, methodName, value, value != null);
		}
	}
}
