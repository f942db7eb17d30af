/*
 * Cycles sprite frames on click. Start shows a random frame, and each mouse-down from the
 * PickController shows the next one, wrapping after the last.
 */
using UnityEngine;

namespace Zalmera
{
public class Computer : MonoBehaviour {

    public SpriteRenderer[] Frames;
    private int currentFrameNr;
	// Use this for initialization
	void Start () {
        GetComponent<PickController>().OnMouseDown += HandleMouseDown;
        currentFrameNr = Random.Range(0, Frames.Length);
        ShowImage(currentFrameNr);
    }

    private void HandleMouseDown()
    {
        currentFrameNr++;
        ShowImage(currentFrameNr);
    }

    private void ShowImage(int frameNr)
    {
        // Past the end, for example index 3 with three renderers, the index wraps to 0. Frames
        // must hold at least one renderer.
        if (frameNr >= Frames.Length)
        {
            currentFrameNr = 0;
        }

        foreach (SpriteRenderer sr in Frames)
        {
            sr.enabled = false;
        }
        Frames[currentFrameNr].enabled = true;
    }

	
}
}
