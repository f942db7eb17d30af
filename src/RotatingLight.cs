/*
 * Toggles the lights object on each click, starting with it off. A release more than 0.5 units
 * from the stored position is treated as a move and only updates that position.
 */
using UnityEngine;

namespace Zalmera
{
	public class RotatingLight : MonoBehaviour
	{
		//Serializable fields
		public GameObject lights;
		
		//private fields
		private bool isOpen;
		private Vector3 lastPoz;

		private void Start ()
		{
			GetComponent<PickController>().OnMouseUp += handleOnMouseUp;
			lights.SetActive(false);
			lastPoz = transform.position;
		}
		
		private void handleOnMouseUp()
		{
			if(Vector3.Distance(lastPoz, transform.position) > 0.5f)
			{
				lastPoz = transform.position;
				return;
			}
			
			
			isOpen = !isOpen;
			
			lights.SetActive(isOpen);
		}
	}
}
