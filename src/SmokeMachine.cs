/*
 * Each mouse up flips isOn and moves three things together. When on, the sprite renderer shows,
 * the AudioController plays and particle emission is enabled; when off, all three are reversed.
 */
using UnityEngine;
using Zalmera;

namespace Zalmera {
public class SmokeMachine : MonoBehaviour {

	public ParticleSystem effects;
	public bool isOn;
	AudioController ac;
	public SpriteRenderer sr;
	void Start () {
        GetComponent<PickController>().OnMouseUp += HandleMouseUp;
        ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "smoke machine", 1f, false, transform, true);
	}

    private void HandleMouseUp()
    {
        isOn = !isOn;
        sr.enabled = isOn;
        if (isOn)
        {
            ac.Play();
            effects.enableEmission = true;
        }
        else
        {
            ac.Stop();
            effects.enableEmission = false;
        }
    }
}

}
