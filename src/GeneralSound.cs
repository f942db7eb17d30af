/*
 * Keeps a looping music track under the item, muted, and makes it audible while the item sits in a
 * character's instrument or right-hand slot or in a Null-tagged container. While the item is held
 * there, the source is detached into world space at the character's position. The character's
 * drag, mouse-up and visibility events and the menu's move event then adjust the source's
 * parenting, its volume and the wasHidden flag. Removal or discard mutes the track, parents it
 * back under the item and unsubscribes the handlers attached on acceptance.
 */
using UnityEngine;

namespace Zalmera
{
	public class GeneralSound : MonoBehaviour
	{
		private PickController pc;
		private PickController charPC;
		public Container prvCont;
		public AudioController ac;
		public AudioClip audioClip;
		public bool isException;
		private bool wasHidden;
		
		private void Start() 
		{
			pc = GetComponent<PickController>();
			pc.OnWasAccepted += HandleAccepted;
			pc.OnWasRemoved += HandleRemoved;
			// Starting at volume 0 while already playing means later code only changes volume and
			// never starts playback.
			ac = SoundManager.Instance.Init(SoundManager.SoundType.Music, audioClip.name, 0, true, transform);
			ac.Play();
		}

		private void HandleAccepted(Container cont)
		{

			// Exception items only record the character and container. They get no volume or event
			// wiring, and HandleRemoved ignores them.
			if(isException)
			{
				if(cont.tagName == TagName.CharInstrument || cont.tagName == TagName.CharHandR || cont.tagName == TagName.Null)
					if(ac != null)
					{
						charPC = cont.transform.parent.GetComponent<PickController>();
						prvCont = cont;
					}
				return;
			}

			if(cont.tagName == TagName.CharInstrument || cont.tagName == TagName.CharHandR || cont.tagName == TagName.Null)
			{
				if(ac != null)
				{
					ac.Volume = 1f;
					ac.transform.SetParent(null);
					charPC = cont.transform.parent.GetComponent<PickController>();
					// Using the camera's z places the detached source on the camera's depth plane
					// at the character's x and y.
					ac.transform.position = new Vector3(charPC.transform.position.x, charPC.transform.position.y, Camera.main.transform.position.z);


					charPC.OnMouseDrag += HandleOnCharDragged;
					charPC.OnMouseUp += HandleOnCharUp;

					charPC.GetComponent<CharController>().visibilityObject.GetComponent<Visibiliti>().OnVisibility += HandleOnVis;
					MenuCanvas.Instance.MovedOnMenu+= HandleMovedOnMenu;

					prvCont = cont;
					prvCont.OnDiscardObject += HandleOnDiscardItem;
				}
			}
		}

		void HandleMovedOnMenu (GameObject go)
		{
			// Mutes only when the moved object is this item's character and wasHidden is set by a
			// drag or by hiding.
			if(go ==  charPC.gameObject && wasHidden)
			{
				ac.transform.SetParent(null);
				ac.Volume = 0f;
			}


		}


		/// <summary>
		/// Performs the same teardown as HandleRemoved, but null-checks charPC and prvCont before
		/// unsubscribing from them.
		/// </summary>
		void HandleOnDiscardItem (PickController pc)
		{
			ac.Volume = 0f;
			ac.transform.SetParent(transform);
			ac.transform.position = Vector3.zero;

			if(charPC != null)
			{
				charPC.OnMouseDrag -= HandleOnCharDragged;
				charPC.OnMouseUp -= HandleOnCharUp;
				MenuCanvas.Instance.MovedOnMenu -= HandleMovedOnMenu;
				charPC.GetComponent<CharController>().visibilityObject.GetComponent<Visibiliti>().OnVisibility -= HandleOnVis;
			}
			
			charPC = null;

			if(prvCont != null)
			{
				prvCont.OnDiscardObject -= HandleOnDiscardItem;
			}


			prvCont = null;
		}

		private void HandleRemoved(Container cont)
		{
			if(isException)
				return;

			if(cont.tagName == TagName.CharInstrument  || cont.tagName == TagName.CharHandR || cont.tagName == TagName.Null)
			{
				if(ac != null)
				{
					ac.Volume = 0f;
					ac.transform.SetParent(transform);
					ac.transform.position = Vector3.zero;

					charPC.OnMouseDrag -= HandleOnCharDragged;
					charPC.OnMouseUp -= HandleOnCharUp;

					charPC.GetComponent<CharController>().visibilityObject.GetComponent<Visibiliti>().OnVisibility -= HandleOnVis;
					MenuCanvas.Instance.MovedOnMenu -= HandleMovedOnMenu;
					prvCont.OnDiscardObject -= HandleOnDiscardItem;

					charPC = null;
					prvCont = null;
				}
			}

		}
			

		void HandleOnCharUp ()
		{
			if(charPC!=null)
			{
				// Clearing wasHidden 0.1 s after release leaves a short window in which moving the
				// character onto the menu still mutes the track.
				Invoke("ClearWasHidden",0.1f);
			}
		}

		void ClearWasHidden()
		{
			wasHidden = false;
		}

		/// <summary>
		/// While the character is dragged, the source is moved to the character's position but
		/// parented back under the item at full volume.
		/// </summary>
		void HandleOnCharDragged ()
		{
			if(charPC!=null)
			{
				wasHidden = true;
				ac.transform.position = new Vector3(charPC.transform.position.x, charPC.transform.position.y, Camera.main.transform.position.z);
				ac.transform.SetParent(transform);
				ac.Volume = 1;
			}
		}

		/// <summary>
		/// When hidden, the source is detached from the item; when visible again, it is parented
		/// back under the item.
		/// </summary>
		void HandleOnVis (bool visible)
		{
			if(!visible)
			{
				ac.transform.SetParent(null);
				wasHidden = true;
			}
			else
			{
				wasHidden = false;
				ac.transform.SetParent(transform);
			}

		}
	}	
}
