/*
 * Slides a knob between two local positions while an LED and a stage light fade in step with it.
 * Start snaps everything to the inspector isOn state. Each mouse up toggles the linked sliders,
 * flips isOn and runs YMovement, and isInTransition blocks further clicks until the slide ends.
 */
using UnityEngine;
using System.Collections;
using Zalmera;

namespace Zalmera {

public class DeskControllerSlider : MonoBehaviour {

	public GameObject sliderBtn;
	public SpriteRenderer srLed, srStageLight;
	public bool isOn;
	public Vector3 minPos, maxPos;
	bool isInTransition;
	Color stageColorLight;
	public DeskControllerSlider[] butts;

	void Start () {

		// Only the stage light's RGB is kept from here; every later write replaces just its alpha.
		stageColorLight = srStageLight.color;
		GetComponent<PickController>().OnMouseUp += HandleMouseUp;
		if (isOn)
		{
			sliderBtn.transform.localPosition = maxPos;
			srLed.color = new Color(1 ,1 ,1, 1);
			srStageLight.color = new Color(stageColorLight.r, stageColorLight.g, stageColorLight.b, 1);
		}
		else
		{
			sliderBtn.transform.localPosition = minPos;
			srLed.color = new Color(1, 1, 1, 0);
			srStageLight.color = new Color(stageColorLight.r, stageColorLight.g, stageColorLight.b, 0);
		}
	}

	public void HandleMouseUp()
	{
		// Clicks during a slide are ignored. Linked sliders toggle first; this one counts as
		// sliding before it calls them, so two sliders listing each other toggle once each.
		if (!isInTransition)
		{
			isInTransition = true;
			foreach (DeskControllerSlider slider in butts)
			{
				slider.HandleMouseUp();
			}
			isOn = !isOn;
			StartCoroutine(YMovement());
		}
	}

    /// <summary>
    /// counter rises by 1.5 per second, so a slide takes about two thirds of a second. At counter
    /// 0.4 the knob is 40% of the way, and alpha is 0.4 when turning on or 0.6 when turning off.
    /// </summary>
    IEnumerator YMovement()
    {
		float counter = 0;
		Vector3 from = Vector3.zero;
		Vector3 to;
		if (isOn)
		{
			from = minPos;	
			to = maxPos;
		
		}
		else
		{
			from = maxPos;
			to = minPos;
		}
		isInTransition = true;
		while (counter < 1)
		{
			counter = Mathf.Clamp(counter + Time.deltaTime * 1.5f, 0, 1);
			sliderBtn.transform.localPosition = Vector3.Lerp(from, to, counter);
			float alpha = isOn ? counter : 1 - counter;
			srLed.color = new Color(1, 1, 1, alpha);
			srStageLight.color = new Color(stageColorLight.r, stageColorLight.g, stageColorLight.b, alpha);
			yield return null;
		}
		// Clearing the flag here is what lets the next mouse up through.
		isInTransition = false;
    }
}

}
