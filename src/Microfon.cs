/*
 * Plays the female or male clip by name when the pointer is released on this object.
 */
using UnityEngine;

namespace Zalmera
{
public class Microfon : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<PickController>().OnMouseUp += HandleMouseUp;
	}

    public AudioClip female;
    public AudioClip male;

    private void HandleMouseUp()
    {
        int k = Random.Range(0, 10);
        // Range(0,10) yields 0 to 9, and the five even values pick female, so each clip has a 50%
        // chance.
        if (k % 2 == 0)
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, female.name);
        else
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, male.name);

    }
}
}
