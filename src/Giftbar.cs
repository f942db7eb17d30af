/*
 * Slides the heart bar in and out horizontally, lights up to seven heart icons and plays the gift
 * animation. Show slides the bar in, or only postpones the pending Hide if it is already out;
 * Pressed toggles it, and every slide schedules Hide five seconds later. Animate plays the frames,
 * generates bubbles, zeroes HeartsCollected and saves. Scene loads scale the bar to zero on Main
 * and to one elsewhere.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Zalmera
{
    public class Giftbar : MonoBehaviour
    {
        public static Giftbar Instance;

        RectTransform rect;

        public Image img;

        public Sprite[] Animations;
        public BubbleManager bubbles;


        public float SwapTime = 0.1f;

        /// <summary>
        /// Prevents a second Animation coroutine from starting while one is still playing.
        /// </summary>
        bool IsAnimating;
        /// <summary>
        /// Flips at the start of each Move, so during a slide it already holds the state the bar is
        /// heading to.
        /// </summary>
        bool Visible;
        public float Distance;

        /// <summary>
        /// While set, Show and Pressed ignore input, so a slide is never doubled mid-way.
        /// </summary>
        bool IsMoving;

        public Transform heartsTransform;

        /// <summary>
        /// Plays the sprite frames once, then resets the hearts to zero, shows it and saves.
        /// </summary>
        IEnumerator Animation()
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Win Gift Effect");
            IsAnimating = true;
            int Count = Animations.Length;
            for (int i = 0; i < Count; i++)
            {
                img.sprite = Animations[i];
                yield return new WaitForSeconds(SwapTime);
            }
            img.sprite = Animations[0];
            bubbles.Generate();

            GameManager.Instance.HeartsCollected = 0;
            UpdateHearts();
            SaveManager.Instance.SaveGame();
            IsAnimating = false;
        }

        public void Animate()
        {
            if (IsAnimating)
                return;
            StartCoroutine(Animation());
        }

        IEnumerator Move()
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Button Press");
            IsMoving = true;
            // A visible bar moves by +Distance and a hidden one by -Distance; with Distance 200
            // and a hidden bar at x 0, the target is -200, and the next slide returns it to 0.
            Vector2 target = rect.anchoredPosition + new Vector2((Visible ? Distance : -Distance), 0);
            Visible = !Visible;
            Vector2 pos = rect.anchoredPosition;
            float i = 0f;
            while (i < 1f)
            {
                // Doubling the step makes each slide take about half a second; Lerp clamps past 1,
                // so it ends exactly on target.
                i += 2f * Time.deltaTime;
                rect.anchoredPosition = Vector2.Lerp(pos, target, i );
                yield return null;
            }
            IsMoving = false;

            // Every slide schedules Hide, including a slide out; that later Hide does nothing
            // because Visible is already false.
            Invoke ("Hide", 5f);
        }

        public void Hide()
        {
            if(Visible)
            StartCoroutine(Move());
        }

        public void Show()
        {
            if (IsMoving)
                return;
            if (!Visible)
                StartCoroutine(Move());
            else
            {
                CancelInvoke("Hide");
                Invoke("Hide", 5f);
            }
        }

        public void Pressed()
        {
            if (!IsMoving)
            {
                CancelInvoke("Hide");
                StartCoroutine(Move());
            }
        }

        public void UpdateHearts()
        {
            int HeartsCollected = GameManager.Instance.HeartsCollected;
			// Lights exactly as many icons as hearts collected, up to seven: 3 hearts gives 2 and
			// enables children 0 to 2, 0 gives -1 and enables none, and counts above seven light
			// all seven.
			HeartsCollected--;
			if (HeartsCollected > 7)
				HeartsCollected = 7;
            
            // heartsTransform needs at least seven children, each with an Image.
            for (int i = 0; i < 7; i++)
            {
                if (i <= HeartsCollected)
                {
                    (heartsTransform.GetChild(i).GetComponent<Image>()).enabled = true;
                }
                else
                {
                    (heartsTransform.GetChild(i).GetComponent<Image>()).enabled = false;
                }
            }
        }

        void SceneWasChanged(Scene.Type ty)
        {
            if (ty == Scene.Type.Main)
            {
                gameObject.transform.localScale = Vector3.zero;
            }
            else
            {
gameObject.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        void Awake()
        {
            Instance = this;
            Help.FillComponent<RectTransform>(gameObject, ref rect, Help.Fill.Default);
            // Instance is set here before any Start, so other scripts can reach the bar from their
            // own Start.
            EventsManager.Instance.OnLoadScene += SceneWasChanged;
        }

        /// <summary>
        /// Hearts are drawn at once, and the bubbles start 0.1 s later.
        /// </summary>
        IEnumerator Start()
        {
            UpdateHearts();
            yield return new WaitForSeconds(0.1f);
            bubbles.Begin();
        }

    }
}
