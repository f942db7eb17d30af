/*
 * Runs the female and male singing loops silently from start. It unmutes one of them while the
 * assigned container holds a character, and removal mutes both.
 */
using UnityEngine;
namespace Zalmera
{
	public class Mic : MonoBehaviour
	{
		public Container cont;
		private AudioController femaleVoice;
		private AudioController maleVoice;
		private void Start() {

			cont.OnReceivedObject+= HandleRecive;
			cont.OnRemovedObject+= HandleRemove;
			femaleVoice = SoundManager.Instance.Init(SoundManager.SoundType.Music, "singing_with_mic_-_fem_loop", 0, true, transform);
			femaleVoice.Play();
			maleVoice = SoundManager.Instance.Init(SoundManager.SoundType.Music, "mic_singing_male_-_loop", 0, true, transform);
			maleVoice.Play();
		
		
		}
		
		/// <summary>
		/// The received object must carry a CharController. The chosen loop stays at volume 1 until
		/// HandleRemove runs.
		/// </summary>
		private void HandleRecive (PickController pc)
		{
			// BOY and TEENBOY use the male loop; every other character type uses the female loop.
			if(pc.GetComponent<CharController>().CharType == CharController.CharacterType.BOY || pc.GetComponent<CharController>().CharType == CharController.CharacterType.TEENBOY)
			{
				maleVoice.Volume = 1;
			}
			else
			{
				femaleVoice.Volume = 1;
			}
		}

		void HandleRemove (PickController pc)
		{
			femaleVoice.Volume = 0;
			maleVoice.Volume = 0;
		}
			
		

	}
}
