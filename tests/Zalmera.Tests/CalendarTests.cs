/*
 * Tests of the daily reward calendar, a DayReward on the menu canvas. Calendar builds the
 * component by hand: images for seven days, with a cover, a prize and a tick for only the first
 * six. It also links House's bubbles and menu layouts and adds a particle prefab and a HeartsTests
 * heart prefab. The tests open rooms through ScreenManager, let time pass with Host.Run, tap with
 * GetDayReward, and read the day counters in GameManager. A localScale of zero means the calendar
 * is shut and one means it is open. Restarting House with true keeps what was saved, so a second
 * start sees the first one's days.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Zalmera.Tests
{
    public class CalendarTests
    {
        /// <summary>The calendar on the menu canvas: seven days, covers, prizes and ticks, a heart and a particle prefab.</summary>
        static DayReward Calendar()
        {
            DayReward d = House.Child("Calendar", House.Menu.transform, Vector3.zero).AddComponent<DayReward>();
            d.Day = House.Sprite();
            d.Today = House.Sprite();
            d.DayImages = new Image[7];
            d.ThisDayImages = new Image[7];
            // Six entries against seven day images: the last day has no cover, prize or tick, so
            // each loop over these must stop at index 5.
            d.coverToHide = new GameObject[6];
            d.prizeToShow = new GameObject[6];
            d.Checked = new GameObject[6];
            for (int i = 0; i < 7; i++)
            {
                // The days are spread 2 apart on x, from -6 to 6.
                d.DayImages[i] = House.Child("Day" + i, d.transform, new Vector3(2 * i - 6, 0, 0)).AddComponent<Image>();
                d.ThisDayImages[i] = House.Child("This", d.DayImages[i].transform, Vector3.zero).AddComponent<Image>();
                if (i < 6)
                {
                    d.coverToHide[i] = House.Child("Cover", d.DayImages[i].transform, Vector3.zero);
                    d.prizeToShow[i] = House.Child("Prize", d.DayImages[i].transform, Vector3.zero);
                    // Prizes and ticks start hidden; the calendar shows them for today and for
                    // claimed days.
                    d.prizeToShow[i].SetActive(false);
                    d.Checked[i] = House.Child("Tick", d.DayImages[i].transform, Vector3.zero);
                    d.Checked[i].SetActive(false);
                }
            }
            d.bubbles = House.Bubbles;
            d.menuLayouts = House.Menu.layouts;
            GameObject p = new GameObject("Sparkle");
            p.SetActive(false);
            p.AddComponent<ParticleSystem>();
            d.particle = Host.MakePrefab(p);
            // This is the same heart prefab builder HeartsTests uses, given no second argument.
            d.Heart = HeartsTests.Prefab("Heart", null);
            return d;
        }

        /// <summary>On a new day a room other than Main opens the calendar; a tap gives day 0's gift and advances the day, saved; the same day it stays shut.</summary>
        [Fact]
        public void NewDayCalendarGivesTodaysRewardOnce()
        {
            DayReward cal = null;
            // Rewards placed at (3, -2) supply House.Bubbles.Rewards, whose first entry is later
            // checked as the gift's original.
            House.Start(() => { cal = Calendar(); HeartsTests.Rewards(new Vector2(3, -2)); });
            ScreenManager.Instance.GoToScene(Scene.Type.Main);
            Host.Run(2.5f);
            // After 2.5 s in Main the calendar is still scaled to zero.
            Assert.True(cal.transform.localScale == Vector3.zero);
            // PropsRoom opens it, with day 0 uncovered, its prize shown and the Today sprite on
            // it.
            ScreenManager.Instance.GoToScene(Scene.Type.PropsRoom);
            Host.Run(2.5f);
            Assert.True(cal.transform.localScale == Vector3.one);
            Assert.False(cal.coverToHide[0].activeSelf);
            Assert.True(cal.prizeToShow[0].activeSelf);
            Assert.Same(cal.Today, cal.ThisDayImages[0].sprite);

            cal.GetDayReward();
            Host.Run(1.5f);
            Assert.Equal(1, GameManager.Instance.CurrentDay);
            // LastDay holds the day of the month from the local clock.
            Assert.Equal(DateTime.Now.Day, GameManager.Instance.LastDay);
            WrappedGift gift = Assert.Single(UnityEngine.Object.FindObjectsOfType<WrappedGift>());
            Assert.Same(House.Bubbles.Rewards[0], gift.original);
            Assert.True(cal.transform.localScale == Vector3.zero);
            Assert.Empty(Host.Exceptions);

            // The restart keeps the save. With LastDay set to today, Auditorium leaves the
            // calendar shut.
            House.Start(() => cal = Calendar(), true);
            Assert.Equal(1, GameManager.Instance.CurrentDay);
            ScreenManager.Instance.GoToScene(Scene.Type.Auditorium);
            Host.Run(2.5f);
            Assert.True(cal.transform.localScale == Vector3.zero);
        }

        /// <summary>Day 1's reward sends seven hearts to the gift bar; a tap while the calendar closes gives nothing more.</summary>
        [Fact]
        public void SecondDaySendsSevenHearts()
        {
            House.Start();
            // These values are saved and then restarted on, so the calendar reads them as loaded
            // state.
            GameManager.Instance.CurrentDay = 1;
            GameManager.Instance.LastRecivied = 1;
            SaveManager.Instance.SaveGame();
            DayReward cal = null;
            House.Start(() => cal = Calendar(), true);
            ScreenManager.Instance.GoToScene(Scene.Type.PropsRoom);
            Host.Run(2.5f);
            // Day 0 loads ticked, as already claimed.
            Assert.True(cal.Checked[0].activeSelf);
            cal.GetDayReward();
            Host.Run(3.8f);
            // This tap comes 3.8 s after the first, while the calendar is closing. The counts
            // below show it gives nothing.
            cal.GetDayReward();
            Host.Run(0.2f);
            Assert.Equal(7, GameManager.Instance.HeartsCollected);
            Assert.Equal(2, GameManager.Instance.CurrentDay);
            // The seventh heart slot, at index 6, has its image switched on: one slot per heart.
            Assert.True(House.Bar.heartsTransform.GetChild(6).GetComponent<Image>().enabled);
            Assert.Empty(Host.Exceptions);
        }
    }
}
