using UnityEngine;
namespace Zalmera
{
	/// <summary>
	/// Both voice loops run muted from Start; a received character unmutes one, and removal mutes
	/// both.
	/// </summary>
	public class Mic : MonoBehaviour
	{
		public Container cont;
		private AudioController ac1;
		private AudioController ac2;
		private void Start() {

			cont.OnReceivedObject+= HandleRecive;
			cont.OnRemovedObject+= HandleRemove;
			ac1 = SoundManager.Instance.Init(SoundManager.SoundType.Music, "singing_with_mic_-_fem_loop", 0, true, transform);
			ac1.Play();
			ac2 = SoundManager.Instance.Init(SoundManager.SoundType.Music, "mic_singing_male_-_loop", 0, true, transform);
			ac2.Play();
		
		
		}
		
		private void HandleRecive (PickController pc)
		{
			// BOY and TEENBOY use the male loop; every other character type uses the female loop.
			if(pc.GetComponent<CharController>().CharType == CharController.CharacterType.BOY || pc.GetComponent<CharController>().CharType == CharController.CharacterType.TEENBOY)
			{
				ac2.Volume = 1;
			}
			else
			{
				ac1.Volume = 1;
			}
		}

		void HandleRemove (PickController pc)
		{
			ac1.Volume = 0;
			ac2.Volume = 0;
		}
			
		

	}
}
