/*
 * Turns a picked object into a scene-change button. A mouse release reported by the sibling
 * PickController, or a sustained hover fed through Over, fires OnButtonPress and then asks
 * ScreenManager to load GoToScene. Presses are dropped while the menu canvas restores itself or is
 * visible.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Zalmera
{
    [RequireComponent( typeof(PickController))]
    public class ButtonGoToScene : MonoBehaviour
    {

        #region Vars

        private PickController pc;
        public UnityEvent OnButtonPress;
        private float OverTimer = 0;
        private float LastCharacterOverTime = 0;

        public Scene.Type GoToScene;

        #endregion

        #region Un events

        void Start()
        {
            GameManager.Instance.buttons.Add(this);
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
        }

        #endregion

        #region Events handlers

        void HandleMouseUp()
        {
            // Restore runs first on every press. When it returns true, or the menu is still
            // visible, the press is consumed with no event and no scene change.
            if (MenuCanvas.Instance.Restore() || MenuCanvas.Instance.IsVisible)
            {
                return;
            }
            if (OnButtonPress != null)
            {
                OnButtonPress.Invoke();
            }

            GoToNextScene();
        }

        #endregion

        #region Public methods
        
        public void GoToNextScene()
        {
            ScreenManager.Instance.GoToScene(GoToScene);
        }

        public void Over()
        {
            // Dwell trigger: calls more than 0.5 s apart restart the count, so at 60 fps about 48
            // consecutive frames of deltaTime reach 0.8 s and press the button.
            if(Time.time - LastCharacterOverTime > 0.5f)
            {
                OverTimer = 0f;
            }

            LastCharacterOverTime = Time.time;

            OverTimer += Time.deltaTime;

            if(OverTimer >= 0.8f)
            {
                OverTimer = 0;
                HandleMouseUp();
            }
        }

        #endregion
    }
}
