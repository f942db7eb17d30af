/*
 * Runs a seven-day login calendar. On each non-main scene load, SceneChanged reads the saved day
 * from GameManager and may start BeginDay, which marks past days, grows the window in and spins
 * today's icon. The collect button calls GetDayReward, which allows one GetDay per opening. GetDay
 * saves progress, grants that day's reward as a bubble gift, flying hearts or a character unlock,
 * then hides the menu layouts and shrinks the window back to zero scale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

namespace Zalmera
{
    public class DayReward : MonoBehaviour
    {
        /// <summary>
        /// Index into the per-day arrays, copied from GameManager.CurrentDay; values 0 to 6 are
        /// shown, and anything above 6 keeps the window hidden.
        /// </summary>
        public int currentDay;

        public MenuLayout[] menuLayouts;

        public Sprite Day;
        public Sprite Today;
        public GameObject[] coverToHide;
        public GameObject[] prizeToShow;
        public GameObject[] Checked;
        public BubbleManager bubbles;



        public Image[] DayImages;
        public Image[] ThisDayImages;

        public GameObject particle;

        public GameObject Star;
        public GameObject Heart;


        public CharController chUnlock;

        Sprite previousSprite;

        void Start()
        {
            EventsManager.Instance.OnLoadScene += SceneChanged;
            gameObject.transform.localScale = Vector3.zero;
        }


        IEnumerator BeginDay()
        {
            // A newly opened calendar accepts one press.
            wasClicked = false;
            SelectCurrentDay();


            yield return new WaitForSeconds(1f);
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "daily bonus pop up window");

            float i = 0f;

            while (i < 1f)
            {

                i += Time.deltaTime;
                // Lerping from the current scale with a rising factor gives a fast start that
                // slows; Vector3.Lerp clamps the factor at 1, so the last frame lands exactly on
                // full size.
                gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, Vector3.one, i);
                yield return null;
            }

            i = 0f;

            // The burst is placed 0.1 further along z than today's icon and is destroyed after 3
            // seconds.
            GameObject effect = Instantiate(particle, DayImages[currentDay].transform.position + new Vector3(0, 0, 0.1f), Quaternion.identity);

            effect.GetComponent<ParticleSystem>().Play();

            Destroy(effect, 3f);

            // Making it the last sibling draws today's icon above the other days while it grows to
            // double size.
            DayImages[currentDay].transform.SetAsLastSibling();

            while (i < 1f)
            {
                i += Time.deltaTime;
                if (i > 1f)
                    i = 1f;
                DayImages[currentDay].transform.localScale = Vector3.Lerp(DayImages[currentDay].transform.localScale, Vector3.one * 2, i);
                // The factor runs from 0 to 1, so the icon turns exactly one full spin while
                // growing.
                DayImages[currentDay].transform.localRotation = Quaternion.Euler(0, 0, i * 360f);
                yield return null;
            }
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "daily bonus - select gift");
            yield return new WaitForSeconds(1.4f);
            i = 0f;
            while (i < 1f)
            {
                i += Time.deltaTime;
                DayImages[currentDay].transform.localScale = Vector3.Lerp(DayImages[currentDay].transform.localScale, Vector3.one, i);
                yield return null;
            }

        }

        void SelectCurrentDay()
        {
            // Uncovers every day up to today, and days before today also get a check mark; only
            // indices 0 to 5 have covers, prizes and checks, so day 6 skips this. For example,
            // currentDay 3 uncovers 0 to 3 and checks 0 to 2.
            for (int i = 0; i <= currentDay; i++)
                if (i < 6)
            {
                    coverToHide[i].SetActive(false);
                    prizeToShow[i].SetActive(true);
                    if (i < currentDay)
                        Checked[i].SetActive(true);
                }

            // Day 6 keeps its own sprite instead of the generic Day sprite.
            if(currentDay != 6)
            DayImages[currentDay].sprite = Day;


            // previousSprite keeps yesterday's original sprite so the "Today" marker can be
            // removed when the day moves on.
            if (previousSprite != null)
            {
                if(currentDay > 0)
                ThisDayImages[currentDay - 1].sprite = previousSprite;
            }

            // Today's original sprite is saved before the Today marker replaces it, so the next
            // day can restore it.
            previousSprite = ThisDayImages[currentDay].sprite;


            ThisDayImages[currentDay].sprite = Today;

        }

        /// <summary>
        /// Flies one heart from pos to the gift bar's button, shrinking it to nothing over about a
        /// second; then it adds one heart, saves and refreshes the counter.
        /// </summary>
        IEnumerator HeartToBar(Vector3 pos)
        {

            yield return null;
            GameObject obj = Instantiate(Heart, DayImages[currentDay].transform.position, Quaternion.identity);

            obj.SetActive(true);

            Giftbar.Instance.Show();

            float i = 0f;
            // Moves the heart onto the S_PICK sorting layer so it draws over the calendar while it
            // flies.
            obj.GetComponent<PickController>().SetSortingOrderTo(1011, "S_PICK");
            Button btn = Giftbar.Instance.GetComponentInChildren<Button>();
            while (i < 1f)
            {
                i += Time.deltaTime;
                obj.transform.position = Vector3.Lerp(pos, btn.transform.position, i);
                obj.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, i);
                yield return null;
            }

            GameManager.Instance.HeartsCollected++;
            SaveManager.Instance.SaveGame();
            MenuCanvas.Instance.UpdateStarsAmmount();
            Destroy(obj.gameObject);
        }


        IEnumerator GetDay()
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "daily bonus - collect button");
            // Progress is saved before any reward animation, so leaving mid-animation keeps the
            // claim; LastDay holds only the day of the month, which SceneChanged compares with
            // today's day of the month.
            GameManager.Instance.CurrentDay++;
            GameManager.Instance.LastDay = DateTime.Now.Day;
            GameManager.Instance.LastRecivied = currentDay + 1;
            SaveManager.Instance.SaveGame();
            // Days 0, 2, 4 and 5 each give one bubble gift, day 1 gives seven hearts, day 3 gives
            // five hearts, and day 6 unlocks a character after half a second.
            switch (currentDay)
            {
                case 0:
                    bubbles.GetOneGift(DayImages[1].transform);

                    break;
                case 1:

                    // Each heart starts 0.2 s after the previous one on its own coroutine, so all
                    // seven launch over about 1.4 s, and the 2 s wait lets them land.
                    for (int i = 0; i < 7; i++)
                    {
                        yield return new WaitForSeconds(0.2f);
                        StartCoroutine(HeartToBar(DayImages[1].transform.position));
                    }


                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "collect all hearts");
                    yield return new WaitForSeconds(2f);

                    break;
                case 2:
                    bubbles.GetOneGift(DayImages[3].transform);

                    break;
                case 3:
                    for (int i = 0; i < 5; i++)
                    {
                        yield return new WaitForSeconds(0.2f);
                        StartCoroutine(HeartToBar(DayImages[3].transform.position));
                    }
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "collect all hearts");
                    yield return new WaitForSeconds(1f);
                    break;
                case 4:
                    bubbles.GetOneGift(DayImages[5].transform);

                    break;
                case 5:

                    bubbles.GetOneGift(DayImages[5].transform);
                    break;
                case 6:
                    // Called by name, so renaming UnlockCharacter breaks this reward without a
                    // compile error.
                    Invoke("UnlockCharacter", 0.5f);
                    break;

            }

            // The layouts and the window close only after the day's reward step has run.
            foreach (MenuLayout ml in menuLayouts)
                ml.Hide();

            float i2 = 0;
            while (i2 < 1)
            {
                i2 += Time.deltaTime;
                gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, Vector3.zero, i2);
                yield return null;
            }
                
        }

        /// <summary>
        /// Blocks a second GetDay while one is running or after the reward has been taken; only
        /// BeginDay clears it.
        /// </summary>
        bool wasClicked;

        public void GetDayReward()
        {
            if (!wasClicked)
            {
                StartCoroutine(GetDay());
                wasClicked = true;
            }
        }

        /// <summary>
        /// Places the particle effect, the character and its visibility object at one fixed world
        /// point, unlocks the character through MenuLockItem, then refreshes its sprite sorting and
        /// visibility.
        /// </summary>
        void UnlockCharacter()
        {
            GameObject effect = Instantiate<GameObject>(bubbles.Particles);
            effect.transform.position = new Vector3(-204.64f, 5.24f, 0f);
            chUnlock.transform.position = new Vector3(-204.64f, 5.24f, 0f);
            chUnlock.visibilityObject.transform.position = new Vector3(-204.64f, 5.24f, 0f);
            chUnlock.GetComponent<MenuLockItem>().SetLockState(false);
            chUnlock.GetComponent<PickController>().SetSpritesSortingOrders();
            chUnlock.ResetVis();
        }

        void SceneChanged(Scene.Type type)
        {

            // The calendar opens only on non-main scenes, and only when today's day of the month
            // differs from LastDay and LastRecivied + 1 differs from the saved day.
            if (type != Scene.Type.Main)
            {
                currentDay = GameManager.Instance.CurrentDay;
                if (DateTime.Now.Day != GameManager.Instance.LastDay)
                    if(GameManager.Instance.LastRecivied  + 1 != currentDay)
                    {
                        // Past day 6 the week is finished, so the window stays hidden and BeginDay
                        // is not started.
                        if (currentDay > 6)
                        {
                            gameObject.transform.localScale = Vector3.zero;
                            return;
                        }

                        StartCoroutine(BeginDay());
                    }
            }
        }
    }
}
