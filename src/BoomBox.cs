/*
 * Plays a CD that is put into this box's Container. On receive, the box turns off the CD's
 * collider, plays a load effect and starts the CD's own track. It then slides the CD up and right
 * over one second, stops the speaker animator's playback and turns the collider back on. On
 * removal, the box restarts the animator playback and plays an eject effect.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
	public class BoomBox : MonoBehaviour
	{
		public Animator speackerAnim;

		/// <summary>
		/// Both events come from a Container on this same GameObject, so that component must sit
		/// beside this one.
		/// </summary>
		private void Start() 
		{
			GetComponent<Container>().OnReceivedObject+= handleOnRecieve;
			GetComponent<Container>().OnRemovedObject+= handleOnRemove;

			speackerAnim.StartPlayback();
		}

		private void handleOnRemove(PickController pc)
		{
			speackerAnim.StartPlayback();
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "eject cd from tape", 1, false, false, true);
		}
		private void handleOnRecieve(PickController pc)
		{
			// The collider stays off until the slide ends, so the CD can't be grabbed while it is
			// moving.
			pc.GetComponent<BoxCollider2D>().enabled = false;
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "load cd into tape", 1, false, false, true);
			pc.GetComponent<CD>().playCD();
			StopCoroutine("IhandleOnRecieve");
			StartCoroutine(IhandleOnRecieve(pc));
		}
		private IEnumerator IhandleOnRecieve(PickController pc)
		{
			float counter = 0f;
			float startX = pc.transform.localPosition.x;
			float startY = pc.transform.localPosition.y;

			while(counter < 1f)
			{
				// Lerping from the fixed start values makes the final offset exactly (0.1, 0.15)
				// at any frame rate.
				counter = Mathf.Clamp(counter + Time.deltaTime, 0f,1f);
				pc.transform.localPosition = new Vector3(Mathf.Lerp(startX, startX + 0.1f, counter), Mathf.Lerp(startY, startY + 0.15f, counter), pc.transform.localPosition.z);
				yield return null;
			}
			speackerAnim.StopPlayback();
			pc.GetComponent<BoxCollider2D>().enabled = true;
		}
	}	
}
