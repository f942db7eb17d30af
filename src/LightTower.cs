/*
 * Clicks cycle through four states: lights1 turns on, then lights2, then lights3, and the fourth
 * click turns all three off.
 */
using UnityEngine;

namespace Zalmera
{
	public class LightTower : MonoBehaviour
	{
		//Serializable fields
		public GameObject lights1;
		public GameObject lights2;
		public GameObject lights3;
		
		//private fields
		private int clicks;
		private bool isOn;
		private Vector3 lastPos;

		private void Start ()
		{
			GetComponent<PickController>().OnMouseUp += handleOnMouseUp;
			lastPos = transform.position;
		}
		
		private void handleOnMouseUp()
		{
			// A release more than 0.5 units from the stored position counts as a drag. It only
			// stores the new position and doesn't advance clicks.
			if(Vector3.Distance(lastPos, transform.position) > 0.5f)
			{
				lastPos = transform.position;
				return;
			}
			
			if(clicks == 0)
			{
				lights1.SetActive(true);
			}
			else if(clicks == 1)
			{
				lights2.SetActive(true);
			}
			else if(clicks == 2)
			{
				lights3.SetActive(true);
			}
			else if(clicks == 3)
			{
				lights1.SetActive(false);
				lights2.SetActive(false);
				lights3.SetActive(false);
			
			}
			clicks++;
			if(clicks == 4)
			{
				clicks = 0;
			}
			
		}
	}
}
