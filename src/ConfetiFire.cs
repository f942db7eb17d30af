/*
 * Each mouse down flips isOn. Turning on starts the ParticleSystemOnOff effect on each of the two
 * transforms only if its world x is strictly between 60 and 100. Turning off stops both effects
 * whatever their position, so an effect that was skipped still gets a stop call.
 */
using UnityEngine;
using Zalmera;

namespace Zalmera {
public class ConfetiFire : MonoBehaviour {


	PickController pc;
	bool isOn;
	public Transform checkIfInRoom, checkIfInRoom2;

	void Start () 
	{
		pc = GetComponent<PickController>();
		pc.OnMouseDown += HandleOnMouseDown;
	}
	
	void HandleOnMouseDown()
	{
		isOn = !isOn;
		if (isOn)
		{
			if (checkIfInRoom.transform.position.x < 100)
			{
				if (checkIfInRoom.transform.position.x > 60)
				{
					checkIfInRoom.GetComponent<ParticleSystemOnOff>().StartEffect(true);
				}
			}
			if (checkIfInRoom2.transform.position.x < 100)
			{
				if (checkIfInRoom2.transform.position.x > 60)
				{
					checkIfInRoom2.GetComponent<ParticleSystemOnOff>().StartEffect(true);
				}
			} 
		}
		else
		{
			checkIfInRoom.GetComponent<ParticleSystemOnOff>().StartEffect(false);
			checkIfInRoom2.GetComponent<ParticleSystemOnOff>().StartEffect(false);
		}
	}
}

}
