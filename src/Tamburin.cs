/*
 * Flips the object upside down, with y scale -1, whenever any container accepts it regardless of
 * tag, and restores unit scale on removal.
 */
using UnityEngine;

namespace Zalmera
{
public class Tamburin : MonoBehaviour {

    PickController pc;
	void Start () {
        pc = GetComponent<PickController>();
        pc.OnWasAccepted += HandleAcc;
        pc.OnWasRemoved += HandleRem;
	}

    void HandleAcc(Container cont)
    {
        transform.localScale = new Vector3(1 , -1 , 1);
    }

    void HandleRem(Container cont)
    {
        transform.localScale = Vector3.one;
    }
	
}
}
