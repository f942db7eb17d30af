/*
 * Swaps the child sprite to glow and tilts the stick when it is placed in a Null-tagged container
 * (-15°) or a right-hand slot (15°). Removal from any container restores the default sprite, and
 * mouse down rotates the stick to 270°.
 */
using UnityEngine;

namespace Zalmera
{
	public class GlowStick : MonoBehaviour
	{
		public Sprite glow;
		public Sprite defaultSprite;

		private void Start()
		{
			GetComponent<PickController>().OnWasAccepted += handleWasAccepted;
			GetComponent<PickController>().OnWasRemoved += handleWasRemoved;
			GetComponent<PickController>().OnMouseDown += handleMouseDown;
		}
		private void handleMouseDown ()
		{
			transform.rotation = Quaternion.Euler(new Vector3(0f,0f,270f));
		}

		private void handleWasAccepted(Container cnt)
		{
			// Other container tags leave the sprite and rotation unchanged.
			if(cnt.tagName == TagName.Null)
			{
				GetComponentInChildren<SpriteRenderer>().sprite = glow;
				transform.rotation = Quaternion.Euler(new Vector3(0f,0f,-15f));
			}
			else if(cnt.tagName == TagName.CharHandR)
			{
				GetComponentInChildren<SpriteRenderer>().sprite = glow;
				transform.rotation = Quaternion.Euler(new Vector3(0f,0f,15f));
			}

		}
		private void handleWasRemoved(Container cnt)
		{
			GetComponentInChildren<SpriteRenderer>().sprite = defaultSprite;
		}
	}	
}
