/*
 * Drives a held trumpet's particle emission and its pose in a character's hand, including an
 * offset when the character sits in a SittingArea. Acceptance subscribes to the holding
 * character's PickController (the container's parent) for placement and drag events, and to the
 * container's discard event; removal and discard unsubscribe. co keeps the container between these
 * calls, and wasOver lets a drag leaving the sitting area reset the offset once.
 */
namespace Zalmera
{
using UnityEngine;

public class GreenTrump : MonoBehaviour 
{
	private CharController OverChar;

	private PickController onPc;

	public ParticleSystem particleEffects;

	AudioController ac;
    private bool wasOver;
    private Container co;
	
	// Use this for initialization
	void Start () 
	{
		// Emission stays off until the trumpet is put in a container.
		particleEffects.enableEmission = false;

		onPc = GetComponent<PickController>();

		onPc.OnWasAccepted += HandleWasAccepted;
		onPc.OnWasRemoved += HandleWasRemoved;
        onPc.OnMouseDown += HandleMouseDown;

	
	}

    private void HandleMouseDown()
    {
        // Picking the trumpet up clears the mirroring and rotation set for a right or left hand.
        transform.localScale = new Vector3(1, 1, 1);
        transform.eulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Hover offsets come from the holding hand's Unity tag, while acceptance uses the hand
    /// object's name; both give the same offsets per hand.
    /// </summary>
    private void HandleHover(Container cont)
    {
        if (cont.tagName == TagName.SittingArea)
        {
            if(!wasOver)
            {
                wasOver = true;
            }

            if (co.tag == "RightHand")
            {
                transform.localPosition = new Vector3(0.089f, -0.3099f, transform.localPosition.z);
            }
            else if(co.tag == "LeftHand")
            {
                transform.localPosition = new Vector3(-0.08f, 0.02999f, transform.localPosition.z);
            }
        }
    }

    private void HandleNoHover()
    {
        // Resets the offset only after a hover has set wasOver, so repeated no-hit drag events do
        // nothing.
        if (wasOver)
        {
            wasOver = false;
            transform.localPosition = new Vector3(0, 0f, transform.localPosition.z);
        }
    }

	void HandleWasAccepted(Container container)
	{
        container.transform.parent.GetComponent<PickController>().OnWasAccepted += HandleCharWasAccepted;
        container.transform.parent.GetComponent<PickController>().OnWasRemoved += HandleCharWasRemoved;

        container.transform.parent.GetComponent<PickController>().OnMouseDragCollHit += HandleHover;
        container.transform.parent.GetComponent<PickController>().OnMouseDragNoCollHit += HandleNoHover;

		particleEffects.enableEmission = true;

        co = container;
        co.OnDiscardObject += HandleOndiscard;

		// The right hand mirrors it along x and uses a raw quaternion rotation; the left hand uses
		// 321 degrees about z.
		if(container.tagName == TagName.CharHandR)
		{
            transform.localScale = new Vector3(-1, 1, 1);
			transform.rotation = new Quaternion(0f,0f,0.3f,0.9f);
		}
		else if(container.tagName == TagName.CharHandL)
		{
            transform.eulerAngles = new Vector3(0, 0, 321);
		}

        // If the character is already seated in a SittingArea container, the seated offset is
        // applied at once, picked by the hand object's name.
        if (container.transform.parent.parent != null && container.transform.parent.parent.GetComponent<Container>() != null && container.transform.parent.parent.GetComponent<Container>().tagName == TagName.SittingArea)
        {
            if (transform.parent.name == "rHand")
            {
                transform.localPosition = new Vector3(0.089f, -0.3099f, transform.localPosition.z);
            }
            else if (transform.parent.name == "lHand")
            {
                transform.localPosition = new Vector3(-0.08f, 0.02999f, transform.localPosition.z);
            }
        }

     
        
        
	}

    void HandleOndiscard(PickController pc)
    {
        // The container's discard event may carry any object, so only the one whose instance ID
        // matches this trumpet's PickController is handled.
        if (pc.GetInstanceID() == onPc.GetInstanceID())
        {
            particleEffects.enableEmission = false;
            transform.localScale = Vector3.one;
            transform.rotation = Quaternion.identity;
            // HandleWasRemoved reads the character through co, so co is cleared only afterwards.
            HandleWasRemoved(co);
            co.OnDiscardObject -= HandleOndiscard;
            co = null;
        }
    }

    private void HandleCharWasAccepted(Container cont)
    {
        // When the character is seated, the trumpet moves to the seated offset for its hand;
        // HandleCharWasRemoved puts it back to zero when the character leaves the sitting area.
        if (cont.tagName == TagName.SittingArea)
        {
            if (transform.parent.name == "rHand")
            {
                transform.localPosition = new Vector3(0.089f, -0.3099f, transform.localPosition.z);
            }
            else if (transform.parent.name == "lHand")
            {
                transform.localPosition = new Vector3(-0.08f, 0.02999f, transform.localPosition.z);
            }
        }
    }

    private void HandleCharWasRemoved(Container cont)
    {
        if (cont.tagName == TagName.SittingArea)
        {
            if (transform.parent.name == "rHand")
            {
                transform.localPosition = new Vector3(0f, 0f, transform.localPosition.z);
            }
            else if (transform.parent.name == "lHand")
            {
                transform.localPosition = new Vector3(0f, 0f, transform.localPosition.z);
            }
        }
    }

	void HandleWasRemoved(Container container)
	{
        // Unsubscribes through container.transform.parent, so the handlers are removed only when
        // this is the same container passed to HandleWasAccepted.
        container.transform.parent.GetComponent<PickController>().OnWasAccepted -= HandleCharWasAccepted;
        container.transform.parent.GetComponent<PickController>().OnWasRemoved -= HandleCharWasRemoved;

        container.transform.parent.GetComponent<PickController>().OnMouseDragCollHit -= HandleHover;
        container.transform.parent.GetComponent<PickController>().OnMouseDragNoCollHit -= HandleNoHover;

		particleEffects.enableEmission = false;

        // Only rotation is reset here; scale is reset on mouse down or discard.
        transform.rotation = Quaternion.identity;

        if (co != null)
        {
            co.OnDiscardObject -= HandleOndiscard;            
        }
	}
}
}
