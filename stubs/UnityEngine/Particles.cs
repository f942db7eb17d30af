// Stand-in of the Unity engine: particle systems as a play switch and an emission switch, no particles.
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		[NonSerialized] bool playing;

		/// <summary>Whether new particles are emitted while playing.</summary>
		public bool enableEmission { get; set; } = true;
		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	/// <summary>Draws the particles of the system on its object.</summary>
	public class ParticleSystemRenderer : Renderer
	{
	}
}
