// Stand-in of the Unity engine: UnityEvent. Its listeners are set in the editor, which the stand-in has not, and nothing adds one at run time.
using System;

namespace UnityEngine.Events
{
	/// <summary>An event with no listeners: Invoke calls nothing.</summary>
	[Serializable]
	public class UnityEvent
	{
		public void Invoke()
		{
		}
	}
}
