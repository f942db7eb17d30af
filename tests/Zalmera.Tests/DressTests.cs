/*
 * Tests how outfits (ClothSetup) are worn, swapped, thrown out and shown on characters, on
 * mannequins and on a lone outfit slot. Outfits are moved with House.Drag to a point just below a
 * character's outfit container. Results are read from the outfit's parent, scale, collider and the
 * sprite on its PickController's main sprite. Outfits parented inside the House.Start callback
 * count as placed at load, and the code then keeps or throws them out by fit.
 */
using UnityEngine;
using Xunit;
using T = Zalmera.CharController.CharacterType;

namespace Zalmera.Tests
{
    public class DressTests
    {
        /// <summary>
        /// Returns the sprite an outfit shows now, which the tests compare with its Standing,
        /// Sitting and Folded sprites.
        /// </summary>
        static Sprite Look(ClothSetup c) => c.GetComponent<PickController>().MainSprite.sprite;

        /// <summary>
        /// Gives a drop point 0.15 below the character's outfit container, used as the drag target
        /// that dresses that character.
        /// </summary>
        static Vector2 Slot(CharController ch) => (Vector2)ch.Outfit.container.transform.position + new Vector2(0, -0.15f);

        /// Outfits in slots at load worn or thrown out; a wrong fit thrown out folded, the worn one kept; fits worn per type and size; a swap folds and drops the old one; sitting switches the look.
        [Fact]
        public void OutfitsWornSwappedAndSeated()
        {
            CharController mom = null, teen = null, dad = null;
            ClothSetup a = null, b = null, c = null, d = null, e = null;
            House.Start(() =>
            {
                // Mom's Clothing has removeAnim on. The outfit swapped off her later is checked
                // after it has fallen for 20 steps.
                mom = House.Character("Mom", new Vector2(0, 2), T.MOM, ch => ch.Outfit.container.GetComponent<Clothing>().removeAnim = true);
                teen = House.Character("Teen", new Vector2(-5, 2), T.TEENGIRL);
                House.Slot("Chair", new Vector2(5, -3), TagName.SittingArea);
                a = House.Outfit("A", new Vector2(-3, -2), T.MOM, T.TEENGIRL);
                // A gets a second standing sprite. Teen wearing A shows that second sprite, while
                // Mom shows the first.
                a.Standing = new[] { a.Standing[0], House.Sprite() };
                b = House.Outfit("B", new Vector2(3, -2), T.MOM);
                c = House.Outfit("C", new Vector2(0, -3), T.DAD);
                d = House.Outfit("D", Vector2.zero, T.MOM);
                dad = House.Character("Dad", new Vector2(6, 2), T.DAD);
                // D fits only MOM but is placed on Dad's container at load, so it must be thrown
                // out folded.
                d.transform.SetParent(dad.Outfit.container.transform, false);
                e = House.Outfit("E", Vector2.zero, T.TEENGIRL);
                // E fits TEENGIRL and is placed on Teen at load, so it stays worn.
                e.transform.SetParent(teen.Outfit.container.transform, false);
            });
            Assert.Null(d.transform.parent);
            Assert.Equal(d.Folded, Look(d));
            Assert.Equal(e.Standing[0], Look(e));
            // Worn by Teen, an outfit is scaled to 0.9. On Mom it is 1.2, and off any figure it is
            // 1.
            Assert.Equal(new Vector3(0.9f, 0.9f, 1), e.transform.localScale);

            // C fits only DAD, so dropping it on Teen throws it out folded with its collider on,
            // and Teen keeps E.
            House.Drag(new Vector2(0, -3), Slot(teen));
            Assert.Null(c.transform.parent);
            Assert.Equal(c.Folded, Look(c));
            Assert.True(c.GetComponent<BoxCollider2D>().enabled);
            Assert.Equal(teen.Outfit.container.transform, e.transform.parent);
            // After these two drags onto Dad, C (a DAD fit) is worn by Dad, and D, thrown out at
            // load, stays off.
            House.Drag(new Vector2(-5, 1.7f), Slot(dad));
            House.Drag(new Vector2(6, 1.7f), Slot(dad));
            Assert.Null(d.transform.parent);
            Assert.Equal(dad.Outfit.container.transform, c.transform.parent);

            // A fits MOM, so it is worn at scale 1.2 with its first standing sprite, and its
            // collider is turned off.
            House.Drag(new Vector2(-3, -2), Slot(mom));
            Assert.Equal(mom.Outfit.container.transform, a.transform.parent);
            Assert.Equal(a.Standing[0], Look(a));
            Assert.Equal(new Vector3(1.2f, 1.2f, 1), a.transform.localScale);
            Assert.False(a.GetComponent<BoxCollider2D>().enabled);

            // B replaces A on Mom, so A is unparented, shown folded and left to fall.
            House.Drag(new Vector2(3, -2), Slot(mom));
            Assert.Equal(mom.Outfit.container.transform, b.transform.parent);
            Assert.Null(a.transform.parent);
            Assert.Equal(a.Folded, Look(a));
            Host.Step(20);
            // Fallen from y 1.7 by the slot's reach to the character's base (0.86).
            Assert.Equal(0.84f, a.transform.position.y, 2);
            // Off any figure the scale goes back to 1.
            Assert.Equal(Vector3.one, a.transform.localScale);

            // A is picked where it landed and put on Teen. It shows its second standing sprite at
            // scale 0.9, and E is swapped off and folded.
            House.Drag(new Vector2(0, 0.5f), Slot(teen));
            Assert.Equal(a.Standing[1], Look(a));
            Assert.Equal(new Vector3(0.9f, 0.9f, 1), a.transform.localScale);
            Assert.Equal(e.Folded, Look(e));

            // Dragging Mom from (0, 2.6) onto the Chair slot seats her, and B, which she wears,
            // switches to its first sitting sprite.
            House.Drag(new Vector2(0, 2.6f), new Vector2(5, -3));
            Assert.Equal(CharController.StanceTypes.SITTING, mom.CurrentStance);
            Assert.Equal(b.Sitting[0], Look(b));
            Assert.Empty(Host.Exceptions);
        }

        /// A mannequin sizes the outfit for its body and frees it to be picked; its closet buttons step and wrap the outfit group.
        [Fact]
        public void MannequinClosetButtonStepsGroup()
        {
            MannequinContainers set = null;
            ClothSetup outfit = null;
            House.Start(() =>
            {
                Mannequins closet = new GameObject("Closet").AddComponent<Mannequins>();
                set = House.Child("Set", closet.transform, Vector3.zero).AddComponent<MannequinContainers>();
                // Six mannequins and six hat slots form one group. The formula 2 * (i % 3) - 4
                // gives x values -4, -2, 0 twice, so the first three and the last three share
                // spots and are shown one half at a time.
                set.outfitContainers = new MannequinContainer[6];
                set.hatContainers = new Container[6];
                for (int i = 0; i < 6; i++)
                {
                    set.hatContainers[i] = House.Slot("Hat", new Vector2(2 * (i % 3) - 4, 2), TagName.CharHat, set.transform);
                    set.outfitContainers[i] = House.Slot("Mannequin", new Vector2(2 * (i % 3) - 4, 0), TagName.Mannequin, set.transform, 5, s =>
                    {
                        // These are Teen mannequins, and the TEENBOY suit is scaled to 0.67 on
                        // them.
                        s.gameObject.AddComponent<MannequinContainer>().type = MannequinContainer.Type.Teen;
                        s.gameObject.AddComponent<OverriderSortOrder>();
                        s.gameObject.AddComponent<Clothing>();
                    }).GetComponent<MannequinContainer>();
                }
                closet.mannequinsContainers = new[] { set };
                House.Prop("Wheel", new Vector2(6, -3), null, go => go.AddComponent<ClosetWheel>().mannequins = closet);
                for (int i = 0; i < 2; i++)
                {
                    // Two press-only buttons sit at (2, -3) and (4, -3) with types 0 and 1. The
                    // taps below show that the one at (4, -3) steps from the second half back to
                    // the first and on again.
                    ClosetControllerBtn btn = House.Prop("Button", new Vector2(2 + 2 * i, -3)).gameObject.AddComponent<ClosetControllerBtn>();
                    btn.GetComponent<PickController>().disableMove = true;
                    btn.type = (ClosetControllerBtn.Type)i;
                    btn.mannequins = closet;
                    btn.doors = new DoorController[0];
                }
                outfit = House.Outfit("Suit", new Vector2(0, -3), T.TEENBOY);
            });
            // Dropping the suit on the first mannequin at (-4, 0) sizes it to 0.67 and turns its
            // collider off. After 0.15 s it can be picked again.
            House.Drag(new Vector2(0, -3), new Vector2(-4, 0));
            Assert.Equal(new Vector3(0.67f, 0.67f, 1), outfit.transform.localScale);
            Assert.False(outfit.GetComponent<BoxCollider2D>().enabled);
            Host.Run(0.15f);
            Assert.True(outfit.GetComponent<BoxCollider2D>().enabled);

            bool[] first = { true, true, true, false, false, false }, second = { false, false, false, true, true, true };
            bool[] Shown() => System.Array.ConvertAll(set.outfitContainers, m => m.Active);
            Assert.Equal(first, Shown());
            // The switch is not immediate: the shown half changes only after 0.5 s, and the worn
            // suit goes inactive along with its hidden mannequin.
            House.Tap(new Vector2(2, -3));
            Assert.Equal(first, Shown());
            Host.Run(0.5f);
            Assert.Equal(second, Shown());
            Assert.False(outfit.gameObject.activeInHierarchy);
            House.Tap(new Vector2(4, -3));
            Host.Run(0.5f);
            Assert.Equal(first, Shown());
            House.Tap(new Vector2(4, -3));
            Host.Run(0.5f);
            Assert.Equal(second, Shown());
            Assert.Empty(Host.Exceptions);
        }

        /// An outfit slot standing alone, on no figure and no mannequin, takes an outfit and shows its standing look.
        [Fact]
        public void LoneOutfitSlotShowsStandingLook()
        {
            Container stand = null;
            ClothSetup outfit = null;
            House.Start(() =>
            {
                // The slot has no figure or mannequin above it, only Clothing and a sort-order
                // overrider. A MOM outfit dropped on it shows its first standing sprite.
                stand = House.Slot("Stand", new Vector2(-4, 0), TagName.CharOutfit, null, 5, s =>
                {
                    s.gameObject.AddComponent<OverriderSortOrder>();
                    s.gameObject.AddComponent<Clothing>();
                });
                outfit = House.Outfit("Dress", new Vector2(0, -3), T.MOM);
            });
            House.Drag(new Vector2(0, -3), new Vector2(-4, 0));
            Assert.Equal(stand.transform, outfit.transform.parent);
            Assert.Equal(outfit.Standing[0], Look(outfit));
            Assert.Empty(Host.Exceptions);
        }
    }
}
