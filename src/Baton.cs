/*
 * Animates a baton held by a character. Placing it in a container switches its isOn animation on,
 * and it stays tied to the holding container's discard event and the character's visibility until
 * it is removed.
 */
namespace Zalmera
{
using UnityEngine;

public class Baton : MonoBehaviour 
{
	public float rotation = 90;
	
	private Visibiliti vsb;

	private Animator anim;

    private Container co;

	// Use this for initialization
	void Start () 
	{

		anim = GetComponent<Animator>();
		
		GetComponent<PickController>().OnWasAccepted += handleWasAccepted;
		
		GetComponent<PickController>().OnWasRemoved += handleWasRemoved;

        GetComponent<PickController>().OnGround += handleOnGround;

        // Sets the z rotation from the inspector value; handleOnGround restores it each time the
        // baton lands.
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotation));
	}
	
	void handleOnGround(Collider2D col)
	{
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotation));
	}
	
	void handleWasAccepted(Container cnt)
	{
		anim.SetBool("isOn",true);

        co = cnt;
        co.OnDiscardObject += HandleOnDiscard;

		// The visibility source is found through the container's parent CharController, so the
		// container must sit under a character.
		vsb = cnt.transform.parent.GetComponent<CharController>().visibilityObject.GetComponent<Visibiliti>();
		vsb.OnVisibility += OnVisible;
	}

    void HandleOnDiscard(PickController pc)
    {
        anim.SetBool("isOn", false);
        co.OnDiscardObject -= HandleOnDiscard;
        co = null;
    }

	void OnVisible(bool visible)
	{
		if(visible)
		{
			anim.SetBool("isOn",true);
		}
	}
	
	void handleWasRemoved(Container cnt)
	{
		// Undoes the visibility and discard subscriptions made in handleWasAccepted and turns the
		// animation off.
		vsb.OnVisibility -= OnVisible;
		vsb = null;
		anim.SetBool("isOn",false);

        if (co != null)
        {
            co.OnDiscardObject -= HandleOnDiscard;
        }
	}

    public void Play()
    {
        anim.SetBool("isOn", true);
    }

}
}
