/*
 * Creates a looping effect sound for the item. StartEffect plays or stops it together with the
 * particle emission on the second child. While the item sits in a container under a character, it
 * listens to that character's visibility object and replays the sound each time the character
 * becomes visible. Mouse up only refreshes the stored position after a move of more than 0.5
 * units.
 */
using UnityEngine;
namespace Zalmera
{
	public class ParticleSystemOnOff : MonoBehaviour 
	{
		private Vector3 lastPoz;
		private AudioController ac;
		public AudioClip sound;
		private PickController pc;
		
		private void Start () 
		{
			pc = GetComponent<PickController>();
			pc.OnMouseUp+= handleMouseUp;
			pc.OnWasAccepted+=HandleWasAccepted;
			pc.OnWasRemoved += HandleWasRemoved;
			pc.OnWasDescarded += HandleWasRemoved;
			lastPoz = transform.position;
			// If no clip is assigned, the "nosound" name is passed instead.
			ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, sound? sound.name : "nosound", 1, true, transform);
		}

		private void handleMouseUp()
		{
			if(Vector3.Distance(lastPoz, transform.position) > 0.5f)
			{
				lastPoz = transform.position;
				return;
			}
		}

		void HandleWasAccepted (Container con)
		{
			if(con.GetComponentInParent<CharController>() != null)
				{
				con.GetComponentInParent<CharController>().visibilityObject.GetComponent<Visibiliti>().OnVisibility += HandleVisibility;
			}
		}
		
		void HandleWasRemoved (Container con)
		{
			if(con.GetComponentInParent<CharController>() != null)
				{
				con.GetComponentInParent<CharController>().visibilityObject.GetComponent<Visibiliti>().OnVisibility -= HandleVisibility;
			}
		}
		
		void HandleVisibility (bool visible)
		{
			if(visible)
				ac.Play();
		}

		public void StartEffect(bool start)
		{
			transform.GetChild(1).GetComponent<ParticleSystem>().enableEmission = start;
			if(start)
				ac.Play();
			else
				ac.Stop();
		}
	}	
}
