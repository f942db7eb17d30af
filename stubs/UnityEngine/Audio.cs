// Stand-in of the Unity engine: sound as timing only. A source plays for its clip's length on Time.time; nothing is heard.
using System;

namespace UnityEngine
{
	/// <summary>Sound data: samples per channel at a frequency; no sample data is kept.</summary>
	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }
		/// <summary>Seconds: samples / frequency.</summary>
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	/// <summary>
	/// Plays its clip from the (delayed) start for the clip's length, or for ever when it loops;
	/// Stop and Pause end it. Disabled or inactive sources do not play.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		/// <summary>0 for a flat sound, 1 for one placed in the world.</summary>
		public float spatialBlend { get; set; }

		[NonSerialized] bool playing, paused;
		[NonSerialized] float start, pausedAt;

		public bool isPlaying
		{
			get { return playing && !paused && isActiveAndEnabled && clip != null && (loop || Time.time < start + clip.length); }
		}

		public void Play() { PlayDelayed(0); }

		public void PlayDelayed(float delay)
		{
			if (!isActiveAndEnabled)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			playing = true;
			paused = false;
			start = Time.time + delay;
		}

		public void Stop()
		{
			playing = paused = false;
		}

		public void Pause()
		{
			if (paused)
				return;
			paused = true;
			pausedAt = Time.time;
		}

		public void UnPause()
		{
			if (!paused)
				return;
			paused = false;
			start += Time.time - pausedAt;
		}
	}

	/// <summary>No recording device here: a recording is a silent clip of the asked length.</summary>
	public static class Microphone
	{
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			return AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
		}

		public static void End(string deviceName) { }
	}
}
