/*
 * Handles clicks on menu buttons by their type. Each click plays a press sound and calls
 * MenuCanvas for Characters, Clothes, GoHome and Games; Reset hides itself and calls
 * GameManager.Reset, and Default only plays the sound. Clicks are ignored while
 * InputManager.Disable is set. Reset and GoHome buttons also follow scene loads, Reset showing
 * only in the main scene and GoHome only elsewhere.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Zalmera
{
    [RequireComponent(typeof(RectTransform))]
    public class MenuButton : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
    {
        public enum ButtonType : byte { Default, GoHome, Characters, Clothes, Reset, Games}
        /// <summary>
        /// Pointer flags are public and only written by the pointer handlers below.
        /// </summary>
        public bool PointerOverMenu = false;
        public bool PointerPressedMenu = false;
        public ButtonType buttonType;

        /// <summary>
        /// Only Reset and GoHome subscribe to scene changes; OnDestroy unsubscribes.
        /// </summary>
        void Awake ()
        {
            if (buttonType == ButtonType.Reset || buttonType == ButtonType.GoHome)
                EventsManager.Instance.OnLoadScene += SceneChanged;
        }

        void OnDestroy ()
        {
            // Removing a handler that was never added is a no-op for C# events, so every button
            // type can run this.
            EventsManager.Instance.OnLoadScene -= SceneChanged;
        }

        void SceneChanged(Scene.Type typ)
        {
            // Checks for a destroyed object.
            if (gameObject == null)
                return;
            // Main shows Reset and hides GoHome; any other scene does the reverse.
            if (typ == Scene.Type.Main)
            {
                if (buttonType == ButtonType.Reset)
                {
                    gameObject.SetActive(true);
                }
                if (buttonType == ButtonType.GoHome)
                {
                    gameObject.SetActive(false);
                }
            }
            else
            {
                if (buttonType == ButtonType.Reset)
                {
                    gameObject.SetActive(false);
                }
                if (buttonType == ButtonType.GoHome)
                {
                    gameObject.SetActive(true);
                }
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            PointerOverMenu = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            PointerOverMenu = false;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            PointerPressedMenu = true;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            PointerPressedMenu = false;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // While input is disabled, even the press sound is skipped.
            if (InputManager.Instance.Disable)
                return;

            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Button Press");
            switch (buttonType)
            {
                case ButtonType.Characters:
                    MenuCanvas.Instance.PressedCharacters();
                    break;
                case ButtonType.Clothes:
                    MenuCanvas.Instance.PressedClothes();
                    break;
                case ButtonType.GoHome:
                    MenuCanvas.Instance.PressedHome();
                    break;
                case ButtonType.Reset:
                    // The Reset button hides before the reset runs and returns on the next Main
                    // load through SceneChanged.
                    gameObject.SetActive(false);
                    GameManager.Instance.Reset();
                    break;
                    case ButtonType.Games:
                    MenuCanvas.Instance.PressedGames();
                    break;
            }
        }
    }
}
