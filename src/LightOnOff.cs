/*
 * Each mouse up on the item toggles the light, either just its SpriteRenderer or, when
 * toggleRenderer is false, the whole GameObject.
 */
using UnityEngine;

namespace Zalmera
{
	public class LightOnOff : MonoBehaviour
	{
		//Serializable fields
		public GameObject lightObj;
		public bool toggleRenderer = true;

		private void Start ()
		{
			GetComponent<PickController>().OnMouseUp += HandleMouseUp;
		}
		
		private void HandleMouseUp ()
		{
			if(toggleRenderer)
				lightObj.GetComponent<SpriteRenderer>().enabled = !lightObj.GetComponent<SpriteRenderer>().enabled;
			else
				lightObj.SetActive(!lightObj.activeSelf);
		}
	}
}
