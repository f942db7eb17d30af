/*
 * On mouse up, plays the state named anim on both the lever and paintings animators, and ignores
 * clicks while the lever's base layer is still in that state.
 */
using UnityEngine;
using Zalmera;

namespace Zalmera {
public class LeverCurtain : MonoBehaviour {

	public Animator leverAnim, paintingsAnim;
	// Use this for initialization
	void Start () {
        GetComponent<PickController>().OnMouseUp += HandleMouseUp;
	}

    private void HandleMouseUp()
    {
        string anim = "anim";
        if (!leverAnim.GetCurrentAnimatorStateInfo(0).IsName(anim))
        {
            leverAnim.Play(anim);
            paintingsAnim.Play(anim);
        }
    }
}

}
