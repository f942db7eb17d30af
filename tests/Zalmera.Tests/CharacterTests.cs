/*
 * Tests of the stances characters take by where they are put. Each test builds slots and
 * characters in House.Start, moves them with House.Drag from one world point to another, then
 * checks the parent, CurrentStance, the PickController's main sprite, and the local positions of
 * the hat and hand containers. T and S are short names for the character and stance enums.
 */
using UnityEngine;
using Xunit;
using T = Zalmera.CharController.CharacterType;
using S = Zalmera.CharController.StanceTypes;

namespace Zalmera.Tests
{
    public class CharacterTests
    {
        /// <summary>A figure on a chair at load sits; one dragged into a bed sleeps; one dragged onto a chair sits, and stands again off it.</summary>
        [Fact]
        public void FigureSitsOnChairAndSleepsInBed()
        {
            Container chair = null, bed = null;
            CharController dad = null, girl = null, boy = null;
            House.Start(() =>
            {
                chair = House.Slot("Chair", new Vector2(3, 0), TagName.SittingArea, null, 5, null, 2, 2);
                Container armchair = House.Slot("Armchair", new Vector2(6, -3), TagName.SittingArea);
                // The boy is parented to the armchair while the scene is built, so his sitting
                // stance comes from loading, not from a drag.
                boy = House.Character("Boy", new Vector2(6, -3), T.BOY, ch => ch.transform.SetParent(armchair.transform));
                bed = House.Slot("Bed", new Vector2(-4, -2), TagName.SleepingArea, null, 5, null, 3);
                dad = House.Character("Dad", new Vector2(-2, 2), T.DAD);
                girl = House.Character("Girl", new Vector2(-4, 2), T.GIRL);
            });
            Assert.Equal(S.SITTING, boy.CurrentStance);
            // The drag starts on the girl's own spot and ends on the bed.
            House.Drag(new Vector2(-4, 2), new Vector2(-4, -2));
            Assert.True(girl.transform.parent == bed.transform && girl.CurrentStance == S.SLEEPING && girl.GetComponent<PickController>().MainSprite.sprite == girl.Sleeping);
            // Sleeping puts the hat container at (0.95, 0, 0), to the side. Standing puts it at
            // (0, 0.95, 0), as checked below.
            Assert.Equal(new Vector3(0.95f, 0, 0), girl.Hat.container.transform.localPosition);

            // The same SpriteRenderer is kept, so later checks see its sprite change with the
            // stance.
            SpriteRenderer body = dad.GetComponent<PickController>().MainSprite;
            House.Drag(new Vector2(-2, 2), new Vector2(3, 0));
            Assert.True(dad.transform.parent == chair.transform && dad.CurrentStance == S.SITTING && body.sprite == dad.Sitting);
            // Sitting lowers the hat to 0.45 and puts the right hand at (0.6, -0.5).
            Assert.Equal(new Vector3(0, 0.45f, 0), dad.Hat.container.transform.localPosition);
            Assert.Equal(new Vector3(0.6f, -0.5f, 0), dad.RightHand.container.transform.localPosition);

            // Dropped at (0, 3), where there is no slot, Dad stands again.
            House.Drag(new Vector2(3, 0), new Vector2(0, 3));
            Assert.True(dad.CurrentStance == S.STANDING && body.sprite == dad.Standing);
            Assert.Equal(new Vector3(0, 0.95f, 0), dad.Hat.container.transform.localPosition);
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>A baby put in DAD's hand is thrown out upright; in MOM's hand it stays, tilted.</summary>
        [Fact]
        public void MomKeepsBabyInHandOthersDropIt()
        {
            CharController mom = null, baby = null;
            House.Start(() =>
            {
                mom = House.Character("Mom", new Vector2(-4, 0), T.MOM);
                House.Character("Dad", new Vector2(4, 0), T.DAD);
                baby = House.Character("Baby", new Vector2(0, 3), T.BABYBOY);
            });
            // The baby is dropped 0.6 right of Dad at (4, 0). It ends with no parent and a
            // non-kinematic body, so it falls, upright.
            House.Drag(new Vector2(0, 3), new Vector2(4.6f, 0));
            Assert.True(baby.transform.parent == null && !baby.GetComponent<Rigidbody2D>().isKinematic && baby.transform.eulerAngles.z == 0);

            // Same 0.6 offset, now from Mom at (-4, 0). After 5 more steps the baby sits in her
            // right hand container, kinematic and at 30 degrees.
            House.Drag(new Vector2(4.6f, 0), new Vector2(-3.4f, 0));
            Host.Step(5);
            Assert.True(baby.transform.parent == mom.RightHand.container.transform && baby.GetComponent<Rigidbody2D>().isKinematic);
            Assert.Equal(30f, baby.transform.eulerAngles.z, 3);
            Assert.Empty(Host.Exceptions);
        }
    }
}
