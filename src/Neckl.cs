/*
 * Raises the object by yDelta in world space 0.1 s after a CharMouth container under a
 * CharController accepts it.
 */
using UnityEngine;

namespace Zalmera
{
public class Neckl : MonoBehaviour {

    PickController pc;

    public float yDelta = 2f;

	void Start () {
        pc = GetComponent<PickController>();
        pc.OnWasAccepted += HandleWasAccepted;
	}

    void HandleWasAccepted(Container cont)
    {

        if (cont.tagName == TagName.CharMouth && GetComponentInParent<CharController>() != null)
        {
            // Invoke finds the method by its name, so renaming ChangePos silently breaks the
            // delayed move.
            Invoke("ChangePos", 0.1f);
        }
    }

    void ChangePos()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y + yDelta, transform.position.z);
    }
}
}
