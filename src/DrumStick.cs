/*
 * Tracks whether this drum stick sits in a container, tilting it 120 degrees in the left hand and
 * -120 otherwise. It asks the shared Drum to play only when the drum and the partner stick are
 * also accepted.
 */
namespace Zalmera
{
using UnityEngine;
	
public class DrumStick : MonoBehaviour 
{
	public Drum drum;
	public DrumStick stick;
	public bool accepted;
	
	// Use this for initialization
	void Start () 
	{
       
        GetComponent<PickController>().OnWasAccepted += handleWasAccepted; 
        GetComponent<PickController>().OnWasRemoved += handleWasRemoved;
        GetComponent<PickController>().OnGround += handleOnGround;
        // A stick lying on the ground is kept at 90 degrees; handleOnGround reapplies this on each
        // ground contact.
        transform.rotation = Quaternion.Euler(new Vector3(0,0,90));
	}

    void handleOnGround(Collider2D col)
    {
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
    }
	
	void handleWasAccepted(Container cnt)
	{
		accepted = true;

        if(cnt.tagName == TagName.CharHandL){
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 120));
        }
        else
        {
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -120));
        }

		if(drum.accepted && stick.accepted) drum.playSound();
		else drum.stopSound();
	}
	
	void handleWasRemoved(Container cnt)
	{
		accepted = false;
         transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		drum.stopSound();
	}
}
}
