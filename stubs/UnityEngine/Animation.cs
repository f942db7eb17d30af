// Stand-in of the Unity engine: animators as parameters and the last played state, with no clips.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Keeps its bool parameters and the name of the state last played; nothing moves.</summary>
	public class Animator : Behaviour
	{
		[NonSerialized] Dictionary<string, bool> bools;
		[NonSerialized] string state = "";

		public void SetBool(string name, bool value)
		{
			if (bools == null)
				bools = new Dictionary<string, bool>();
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			bool value;
			return bools != null && bools.TryGetValue(name, out value) && value;
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			state = stateName;
		}

		/// <summary>Switches state at once: no blending here.</summary>
		public void CrossFade(string stateName, float normalizedTransitionDuration)
		{
			state = stateName;
		}

		/// <summary>Recorder playback: nothing is recorded here, so these do nothing.</summary>
		public void StartPlayback() { }
		public void StopPlayback() { }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(state);
		}
	}

	/// <summary>The played state; with no clips its length is 0.</summary>
	public struct AnimatorStateInfo
	{
		readonly string name;

		internal AnimatorStateInfo(string name) { this.name = name; }

		public float length { get { return 0; } }

		public bool IsName(string name) { return this.name == name; }
	}
}
