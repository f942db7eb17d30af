// Stand-in of the Unity engine: MonoBehaviour (coroutines, Invoke) and the yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// A game script. The host sends it Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable
	/// and OnDestroy by name, and runs its coroutines and Invokes.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_Awoken, m_OnEnabled, m_Started;

		/// <summary>Runs the routine to its first yield now; it ends when the object is deactivated.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

		/// <summary>Started by name, so StopCoroutine(methodName) can stop it.</summary>
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			return StartCoroutine((IEnumerator)Host.Call(this, methodName, value, value != null), methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			if (routine == null)
				return null;
			var c = new Coroutine { m_Owner = this, m_Method = methodName, m_Routine = routine };
			Host.Coroutines.Add(c);
			Host.Advance(c);
			return c;
		}

		/// <summary>Stops only the coroutines that were started by this name.</summary>
		public void StopCoroutine(string methodName) { Host.StopCoroutines(this, methodName); }

		public void StopCoroutine(Coroutine routine) { Host.Finish(routine); }

		public void StopAllCoroutines() { Host.StopCoroutines(this, null); }

		/// <summary>Calls the named method after time seconds.</summary>
		public void Invoke(string methodName, float time) { Host.Invokes.Add(new Host.Invocation { Owner = this, Method = methodName, Due = Host.Now + time }); }

		public void CancelInvoke(string methodName) { Host.Invokes.RemoveAll(i => i.Owner == this && i.Method == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	/// <summary>A running coroutine: its routine and the frame, time or end of frame it waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_Method;
		internal IEnumerator m_Routine;
		internal bool m_Done, m_EndOfFrame;
		internal int m_Frame;
		internal double m_Until;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
