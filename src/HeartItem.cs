/*
 * A collectible heart that registers with GameManager in Start and then hides itself until shown.
 * ShowHeart activates it, sets the PickController's onFreezeLayer flag and pops it to full size in
 * about a quarter second. StarGo flies it to the gift bar's button, adds one heart and saves; it
 * then returns the heart to its start position, scaled to one and inactive, ready to be shown
 * again.
 */
using UnityEngine;
using System.Collections;
using Zalmera;

namespace Zalmera
{
    public class HeartItem : MonoBehaviour
    {
        public int ID;

        Vector3 StartPos;

        /// <summary>
        /// Reads and writes the object's own active flag, not whether it is active in the
        /// hierarchy.
        /// </summary>
        public bool Active
        {
            get 
            {
                return gameObject.activeSelf;
            }
            set
            {
                gameObject.SetActive(value);
            }
        }

        void Start()
        {
            GameManager.Instance.AddHeart(this);
            // The start position is recorded once, before hiding; each flight ends by restoring
            // it.
            StartPos = transform.position;
            gameObject.SetActive(false);
        }

        void OnDestroy()
        {
        }

        /// <summary>
        /// Shows the heart only when the given ID matches this heart's ID.
        /// </summary>
        void HandleShowHeartItem(int heartID)
        {
            if (heartID == ID)
            {
                ShowHeart();
            }
        }

        IEnumerator GoBar()
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "pick up heart");
            Giftbar.Instance.Show();
            float i = 0f;
            transform.localScale = Vector3.one;
            Vector3 pos = gameObject.transform.position;
            // Puts the heart on the S_PICK sorting layer so it draws over other pickable objects
            // while it flies.
            GetComponent<PickController>().SetSortingOrderTo(9999, "S_PICK");
            UnityEngine.UI.Button btn = Giftbar.Instance.GetComponentInChildren<UnityEngine.UI.Button>();
            // Makes sure the heart is visible for the whole flight.
            gameObject.SetActive(true);
            while (i < 1f)
            {
                i += Time.deltaTime;
                transform.position = Vector3.Lerp(pos, btn.transform.position, i);
                transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, i);
                 yield return null;
            }
            // Counting happens only after the flight, so each finished flight adds exactly one
            // heart.
            GameManager.Instance.HeartsCollected++;
            SaveManager.Instance.SaveGame();
            MenuCanvas.Instance.UpdateStarsAmmount();
            transform.position = StartPos;
            transform.localScale = Vector3.one;
            gameObject.SetActive(false);  
        }

        IEnumerator Show()
        {
            transform.localScale = Vector3.zero;
            float i = 0f;
            while (i < 1f)
            {
                // The factor grows four times faster than frame time, so the pop-in lasts about
                // 0.25 s.
                i += Time.deltaTime * 4f;
                transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, i);
                yield return null;
            }
        }

        public void StarGo()
        {
                StartCoroutine(GoBar());
        }

        public void ShowHeart()
        {
            gameObject.SetActive(true);
            PickController pick = gameObject.GetComponent<PickController>();
            pick.onFreezeLayer = true;
            StartCoroutine(Show());
        }
    }
}
