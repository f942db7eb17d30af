/*
 * Mirrors the object horizontally while it sits in a container whose tag equals tagName.
 * Acceptance sets x scale to -1 and removal restores unit scale, overwriting any other scale.
 */
using UnityEngine;

namespace Zalmera
{
public class RotateInContainer : MonoBehaviour {
    PickController pc;
    public TagName tagName;
	// Use this for initialization
	void Start () {
        pc = GetComponent<PickController>();
        pc.OnWasAccepted += HandleOnWasAccepted;
        pc.OnWasRemoved += HandleOnWasRemoved;
	}

    void HandleOnWasAccepted(Container cont)
    {
        if (cont.tagName == tagName)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    void HandleOnWasRemoved(Container cont)
    {
        if (cont.tagName == tagName)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
}
