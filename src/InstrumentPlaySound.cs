/*
 * Starts a looping music track at volume 0 and unmutes it while the assigned container holds an
 * object, muting it again on removal.
 */
using UnityEngine;
namespace Zalmera
{
	public class InstrumentPlaySound : MonoBehaviour
	{

		public string soundName;
		private bool isOn;
		private AudioController ac;
		public Container cont;
		// Use this for initialization
		void Start () 
		{
			ac = SoundManager.Instance.Init(SoundManager.SoundType.Music, soundName, 0, true, transform);
			ac.Play();
			cont.OnReceivedObject += HandleRec;
			cont.OnRemovedObject += HandleRem;
		}
		
		void HandleRec (PickController pc)
		{
			ac.Volume = 1;
		}
		void HandleRem (PickController pc)
		{	
			ac.Volume = 0;
			
		}
	}
}
