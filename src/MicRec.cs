/*
 * Mouse down starts a 3-second, 44100 Hz recording from the default microphone into RecordedVoice
 * and swaps the on/off visuals. After 3.1 s, PlayMic ends the recording, restores the visuals and
 * plays the clip back.
 */
using UnityEngine;

namespace Zalmera
{
	public class MicRec : MonoBehaviour
	{
		public GameObject MicOn;
		public GameObject MicOff;
		public AudioSource RecordedVoice;
		private PickController pc;
		private bool isOn;
		// Use this for initialization
		private void Start () 
		{
			pc = GetComponent<PickController>();
			pc.OnMouseDown+= HandleOnMouseDown;
			pc.OnMouseUp+= HandleOnMouseUp;
		}
		
		private void HandleOnMouseDown ()
		{
			if(MicOff.activeSelf)
			{
				MicOn.SetActive(true);
				MicOff.SetActive(false);
				RecordedVoice.clip = Microphone.Start(null, false, 3, 44100);
				Invoke("PlayMic",3.1f);
			}

			else
			{
				// Pressing again while recording cancels the pending playback, ends the recording
				// and stops the source.
				CancelInvoke("PlayMic");
				Off();
				RecordedVoice.Stop();
			}

		}
		private void HandleOnMouseUp ()
		{
			
		}


		private void PlayMic()
		{
		
				Off ();
				
				RecordedVoice.Play();
			



		}

		private void Off()
		{
			MicOn.SetActive(false);
			MicOff.SetActive(true);
			Microphone.End(null);
		}
	}
}
