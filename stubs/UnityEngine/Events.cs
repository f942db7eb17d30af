// Stand-in of the Unity engine: UnityEvent, a list of listeners called in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>Listeners added at run time; like Unity's, they are not copied with the object.</summary>
	[Serializable]
	public class UnityEvent
	{
		[NonSerialized] List<UnityAction> calls;

		public void AddListener(UnityAction call)
		{
			if (calls == null)
				calls = new List<UnityAction>();
			calls.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			if (calls != null)
				calls.Remove(call);
		}

		public void RemoveAllListeners()
		{
			calls = null;
		}

		public void Invoke()
		{
			if (calls == null)
				return;
			foreach (UnityAction call in calls.ToArray())
				call();
		}
	}
}
