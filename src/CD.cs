/*
 * At start, creates a looping music controller for soundName with a one-second delay. playCD plays
 * it, and removing the CD from a container stops it.
 */
using UnityEngine;

namespace Zalmera
{
	public class CD : MonoBehaviour
	{
		public string soundName = string.Empty;
		private AudioController ac;

		private void Start()
		{
			GetComponent<PickController>().OnWasRemoved += handleWasRemoved;
			ac = SoundManager.Instance.Init(SoundManager.SoundType.Music, soundName, 1, true, transform);
			ac.Delay = 1;
		}


		public void playCD()
		{
			ac.Play();
		}
		private void handleWasRemoved(Container cnt)
		{
			ac.Stop();
		}
	}	
}
