/*
 * Couples a trampoline with its container c. While the trampoline is accepted somewhere, c's
 * collider is off. While c holds an object, the trampoline's own collider is off. Removals turn
 * each back on.
 */
using UnityEngine;

namespace Zalmera
{
public class Trambulin : MonoBehaviour {

    public Container c;
    PickController pc;
	void Start () {
        pc = GetComponent<PickController>();
        pc.OnWasAccepted += HandleWasAccepted;
        pc.OnWasRemoved += HandleWasRem;

        c.OnReceivedObject += HandleRecive;
        c.OnRemovedObject += HandleRemove;
	}

    void HandleWasAccepted(Container cont)
    {
        // DisBox disables the collider again 0.1 s later, overriding anything that re-enabled it
        // in between.
        Invoke("DisBox" , 0.1f);   
        c.GetComponent<BoxCollider2D>().enabled = false;
    }

    void HandleWasRem(Container cont)
    {
        c.GetComponent<BoxCollider2D>().enabled = true;   
    }

    void DisBox()
    {
        c.GetComponent<BoxCollider2D>().enabled = false;   
    }
    void HandleRecive(PickController pc)
    {
        GetComponent<BoxCollider2D>().enabled = false;
    }

    void HandleRemove(PickController pc)
    {
        GetComponent<BoxCollider2D>().enabled = true;
    }
	
}
}
