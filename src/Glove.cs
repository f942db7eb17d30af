/*
 * Positions a glove on a character's hand and keeps its angle in step with the character's
 * dragging. Acceptance plays a sound, shrinks the glove for teen characters, sets a per-hand
 * rotation and subscribes to the holding character's drag events. Removal or discard undo this
 * through one handler. isInRightH marks that the right-hand rotation follows whether the dragged
 * character is over a sitting area.
 */
namespace Zalmera
{
using UnityEngine;

public class Glove : MonoBehaviour 
{
	public float rotation;
    private PickController cc;
    private bool isInRightH;
	
    // Use this for initialization
    void Start () 
    {
	    GetComponent<PickController>().OnWasAccepted += handleWasAccepted; 
	    GetComponent<PickController>().OnWasRemoved += handleWasRemoved;
        GetComponent<PickController>().OnMouseDown += click;
        // Discard shares the removal handler, which clears the character subscriptions and the
        // reference.
        GetComponent<PickController>().OnWasDescarded += handleWasRemoved;
	}
	
	void handleWasAccepted(Container cnt)
	{
        SoundManager.Instance.Play(SoundManager.SoundType.Effect, "school band room - put on finger glove");
        if (cnt.transform.parent.GetComponent<CharController>().CharType == CharController.CharacterType.TEENGIRL
            || cnt.transform.parent.GetComponent<CharController>().CharType == CharController.CharacterType.TEENBOY)
        {
            transform.localScale = new Vector3(0.7f, 0.7f, 1);
        }

        if (cnt.tagName == TagName.CharHandL)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 222));		
            // Left hand: mirrors the child sprite horizontally; handleWasRemoved sets it back to
            // 1.
            transform.GetChild(0).transform.localScale = new Vector3(-1,1,1);
        }
        else
        {
             transform.rotation = Quaternion.Euler(new Vector3(0, 0, -222));
            isInRightH = true;
        }

        // cc is the character holding the glove, found as the container's parent. If that
        // character is already seated in a SittingArea container, the right-hand glove starts at
        // 55 degrees.
        cc = cnt.transform.parent.GetComponent<PickController>();
        if (cc.transform.parent != null && cc.transform.parent.GetComponent<Container>() != null && cc.transform.parent.GetComponent<Container>().tagName == TagName.SittingArea)
        {
            print("IMI BAG PULA IN MATA");
            if (cnt.tagName == TagName.CharHandR)
            {
                print("SI IN TACTU");
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 55));
                isInRightH = true;
            }
        }
        cc.OnMouseDragNoCollHit += HandleNoHit;
        cc.OnMouseDragCollHit += HandleIsSitting;
	}

    private void HandleIsSitting(Container cont)
    {
        // While the character is dragged over a SittingArea, the right-hand glove turns to 55
        // degrees; HandleNoHit turns it back to -222.
        if (cont.tagName == TagName.SittingArea)
        {
            if (isInRightH)
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 55));
            }
        }
    }

    private void HandleNoHit()
    {
        if (isInRightH)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, -222));
        }
    }

    void click()
    {
        isInRightH = false;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
    }

    void handleWasRemoved(Container cnt)
    {
        isInRightH = false;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
        transform.GetChild(0).transform.localScale = new Vector3(1, 1, 1);
        transform.localScale = new Vector3(1, 1, 1);
        cc.OnMouseDragNoCollHit -= HandleNoHit;
        cc.OnMouseDragCollHit -= HandleIsSitting;
        cc = null;
    }
}
}
