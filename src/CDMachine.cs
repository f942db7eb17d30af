/*
 * Resets the scale of every object that the Container on this GameObject receives or releases to
 * one, so items show at unit scale on entry and on exit.
 */
using UnityEngine;
using Zalmera;

namespace Zalmera {
public class CDMachine : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<Container>().OnReceivedObject += HandleReceiveObject;
        GetComponent<Container>().OnRemovedObject += HandleRemovedObject;
    }

    private void HandleReceiveObject(PickController pc)
    {
        pc.transform.localScale = Vector3.one;
    }


    private void HandleRemovedObject(PickController pc)
    {
        pc.transform.localScale = Vector3.one;
    }
}

}
