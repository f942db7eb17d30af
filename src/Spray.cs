/*
 * Paints graffiti when the can is dragged onto a GrafitiWall container and held still there. The
 * first frame over the wall freezes the can and schedules MakeGraf in 0.3 s. Moving, leaving the
 * wall or releasing the mouse cancels that call. MakeGraf plays the particles and sounds, spawns
 * the graffiti at the can's position and blocks further painting for wait seconds.
 */
using UnityEngine;
namespace Zalmera
{
	public class Spray : MonoBehaviour
	{
		public GameObject grafiti;
		public float dist = 3f;
		public float wait = 3f;
		public AudioClip spraySound;
		public ParticleSystem sprayParticle;
		private float time;
		private Vector3 lastPoz;
		public bool freezed;
		private bool painted;
		private void Start()
		{
			GetComponent<PickController>().OnMouseDragCollHit += handleMouseDrag;
			GetComponent<PickController>().OnMouseDragNoCollHit += HandleNoHit;
			GetComponent<PickController>().OnMouseUp += HandleMouseUp;
			lastPoz = transform.position;
		}

		private void HandleNoHit ()
		{
			if(freezed)
			{
				freezed = false;
				CancelInvoke("MakeGraf");
				// unfreeze
			}
		}

		void HandleMouseUp ()
		{
			CancelInvoke("MakeGraf");
		}

		private void handleMouseDrag(Container cnt)
		{
			if(cnt.tagName == TagName.GrafitiWall)
			{
				if(!freezed)
				{
					freezed = true;
					lastPoz = transform.position;
					if(!painted)
						Invoke("MakeGraf", 0.3f);
				}
				else
				{
					// When the can is still over the wall, hasn't moved and hasn't painted yet,
					// the paint call is scheduled again.
					if( lastPoz == transform.position && !painted)
						Invoke("MakeGraf", 0.3f);
					
				}

				// Any movement resets the reference position, so the can must stay still for
				// another 0.3 s before it paints.
				if(freezed && transform.position != lastPoz)
				{
					lastPoz = transform.position;
					CancelInvoke("MakeGraf");
				}
			}

		
		}
		private void MakeGraf()
		{
			sprayParticle.Play();
			painted = true;
			CancelInvoke("MakeGraf");

			SoundManager.Instance.Play(SoundManager.SoundType.Effect, spraySound ? spraySound.name : "noSound",1.0f, false, false, true);
			GameObject obj = Instantiate(grafiti);
			obj.transform.position = transform.position;
			lastPoz = transform.position;
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "spray",1.0f, false, false, true);
			Invoke("waitForNextPaint",wait);
		}



		private void waitForNextPaint()
		{
			painted = false;	

		}
	}	
}
