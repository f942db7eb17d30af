/*
 * Tests the hearts bar and its rewards: tapping a heart, filling the bar to get a wrapped gift,
 * and a flying star. Prefab builds an inactive pickable object and turns it into a prefab. Rewards
 * gives the BubbleManager a gift prefab and reward props, and Lit reads whether a heart icon on
 * the bar is shown. Counts are read from GameManager and from the menu text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Zalmera.Tests
{
    public class HeartsTests
    {
        /// <summary>A pickable prefab (1 x 1); add puts the rest on before it becomes one.</summary>
        internal static GameObject Prefab(string name, Action<GameObject> add)
        {
            GameObject go = new GameObject(name);
            // The object is inactive before becoming a prefab, and add runs before Host.MakePrefab
            // so the extra components are part of the prefab.
            go.SetActive(false);
            House.Child(name + " sprite", go.transform, Vector3.zero).AddComponent<SpriteRenderer>().sprite = House.Sprite();
            go.AddComponent<BoxCollider2D>();
            // A triangle that fits inside the 1 x 1 box.
            go.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0, 0.5f) };
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<PickController>();
            if (add != null)
                add(go);
            return Host.MakePrefab(go);
        }

        /// <summary>The gift prefab and one reward prop a point, for the BubbleManager.</summary>
        internal static void Rewards(params Vector2[] at)
        {
            House.Bubbles.Gift = Prefab("Gift", g => g.AddComponent<WrappedGift>());
            foreach (Vector2 p in at)
                House.Bubbles.Rewards.Add(House.Prop("Reward", p).gameObject);
        }

        static bool Lit(int i)
        {
            return House.Bar.heartsTransform.GetChild(i).GetComponent<Image>().enabled;
        }

        /// <summary>A tapped heart flies to the bar in a second: one more heart, saved, one more icon lit.</summary>
        [Fact]
        public void TappedHeartFliesToBar()
        {
            HeartItem heart = null;
            House.Start(() => heart = House.Prop("Heart", new Vector2(2, 0), null, go => go.AddComponent<HeartItem>()).GetComponent<HeartItem>());
            Assert.False(heart.gameObject.activeSelf);
            Assert.False(Lit(0));
            heart.ShowHeart();
            // The heart can be tapped 0.3 s after ShowHeart.
            Host.Run(0.3f);
            House.Tap(new Vector2(2, 0));
            // The heart is counted only when it lands: not after 0.5 s, but after 1.1 s.
            Host.Run(0.5f);
            Assert.Equal(0, GameManager.Instance.HeartsCollected);
            Host.Run(0.6f);
            Assert.Equal(1, GameManager.Instance.HeartsCollected);
            Assert.True(Lit(0));
            Assert.False(Lit(1));
            Assert.False(heart.gameObject.activeSelf);
            // Once collected, the heart is hidden and back at its start point.
            Assert.True(heart.transform.position == new Vector3(2, 0, 0));
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>A full bar gives the next reward wrapped; it unwraps only after the finger holds still 1.4 s; given rewards stay out next game.</summary>
        [Fact]
        public void FullBarGivesGiftThatUnwrapsOnStillHold()
        {
            House.Start(() => Rewards(new Vector2(3, -2), new Vector2(-3, -2)));
            GameObject reward = House.Bubbles.Rewards[0];
            Host.Run(0.2f);
            Assert.False(reward.activeSelf);
            // Seven hearts light the icon at index 6 and fill the bar, so Animate hands out the
            // first reward wrapped and resets the count to 0.
            GameManager.Instance.HeartsCollected = 7;
            House.Menu.UpdateStarsAmmount();
            Assert.True(Lit(6));
            House.Bar.Animate();
            Host.Run(0.3f);
            WrappedGift gift = UnityEngine.Object.FindObjectOfType<WrappedGift>();
            Assert.Same(reward, gift.original);
            Assert.Equal(0, GameManager.Instance.HeartsCollected);
            Assert.False(Lit(0));

            Vector2 at = gift.transform.position;
            // Holding for 1 s, moving 0.5, then holding 1 s more does not unwrap, because the move
            // restarts the 1.4 s hold. Another 0.5 s of holding still, 1.5 s in all, shows the
            // reward and hides the gift.
            Host.SetPointerWorld(at, true);
            Host.Run(1f);
            Host.SetPointerWorld(at + new Vector2(0.5f, 0), true);
            Host.Run(1f);
            Assert.False(reward.activeSelf);
            Host.Run(0.5f);
            Assert.True(reward.activeSelf);
            Assert.False(gift.gameObject.activeSelf);
            Host.SetPointerWorld(at, false);
            Host.Step(2);
            Assert.Empty(Host.Exceptions);

            // In the next game, started with true, the reward already given is shown, while the
            // other one stays hidden.
            House.Start(() => Rewards(new Vector2(3, -2), new Vector2(-3, -2)), true);
            Host.Run(0.2f);
            Assert.True(House.Bubbles.Rewards[0].activeSelf);
            Assert.False(House.Bubbles.Rewards[1].activeSelf);
        }

        /// <summary>A flying star adds to the stars balance when it lands, and the menu shows it.</summary>
        [Fact]
        public void FlyingStarAddsToStars()
        {
            StarItem star = null;
            House.Start(() => star = House.Make("Star", new Vector2(1, 1), null, go => go.AddComponent<StarItem>()).GetComponent<StarItem>());
            // StarGo sends the star flying. The count rises between 0.3 s and 0.7 s, the menu
            // shows 1, and the star is destroyed.
            star.StarGo();
            Host.Run(0.3f);
            Assert.Equal(0, GameManager.Instance.StarsColected);
            Host.Run(0.4f);
            Assert.Equal(1, GameManager.Instance.StarsColected);
            Assert.Equal("1", House.Menu.StarsText.text);
            Assert.True(star == null);
            Assert.Empty(Host.Exceptions);
        }
    }
}
