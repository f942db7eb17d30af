using UnityEngine;
using Xunit;

namespace Zalmera.Tests
{
    public class UnlockTests
    {
        static readonly Vector2 Slot = new Vector2(-7.5f, 2.5f);

        /// <summary>A locked figure (price 3) parked while the characters menu is closed, then stars earned and the menu opened.</summary>
        static MenuLockItem Locked(int stars)
        {
            CharController kid = null;
            House.Start(() => kid = MenuTests.Figure("Kid", new Vector2(20, 0), true));
            Host.Step(5);
            GameManager.Instance.StarsColected = stars;
            House.Menu.PressedCharacters();
            Host.Step();
            Assert.Equal(House.Slot0, kid.transform.parent);
            return kid.GetComponent<MenuLockItem>();
        }

        /// <summary>Answers the grown-up sum rightly or wrongly (asked again when all three answers are right).</summary>
        static void Answer(bool right)
        {
            MaturityTest sum = House.Sum;
            string[] p = sum.Formula.text.Split(' ');
            string res = (int.Parse(p[0]) + int.Parse(p[2])).ToString();
            if ((sum.text_A.text == res) == right)
                sum.ChoseA();
            else if ((sum.text_B.text == res) == right)
                sum.ChoseB();
            else if ((sum.text_C.text == res) == right)
                sum.ChoseC();
            else
            {
                sum.BeginTest();
                Answer(right);
            }
        }

        /// <summary>The opened menu shows the price filled by the balance; with enough stars a tap on the parked locked figure unlocks it and spends its price; then it can be dragged out.</summary>
        [Fact]
        public void EnoughStarsUnlockAndSpend()
        {
            MenuLockItem kid = Locked(5);
            StarsBar stars = House.Slot0.GetComponentInChildren<StarsBar>(true);
            GameObject bar = stars.gameObject;
            Assert.True(bar.activeSelf);
            Assert.Equal(3, bar.transform.childCount);
            Assert.True(stars.Effect.activeSelf && bar.transform.GetChild(2).GetChild(0).gameObject.activeSelf);
            House.Tap(Slot);
            Assert.False(kid.IsLocked);
            Assert.Equal(2, GameManager.Instance.StarsColected);
            Assert.Equal("2", House.Menu.StarsText.text);
            Assert.Equal(1, PlayerPrefs.GetInt("Kid"));
            Assert.False(bar.activeSelf);
            House.Drag(Slot, new Vector2(3, 2));
            Assert.Null(kid.transform.parent);
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>Too few stars: it stays parked and the unlocker offers it; only a right sum with a paid store unlocks it.</summary>
        [Theory]
        [InlineData(true, false, true)]
        [InlineData(false, true, true)]
        [InlineData(true, true, false)]
        public void TooFewStarsOfferPurchaseBehindSum(bool right, bool paid, bool stillLocked)
        {
            MenuLockItem kid = Locked(1);
            House.Drag(Slot, new Vector2(3, 2));
            Assert.Equal(House.Slot0, kid.transform.parent);
            Assert.True(House.Unlocker.transform.localScale == Vector3.one);
            Assert.Equal("1.9$", House.Unlocker.Price.text);
            Assert.Equal(1, GameManager.Instance.StarsColected);
            Billing.Store.Paid = paid;
            House.Unlocker.BuyThis();
            Answer(right);
            Assert.Equal(stillLocked, kid.IsLocked);
            Assert.Equal(stillLocked, House.Slot0.GetComponentInChildren<StarsBar>(true).gameObject.activeSelf);
            Assert.Equal(1, GameManager.Instance.StarsColected);
            Assert.Empty(Host.Exceptions);
        }
    }
}
