/*
 * Plays the configured sound while the item sits in any container and stops it on removal. It also
 * turns the child particle system's GameObject on and off with it; that system is found even if it
 * starts inactive.
 */
using UnityEngine;
namespace Zalmera
{
	public class PickPlaySound : MonoBehaviour 
	{
		public SoundManager.SoundType soundType;
		public string soundName = string.Empty;
		public bool loop = true;
		public AudioController ac;
		private ParticleSystem ps;
		
		
		private void Start () 
		{
			GetComponent<PickController>().OnWasAccepted += handleWasAccepted;
			GetComponent<PickController>().OnWasRemoved += handleWasRemoved;
			ps = GetComponentInChildren<ParticleSystem>(true);
			ac = SoundManager.Instance.Init(soundType, soundName, 1, true, transform);
			// Init is passed true for looping, so the inspector's loop value overrides it here.
			ac.Loop = loop;
		}

		private void handleWasAccepted(Container cnt)
		{
			if(ps)
			{
				ps.gameObject.SetActive(true);
			}
			ac.Play();
		}
		private void handleWasRemoved(Container cnt)
		{
			if(ps)
			{
				ps.gameObject.SetActive(false);
			}
			ac.Stop();
		}
	}
}
