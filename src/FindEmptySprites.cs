/*
 * On Start, scans this object and its children, inactive ones included, and collects sprite-less
 * renderers in sr and ParticleEffect-layer renderers in layer.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zalmera
{
public class FindEmptySprites : MonoBehaviour {

	public List<SpriteRenderer> sr;
	public List<SpriteRenderer> layer;
	void Start () {
        // Only sr is recreated; layer keeps any entries it already held.
        sr = new List<SpriteRenderer>();

        foreach (var it in GetComponentsInChildren<SpriteRenderer>(true))
        {
            if (it.sprite == null)
            {
                sr.Add(it);
            }

            if (LayerMask.LayerToName(it.gameObject.layer) == "ParticleEffect")
                layer.Add(it);

        }
	}
}
}
