/*
 * Lets a click on a cymbal part move the whole Cymbals object under the pointer, keeping its z.
 * Removals from containers are passed on to it.
 */
using UnityEngine;

namespace Zalmera
{
public class CymbalsParts : MonoBehaviour {

    public Cymbals cym;
    PickController pc;
	void Start () {
        pc = GetComponent<PickController>();
        pc.OnMouseDown += HandleClick;
        pc.OnWasRemoved += HandleWasRemoved;
	}

    public void HandleClick()
    {
        cym.Detach();
        cym.transform.position = new Vector3(InputManager.Instance.GetMousePosition.x, InputManager.Instance.GetMousePosition.y, cym.transform.position.z);

        // Release is simulated before press, so the running press ends before the new one begins.
        InputManager.Instance.SimulateMUp();
        InputManager.Instance.SimulateMDown();
    }

    void HandleWasRemoved(Container cont)
    {
        cym.handleWasRemoved(cont);
    }
	
}
}
