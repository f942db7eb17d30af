/*
 * Drives a draggable CD that swaps sprites while held and starts music when the boombox container
 * takes it. Start subscribes to four PickController events and creates one AudioController from
 * clipA. Acceptance by the boombox enables the speaker and ball animators that sit in a fixed x
 * band, and 0.1 seconds later InvokeSound plays the clip. Removal from the boombox undoes each of
 * these steps.
 */
using UnityEngine;
using Zalmera;

namespace Zalmera {
public class AuditoriumCD : MonoBehaviour {

	public Sprite[] sprites;

    public AudioClip clipA;

    private PickController pc;
    private bool isOverContainer;
    private AudioController ac;
	public Animator spkAnim1, spkAnim2, ball1, ball2;
    void Start()
    {
        pc = GetComponent<PickController>();
        pc.OnMouseDown   += HandleMouseDown;
        pc.OnWasAccepted += HandleWasAccepted;
        pc.OnWasRemoved  += HandleWasRemoved;
        pc.OnMouseUp     += HandleMouseUp;
        ac = SoundManager.Instance.Init(SoundManager.SoundType.Music, clipA.name, 1f, true, transform, true);
    }

    void HandleMouseDown()
    {
        pc.MainSprite.sprite = sprites[0];
    }

    /// <summary>
    /// Pocket and hand containers keep the held sprite and freeze physics. isOverContainer then
    /// stops HandleMouseUp from switching to the loose sprite.
    /// </summary>
    void HandleWasAccepted(Container container)
    {
        if (container.tagName == TagName.PocketCD || container.tagName == TagName.CharHandL || container.tagName == TagName.CharHandR)
        {
            isOverContainer = true;
            pc.MainSprite.sprite = sprites[0];
            pc.RigidbodyObj.isKinematic = true;
        }
        if (container.tagName == TagName.AuditoriomBoomBox)
		{
        	// An animator is enabled only if its world x lies strictly between 60 and 100; the
        	// others are left as they are.
        	if (spkAnim1.transform.position.x < 100)
			{
				if (spkAnim1.transform.position.x > 60)
				{
					spkAnim1.enabled = true;
				}
			}
			if (spkAnim2.transform.position.x < 100)
			{
				if (spkAnim2.transform.position.x > 60)
				{
					spkAnim2.enabled = true;
				}
			}
			if (ball1.transform.position.x < 100)
			{
				if (ball1.transform.position.x > 60)
				{
					ball1.enabled = true;
				}
			}
			if (ball2.transform.position.x < 100)
			{
				if (ball2.transform.position.x > 60)
				{
					ball2.enabled = true;
				}
			}
			
			Invoke("InvokeSound", 0.1f);
		}
    }
 
    void HandleWasRemoved(Container cont)
    {
        if (cont.tagName == TagName.AuditoriomBoomBox)
        {
			spkAnim1.enabled = false;
        	spkAnim2.enabled = false;
        	ball1.enabled = false;
			ball2.enabled = false;

			// Cancelling the pending call matters when the CD leaves within 0.1 seconds of being
			// placed, because otherwise the clip would start after removal.
			CancelInvoke("InvokeSound");
            ac.Stop();
			ScreenManager.Instance.PauseMusic(false);
		}
    }

    void HandleMouseUp()
    {
        if (!isOverContainer)
        {
            pc.MainSprite.sprite = sprites[1];
        }
        isOverContainer = false;
    }

    void InvokeSound()
    {
        // Moves the audio source to the camera's z depth before playing, then calls PauseMusic
        // with true; removal calls it with false.
        ac.transform.position = new Vector3(ac.transform.position.x, ac.transform.position.y, Camera.main.transform.position.z);
        ac.Play();
		ScreenManager.Instance.PauseMusic(true);
    }
}

}
