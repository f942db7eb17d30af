/*
 * Keeps the child particle system drawn in line with the first child's sprite. On every drag step
 * and on release it copies that sprite's sorting order and layer to the ParticleSystemRenderer.
 */
using UnityEngine;

namespace Zalmera
{
public class UpdateSPR : MonoBehaviour {

    PickController pc;
    ParticleSystemRenderer psr;

	void Start () {
        pc = GetComponent<PickController>();
        pc.OnMouseDrag += HandleMouseDrag;
        pc.OnMouseUp += HandleMouseUp;

        psr = GetComponentInChildren<ParticleSystemRenderer>();
	}

    void HandleMouseUp() 
    {
        // Child 0 must hold a SpriteRenderer, or these lookups fail.
        psr.sortingOrder = transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder;
        psr.sortingLayerName = transform.GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName;
    }

    void HandleMouseDrag() 
    {
        psr.sortingOrder = transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder;
        psr.sortingLayerName = transform.GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName;
    }
	
}
}
