/*
 * Cycles sr through paintings and wraps to the first after the last. counter starts at -1, so
 * Start shows index 0, and with three sprites the calls show 0, 1, 2, 0.
 */
using UnityEngine;
using Zalmera;

namespace Zalmera {
public class Paintings : MonoBehaviour {

	public Sprite[] paintings;
	public SpriteRenderer sr;
	int counter;
	void Start () {
		counter = -1;
		ChangePainting();
	}

    public void ChangePainting()
    {
        counter++;
        if (counter == paintings.Length)
        {
            counter = 0;
        }
        sr.sprite = paintings[counter];
    }
}

}
