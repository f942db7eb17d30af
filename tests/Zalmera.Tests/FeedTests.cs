/*
 * Tests eating. A FoodItem held over a character's mouth slot moves on one stage per second of
 * holding. Once fully eaten it is hidden, and it is destroyed when released. Feed builds the scene
 * and presses the food, and Hold moves the pointer, steps once and then runs the clock. The tests
 * read the food's target sprite, its scale and the OnFoodConsumed event.
 */
using System;
using UnityEngine;
using Xunit;

namespace Zalmera.Tests
{
    public class FeedTests
    {
        /// <summary>
        /// Local position of Mom's mouth container. With Mom at the origin it is also the world
        /// point where the food is held.
        /// </summary>
        static readonly Vector2 Mouth = new Vector2(0.4f, 0.6f);

        /// A character (mouth clear of its other slots) and a food prop at (4, 0), pressed.
        static FoodItem Feed(Action<FoodItem> setup)
        {
            FoodItem food = null;
            House.Start(() =>
            {
                House.Character("Mom", Vector2.zero, CharController.CharacterType.MOM, ch => ch.Mouth.container.transform.localPosition = Mouth);
                food = House.Prop("Cake", new Vector2(4, 0), null, go =>
                {
                    FoodItem f = go.AddComponent<FoodItem>();
                    // The prop's first child, its sprite, is what changes look or scale as the
                    // food is eaten.
                    f.targetSprite = go.transform.GetChild(0);
                    f.spriteStages = new[] { House.Sprite(), House.Sprite() };
                    setup(f);
                }).GetComponent<FoodItem>();
            });
            // Pressing at (4, 0) with no delay picks the food, and later calls to Hold keep it
            // pressed while moving it.
            Hold(new Vector2(4, 0), 0);
            return food;
        }

        static void Hold(Vector2 at, float seconds, bool down = true)
        {
            Host.SetPointerWorld(at, down);
            Host.Step();
            // The step applies the new pointer state before the clock runs the given seconds.
            Host.Run(seconds);
        }

        /// Held over the mouth it takes a stage a second; fully eaten it hides and is destroyed only on release.
        [Fact]
        public void FoodEatenBiteByBite()
        {
            Container eatenBy = null;
            FoodItem food = Feed(f => f.OnFoodConsumed += c => eatenBy = c);
            SpriteRenderer look = food.targetSprite.GetComponent<SpriteRenderer>();
            Sprite whole = look.sprite;
            // 0.9 s over the mouth is not yet a bite. Another 0.15 s passes one second and shows
            // stage 0.
            Hold(Mouth, 0.9f);
            Assert.Equal(whole, look.sprite);
            Hold(Mouth, 0.15f);
            Assert.Equal(food.spriteStages[0], look.sprite);
            Hold(Mouth, 1.05f);
            Assert.Equal(food.spriteStages[1], look.sprite);
            // After the last stage, the next bite hides the sprite and raises OnFoodConsumed with
            // the mouth container. The object lives on until the pointer is released.
            Hold(Mouth, 1.05f);
            Assert.False(food.targetSprite.gameObject.activeSelf);
            Assert.Equal("Mouth", eatenBy.name);
            // Unity's overloaded == is used here because it treats a destroyed object as null.
            Assert.True(food != null);
            Hold(Mouth, 0, false);
            Assert.True(food == null);
            Assert.Empty(Host.Exceptions);
        }

        /// Shrinking food loses 1/(stages+2) a bite; leaving the mouth cancels the pending bite.
        [Fact]
        public void BiteRules()
        {
            FoodItem food = Feed(f =>
            {
                f.spriteStages = new Sprite[0];
                f.shrink = true;
            });
            // This is 1.4 s over the mouth in all, but leaving the mouth in between drops the
            // pending bite, so the scale is still 1.
            Hold(Mouth, 0.7f);
            Hold(new Vector2(3, -3), 0.2f);
            Hold(Mouth, 0.7f);
            Assert.Equal(1f, food.targetSprite.localScale.x, 3);
            // A further 0.15 s over the mouth completes a bite, and the scale drops to 0.75.
            Hold(Mouth, 0.15f);
            Assert.Equal(0.75f, food.targetSprite.localScale.x, 3);
            Assert.Empty(Host.Exceptions);
        }
    }
}
