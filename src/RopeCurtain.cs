/*
 * Each mouse up cross-fades the curtain and rope animators in opposite directions, then flips
 * isDown. The box collider is enabled only while isDown is false, the same rule Start applies to
 * the inspector value.
 */
using UnityEngine;
using Zalmera;

namespace Zalmera {
public class RopeCurtain : MonoBehaviour {
	
	public bool isDown;
	public Animator curtainAnim, ropeAnim;
	public BoxCollider2D box;
	// Use this for initialization
	void Start () {
        GetComponent<PickController>().OnMouseUp += HandleMouseUp;
        box.enabled = !isDown;
	}

    private void HandleMouseUp()
    {
        if (isDown)
        {
            curtainAnim.CrossFade("move_up", 0.5f);
            ropeAnim.CrossFade("move_down", 0.5f);
        }
        else
        {
            curtainAnim.CrossFade("move_down", 0.5f);
            ropeAnim.CrossFade("move_up", 0.5f);
        }
        isDown = !isDown;
        box.enabled = !isDown;
    }
}

}
