// Stand-in of the Unity engine: the player loop, driven by the example and the tests through this host API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives the engine: frames, the pointer, prefabs, scenes and PlayerPrefs' file. Exceptions
	/// thrown inside engine messages, coroutines and Invokes are logged and collected in Exceptions.
	/// </summary>
	public static partial class Host
	{
		internal sealed class Invocation
		{
			public MonoBehaviour Owner;
			public string Method;
			public double Due;
		}

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> Invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
		static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> s_Methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static double Now;
		internal static int Frame, ActiveScene = -1;
		static int s_PendingScene = -1;
		static bool s_InFrame, s_EndPhase, s_Building, s_PrevDown;
		internal static Vector2 Pointer;
		internal static bool PointerDown, DownEdge, UpEdge;
		static string s_PrefsPath = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt";

		/// <summary>Seconds per frame (Time.deltaTime).</summary>
		public static float FrameTime = 1f / 60f;

		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>PlayerPrefs' file; setting it drops the cached prefs.</summary>
		public static string PrefsPath
		{
			get { return s_PrefsPath; }
			set { s_PrefsPath = value; PlayerPrefs.Forget(); }
		}

		/// <summary>Drops every object, prefab and scene; time 0, pointer up, prefs reread from the file.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components)
					c.m_Destroyed = true;
			}
			Objects.Clear();
			Coroutines.Clear();
			Invokes.Clear();
			s_Destroys.Clear();
			GuiText.Clear();
			s_Scenes.Clear();
			Exceptions.Clear();
			Now = 0;
			Frame = 0;
			ActiveScene = s_PendingScene = -1;
			FrameTime = 1f / 60f;
			s_InFrame = s_EndPhase = s_Building = s_PrevDown = PointerDown = DownEdge = UpEdge = false;
			Pointer = Vector2.zero;
			Screen.width = 1280;
			Screen.height = 720;
			PlayerPrefs.Forget();
		}

		/// <summary>Pointer in screen pixels and its button; a press or release shows in the next frame.</summary>
		public static void SetPointer(Vector2 screenPixels, bool down)
		{
			Pointer = screenPixels;
			PointerDown = down;
		}

		/// <summary>Pointer at a world point, through Camera.main.</summary>
		public static void SetPointerWorld(Vector2 world, bool down)
		{
			SetPointer(Camera.main.WorldToScreenPoint(world), down);
		}

		/// <summary>
		/// Takes root (built inactive, so nothing woke) out of the scene as a prefab: never updated, not
		/// found by physics or Find; Instantiate of it gives an active clone.
		/// </summary>
		public static GameObject MakePrefab(GameObject root)
		{
			root.transform.SetParent(null, true);
			root.SetActive(false);
			root.m_IsPrefab = true;
			root.m_Active = true;
			return root;
		}

		/// <summary>A scene that SceneManager.LoadScene builds by calling build; its build index is its order.</summary>
		public static void RegisterScene(string name, Action build)
		{
			s_Scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		internal static string SceneName(int index) { return index < 0 ? "" : s_Scenes[index].Key; }

		internal static void LoadScene(string name) { LoadScene(s_Scenes.FindIndex(s => s.Key == name), name); }

		/// <summary>At the end of the current frame when called in a frame, else at once.</summary>
		internal static void LoadScene(int index, string label = null)
		{
			if (index < 0 || index >= s_Scenes.Count)
				Debug.LogError("Scene '" + (label ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
			else if (s_InFrame)
				s_PendingScene = index;
			else
				LoadNow(index);
		}

		/// <summary>Destroys every scene object, builds the scene, then wakes it.</summary>
		static void LoadNow(int index)
		{
			foreach (GameObject go in Objects.ToArray())
				if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_IsPrefab)
					DestroyNow(go);
			ActiveScene = index;
			s_Building = true;
			try
			{
				s_Scenes[index].Value();
			}
			finally
			{
				s_Building = false;
			}
			foreach (GameObject go in Objects.ToArray())
				if (!go.m_Destroyed && go.transform.m_Parent == null && go.activeInHierarchy)
					Activate(go);
		}

		public static void Run(float seconds)
		{
			Step((int)Math.Ceiling(seconds / FrameTime - 1e-4));
		}

		/// <summary>
		/// One frame: Start, Update, Invokes, coroutines, destroys, renderer visibility,
		/// OnGUI, end-of-frame coroutines, destroys, then a pending scene load.
		/// </summary>
		public static void Step(int frames = 1)
		{
			for (int n = 0; n < frames; n++)
			{
				Frame++;
				Now += FrameTime;
				s_InFrame = true;
				s_EndPhase = false;
				DownEdge = PointerDown && !s_PrevDown;
				UpEdge = !PointerDown && s_PrevDown;
				s_PrevDown = PointerDown;
				MonoBehaviour[] all = Behaviours();
				foreach (MonoBehaviour mb in all)
				{
					if (mb.m_OnEnabled && !mb.m_Started)
					{
						mb.m_Started = true;
						if (Call(mb, "Start") is IEnumerator routine)
							mb.StartCoroutine(routine);
					}
				}
				Send(all, "Update");
				foreach (Invocation inv in Invokes.ToArray())
				{
					if (inv.Due > Now + 1e-6 || !Invokes.Remove(inv) || inv.Owner.m_Destroyed)
						continue;
					Call(inv.Owner, inv.Method);
				}
				RunCoroutines(false);
				RunDestroys();
				UpdateVisibility();
				Send(Behaviours(), "OnGUI");
				s_EndPhase = true;
				RunCoroutines(true);
				RunDestroys();
				s_InFrame = false;
				if (s_PendingScene >= 0)
				{
					int scene = s_PendingScene;
					s_PendingScene = -1;
					LoadNow(scene);
				}
			}
		}

		static MonoBehaviour[] Behaviours()
		{
			return Objects.ToArray().SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToArray();
		}

		static void Send(MonoBehaviour[] list, string message)
		{
			foreach (MonoBehaviour mb in list)
				if (mb.m_OnEnabled && mb.m_Started)
					Call(mb, message);
		}

		/// <summary>Each enabled renderer on an active object, against Camera.main's view rectangle.</summary>
		static void UpdateVisibility()
		{
			Camera cam = Camera.main;
			foreach (GameObject go in GameObject.SceneObjects)
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Renderer r in go.m_Components.OfType<Renderer>().ToArray())
				{
					if (!r.enabled)
						continue;
					bool visible = cam != null && cam.Sees(r.bounds);
					if (visible == r.isVisible)
						continue;
					r.isVisible = visible;
					go.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible");
				}
			}
		}

		/// <summary>Finds an instance method by name (any access, base classes too): no parameter, or one when withArg.</summary>
		static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			if (!s_Methods.TryGetValue((type, name, withArg), out MethodInfo found))
			{
				for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= (withArg ? 1 : 0))
						.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
				s_Methods[(type, name, withArg)] = found;
			}
			return found;
		}

		/// <summary>Calls a message on mb; an exception is logged and collected, as Unity does.</summary>
		internal static object Call(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, withArg);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (Exception e)
			{
				Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
				return null;
			}
		}

		/// <summary>Awake once, then OnEnable, for a behaviour of an active object (not while a scene builds).</summary>
		internal static void Awaken(MonoBehaviour mb)
		{
			if (s_Building || mb.m_Destroyed || !mb.gameObject.activeInHierarchy)
				return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.m_OnEnabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.m_OnEnabled = true;
				Call(mb, "OnEnable");
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.enabled)
				Awaken(mb);
			else if (mb.m_OnEnabled)
			{
				mb.m_OnEnabled = false;
				Call(mb, "OnDisable");
			}
		}

		/// <summary>go has just become active in the hierarchy: wake it and its active children.</summary>
		internal static void Activate(GameObject go)
		{
			foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToArray())
				Awaken(mb);
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.gameObject.activeInHierarchy)
					Activate(child.gameObject);
		}

		/// <summary>go has just left the active hierarchy: OnDisable, and its coroutines end.</summary>
		internal static void Deactivate(GameObject go)
		{
			foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToArray())
			{
				StopCoroutines(mb, null);
				if (mb.m_OnEnabled)
				{
					mb.m_OnEnabled = false;
					Call(mb, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.gameObject.m_Active)
					Deactivate(child.gameObject);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string method)
		{
			foreach (Coroutine c in Coroutines.ToArray())
				if (ReferenceEquals(c.m_Owner, owner) && (method == null || c.m_Method == method))
					Finish(c);
		}

		internal static void Finish(Coroutine c)
		{
			c.m_Done = true;
			Coroutines.Remove(c);
		}

		/// <summary>Runs the coroutine to its next yield and notes what it waits for (null: the next frame).</summary>
		internal static void Advance(Coroutine c)
		{
			bool more;
			try
			{
				more = c.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
				Finish(c);
			if (c.m_Done)
				return;
			object y = c.m_Routine.Current;
			c.m_Frame = Frame + 1;
			c.m_EndOfFrame = y is WaitForEndOfFrame;
			c.m_Until = y is WaitForSeconds w ? Now + w.m_Seconds : 0;
			if (c.m_EndOfFrame && s_InFrame && !s_EndPhase)
				c.m_Frame = Frame;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in Coroutines.ToArray())
			{
				if (c.m_Done || c.m_EndOfFrame != endOfFrame || c.m_Frame > Frame)
					continue;
				if (c.m_Owner.m_Destroyed)
					Finish(c);
				else if (c.m_Until <= Now + 1e-6)
					Advance(c);
			}
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			if ((object)obj != null)
				s_Destroys.Add(new KeyValuePair<Object, double>(obj, Now + t));
		}

		static void RunDestroys()
		{
			foreach (var d in s_Destroys.ToArray())
			{
				if (d.Value > Now + 1e-6)
					continue;
				s_Destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		/// <summary>OnDisable then OnDestroy; a GameObject takes its children along.</summary>
		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.m_Destroyed || obj is Transform)
				return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy)
					Deactivate(go);
				go.transform.m_Parent?.m_Children.Remove(go.transform);
				DestroyTree(go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb, null);
					if (mb.m_OnEnabled)
					{
						mb.m_OnEnabled = false;
						Call(mb, "OnDisable");
					}
					if (mb.m_Awoken)
						Call(mb, "OnDestroy");
				}
				c.gameObject.m_Components.Remove(c);
				c.m_Destroyed = true;
			}
			else
				obj.m_Destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToArray())
			{
				StopCoroutines(mb, null);
				if (mb.m_Awoken)
					Call(mb, "OnDestroy");
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				DestroyTree(child.gameObject);
			foreach (Component c in go.m_Components)
				c.m_Destroyed = true;
			go.m_Destroyed = true;
			Objects.Remove(go);
		}
	}
}
