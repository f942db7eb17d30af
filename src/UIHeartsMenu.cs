/*
 * Opens and closes a hearts menu through the Animator bool "isVisible", mirrored in the isVisible
 * field. Start subscribes to scene loads, gift-box clicks and show requests from EventsManager,
 * and OnDestroy removes the same three. Scene loads scale the menu to zero on Main and to one
 * elsewhere.
 */
using System;
using UnityEngine;
namespace Zalmera
{
    public class UIHeartsMenu : MonoBehaviour
    {

        bool isVisible;

        Animator animator;

        void Start()
        {
            animator = GetComponent<Animator>();
            EventsManager.Instance.OnLoadScene += HandleLoadScene;
            EventsManager.Instance.OnClickGiftBox += HandleClickGiftBox;
            EventsManager.Instance.OnShowHeartsMenu += HandleShowHeartsMenu;
        }

        void OnDestroy()
        {
            EventsManager.Instance.OnLoadScene -= HandleLoadScene;
            EventsManager.Instance.OnClickGiftBox -= HandleClickGiftBox;
            EventsManager.Instance.OnShowHeartsMenu -= HandleShowHeartsMenu;
        }

        void HandleLoadScene(Scene.Type scene)
        {
            if (scene == Scene.Type.Main)
            {
                transform.localScale = Vector3.zero;
            }
            else
            {
                transform.localScale = Vector3.one;
            }
        }

        public void HandleShowHeartsMenu()
        {
            // A repeated show request restarts the countdown, so the menu closes 3 s after the
            // last request.
            CancelInvoke("SetAnimation");

            isVisible = true;
            animator.SetBool("isVisible", isVisible);

            Invoke("SetAnimation", 3f);
        }
        
        public void HandleClickGiftBox()
        {
            CancelInvoke("SetAnimation");
            // Toggles the menu; a click that opens it schedules a close 3 s later, while a click
            // that closes it leaves nothing scheduled.
            SetAnimation();

            if (isVisible)
            {

                Invoke("SetAnimation", 3f);
            }
        }

        /// <summary>
        /// Called by name through Invoke and CancelInvoke, so renaming it breaks the timers
        /// silently.
        /// </summary>
        void SetAnimation()
        {
            isVisible = !isVisible;
            animator.SetBool("isVisible", isVisible);
        }
    }
}
