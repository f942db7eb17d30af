/*
 * Shows and hides the characters panel through the Animator bool "isVisible" and turns a separate
 * camera on and off with it. ShowOrHide toggles the panel; when it shows, it fires onShow after
 * the current animator state's length and schedules itself to hide five seconds later. Drag
 * restarts that five-second timer. Start turns the camera off at the end of the first frame.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

namespace Zalmera
{
    public class UICharactersPanel : MonoBehaviour
    {
        public static UICharactersPanel Instance;
        public Animator anim;
        public Transform Camera;
        public UnityEvent onShow;
        public UnityEvent onHide;

        void Awake() {

            Instance = this;
        }

        IEnumerator wait(float time)
        {
            yield return new WaitForSeconds(time);
            if (onShow != null)
                onShow.Invoke();
        }
		IEnumerator waitForDisable()
		{
			yield return new WaitForEndOfFrame();
			Camera.gameObject.SetActive(false);
		}
		void Start()
		{
			// Started by name, so the coroutine's name must stay waitForDisable.
			StartCoroutine("waitForDisable");
		}
        public void Drag()
        {
            CancelInvoke("ShowOrHide");
            // Pushes the automatic ShowOrHide back five seconds; if the panel is hidden at that
            // point, that call shows it instead.
            Invoke("ShowOrHide", 5f);
        }
        public void ShowOrHide()
        {
            CancelInvoke("ShowOrHide");

            if (!anim.GetBool("isVisible"))
            {
                Camera.gameObject.SetActive(true);
                // The delay is the length of the state playing before "show" starts, since it is
                // read before anim.Play.
                StartCoroutine(wait(anim.GetCurrentAnimatorStateInfo(0).length));
                anim.Play("show");
                anim.SetBool("isVisible", true);
                Invoke("ShowOrHide", 5f);
            }
            else
            {
                // This branch only clears the bool and fires onHide; unlike Hide, it does not play
                // the "hide" state directly.
                Camera.gameObject.SetActive(false);
                if(onHide != null)
                    onHide.Invoke();
                anim.SetBool("isVisible", false);
            }
        }

        /// <summary>
        /// Unlike ShowOrHide, this neither fires onShow nor schedules the automatic hide.
        /// </summary>
        public void Show()
        {
             Camera.gameObject.SetActive(true);
            anim.Play("show");
            anim.SetBool("isVisible", true);
        }

        public void Hide()
        {
            CancelInvoke("ShowOrHide");
            Camera.gameObject.SetActive(false);
            anim.Play("hide");
            anim.SetBool("isVisible", false);
        }
    }
}
