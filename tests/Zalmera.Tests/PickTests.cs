/*
 * Tests how props move between Container slots. House.Slot makes a slot with a tag, an item
 * sorting order and an optional setup callback. House.Prop makes a PickController, optionally
 * already inside a slot. House.Drag presses, moves and releases the pointer in world space. The
 * slot behaviours under test are refusing, replacing, destroying, animating and z-stacking
 * arrivals, hiding content, and per-slot poses. Event handlers append to a log string, so one
 * assertion checks both which events fire and in what order.
 */
using UnityEngine;
using Xunit;

namespace Zalmera.Tests
{
    public class PickTests
    {
        /// <summary>A prop dragged from slot to slot takes the order of the slot; a bare slot (a hand) leaves it its own sorting; a disabled slot takes nothing.</summary>
        [Fact]
        public void PropDraggedFromOneSlotIntoAnother()
        {
            Container a = null, b = null, hand = null;
            PickController prop = null;
            House.Start(() =>
            {
                // The fifth argument is the sorting order a received prop takes: 5 for A and 7 for
                // B, so the order after a drop shows which slot set it.
                a = House.Slot("A", new Vector2(-3, 0), TagName.WallTable, null, 5);
                b = House.Slot("B", new Vector2(3, 0), TagName.WallTable, null, 7);
                prop = House.Prop("Cup", new Vector2(-3, 0), a.transform);
                // The hand is a bare Container on a plain object, without the settings House.Slot
                // applies, which is why a prop placed there keeps its own sorting.
                hand = House.Make("Hand", new Vector2(0, 3), null, go => go.AddComponent<Container>()).GetComponent<Container>();
            });
            string log = "";
            prop.OnWasRemoved += c => log += "removed " + c.name + ";";
            prop.OnWasAccepted += c => log += "accepted " + c.name + ";";
            // Neither the press nor the release is at a slot's centre, yet the prop ends at
            // localPosition zero under B, because it snaps to the anchor.
            House.Drag(new Vector2(-3, 0.2f), new Vector2(3.1f, 0.3f));
            Assert.Equal("removed A;accepted B;", log);
            Assert.Equal(b.transform, prop.transform.parent);
            Assert.Equal(Vector3.zero, prop.transform.localPosition);
            Assert.Equal(7, prop.MainSprite.sortingOrder);
            House.Drag(new Vector2(3, 0), new Vector2(0, 3));
            Assert.Equal(hand.transform, prop.transform.parent);
            // Default layer with order 2 is the prop's own sorting, the same values that
            // LooseDropFreezesOnlyOverFreezeLayer expects after a loose drop.
            Assert.Equal(("Default", 2), (prop.MainSprite.sortingLayerName, prop.MainSprite.sortingOrder));
            b.Disabled = true;
            House.Drag(new Vector2(0, 3), new Vector2(3, 0));
            // The disabled slot refuses the drop and leaves the prop loose at (3, 0), which is
            // where the next drag picks it up.
            Assert.True(b.Disabled && prop.transform.parent == null);
            b.Disabled = false;
            House.Drag(new Vector2(3, 0), new Vector2(3, 0.2f));
            Assert.True(!b.Disabled && prop.transform.parent == b.transform);
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>A full slot refuses; descardLastItem throws the old item out; destroyObj removes arrivals without content, each as it lands.</summary>
        [Fact]
        public void ReceiveRefusesReplacesAndDestroys()
        {
            Container full = null, swap = null, bin = null, binAnim = null;
            PickController[] p = new PickController[9];
            House.Start(() =>
            {
                full = House.Slot("Full", new Vector2(-4, 2), TagName.WallTable);
                swap = House.Slot("Swap", new Vector2(0, 2), TagName.WallTable, null, 5, s => s.descardLastItem = true);
                bin = House.Slot("Bin", new Vector2(4, 2), TagName.WallTable, null, 5, s => s.destroyObj = true);
                binAnim = House.Slot("BinAnim", new Vector2(4, -2), TagName.WallTable, null, 5, s => { s.destroyObj = true; s.moveAnimation = true; s.AcceptMultipleObj = true; });
                p[7] = House.Prop("P7", new Vector2(-4, 0));
                p[8] = House.Prop("P8", new Vector2(-2, 0));
                for (int i = 0; i < 6; i++)
                    p[i] = House.Prop("P" + i, new Vector2(i - 4, -3));
                // The Bag's setup callback builds a Pocket slot as the Bag's child and puts the
                // prop In there, so the Bag has content.
                p[6] = House.Prop("Bag", new Vector2(3, -3), null, go => House.Prop("In", new Vector2(3, -3), House.Slot("Pocket", new Vector2(3, -3), TagName.Null, go.transform).transform));
            });
            string log = "";
            p[2].OnWasDescarded += s => log += "descarded " + s.name + ";";
            p[4].OnSelfDestroy += () => log += "gone;";
            // Receive is called directly, without a drag. The single Full slot keeps P0 and
            // refuses P1.
            full.Receive(p[0]);
            full.Receive(p[1]);
            // Swap has descardLastItem set, so P3 arriving pushes P2 out. P2 fires OnWasDescarded
            // with Swap, loses its parent, and gets a non-kinematic rigidbody and an enabled
            // collider.
            swap.Receive(p[2]);
            swap.Receive(p[3]);
            // Bin destroys P4 as it lands, but the Bag has content, so it is left loose instead.
            bin.Receive(p[4]);
            bin.Receive(p[6]);
            // BinAnim animates arrivals, so P5 survives the first frame and is gone only twelve
            // frames later, when its flight ends.
            binAnim.Receive(p[5]);
            Host.Step();
            Assert.Equal("descarded Swap;gone;", log);
            Assert.True(p[1].transform.parent == null && p[0].transform.parent == full.transform && p[3].transform.parent == swap.transform);
            Assert.True(p[2].transform.parent == null && !p[2].RigidbodyObj.isKinematic && p[2].BoxColliderObj.enabled);
            // Unity's overloaded equality makes a destroyed object compare equal to null, even
            // though the reference is still held.
            Assert.True(p[4] == null && p[6].transform.parent == null && p[5] != null);
            Host.Step(12);
            Assert.True(p[5] == null);
            // The second lands while the first still flies in; each goes when it arrives.
            House.Drag(new Vector2(-4, 0), new Vector2(4, -2));
            House.Drag(new Vector2(-2, 0), new Vector2(4, -2));
            Host.Step(12);
            Assert.True(p[7] == null && p[8] == null);
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>Arrivals in a multi-item slot fly to the anchor, collider off, then stack in z.</summary>
        [Fact]
        public void MultiSlotAnimatesArrivalsAndStacksThemInZ()
        {
            Container shelf = null;
            PickController[] p = new PickController[3];
            House.Start(() =>
            {
                shelf = House.Slot("Shelf", Vector2.zero, TagName.WallTable, null, 5, s => { s.AcceptMultipleObj = true; s.moveAnimation = true; s.gameObject.AddComponent<ContainerZReordering>(); }, 3);
                for (int i = 0; i < 3; i++)
                    p[i] = House.Prop("P" + i, new Vector2(-3 + 3 * i, 3));
            });
            for (int i = 0; i < 3; i++)
            {
                shelf.Receive(p[i]);
                Host.Step();
                // One frame after Receive the item is in flight: the slot reports isAnimating, the
                // item's collider is off, and the item is still above the anchor because it
                // started 3 units higher.
                Assert.True(shelf.isAnimating && !p[i].BoxColliderObj.enabled && p[i].transform.localPosition.y > 0);
                Host.Step(12);
                // After twelve more frames the flight is over, the collider is back on and the
                // item has the slot's order of 5.
                Assert.True(!shelf.isAnimating && p[i].BoxColliderObj.enabled && p[i].MainSprite.sortingOrder == 5);
            }
            for (int i = 0; i < 3; i++)
                Assert.Equal(new Vector3(0, 0, -0.1f * i), p[i].transform.localPosition);
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>Hidden content cannot be picked; showing it turns on only the colliders that were on.</summary>
        [Fact]
        public void HideContentTurnsContentCollidersOffAndBack()
        {
            Container drawer = null;
            PickController a = null, b = null;
            House.Start(() =>
            {
                drawer = House.Slot("Drawer", Vector2.zero, TagName.WallTable, null, 5, null, 3);
                a = House.Prop("A", Vector2.zero, drawer.transform);
                b = House.Prop("B", Vector2.zero, drawer.transform);
            });
            // B's collider is switched off before hiding so the restore can show that only
            // colliders that were on come back.
            b.BoxColliderObj.enabled = false;
            drawer.HideContent(true);
            House.Drag(Vector2.zero, new Vector2(3, 3));
            Collider2D own = drawer.GetComponent<Collider2D>();
            // Hiding also turns off the drawer's own collider, so the drag from the origin picks
            // up nothing and A stays inside.
            Assert.True(a.transform.parent == drawer.transform && drawer.ContentHidden && !a.BoxColliderObj.enabled && !own.enabled);
            drawer.HideContent(false);
            Assert.True(a.BoxColliderObj.enabled && own.enabled && !drawer.ContentHidden && !b.BoxColliderObj.enabled);
        }

        /// <summary>A loose drop stays kinematic only over L_FREEZE and gets its sorting back.</summary>
        [Fact]
        public void LooseDropFreezesOnlyOverFreezeLayer()
        {
            PickController p = null;
            House.Start(() =>
            {
                p = House.Prop("Toy", new Vector2(-4, 2));
                GameObject shelf = House.Child("Shelf", null, new Vector3(0, -3, 0));
                shelf.layer = LayerMask.NameToLayer("L_FREEZE");
                // The freeze collider is 4 by 1 and centred at (0, -3), so it covers x -2 to 2 and
                // y -3.5 to -2.5. The drop at (0, -2.6) lands inside it and the drop at (4, -2.6)
                // lands outside.
                shelf.AddComponent<BoxCollider2D>().size = new Vector2(4, 1);
            });
            House.Drag(new Vector2(-4, 2), new Vector2(0, -2.6f));
            Assert.True(p.onFreezeLayer && p.RigidbodyObj.isKinematic && p.MainSprite.sortingLayerName == "Default" && p.MainSprite.sortingOrder == 2);
            House.Drag(new Vector2(0, -2.6f), new Vector2(4, -2.6f));
            Assert.False(p.onFreezeLayer || p.RigidbodyObj.isKinematic);
        }

        /// <summary>A disableMove pick stays put and only reports press and release.</summary>
        [Fact]
        public void DisableMovePickOnlyReportsPress()
        {
            Container a = null;
            PickController p = null;
            House.Start(() =>
            {
                a = House.Slot("A", Vector2.zero, TagName.WallTable);
                p = House.Prop("Lever", Vector2.zero, a.transform, go => go.GetComponent<PickController>().disableMove = true);
            });
            string log = "";
            p.OnMouseDown += () => log += "down;";
            p.OnMouseUp += () => log += "up;";
            p.OnWasRemoved += s => log += "removed;";
            House.Drag(Vector2.zero, new Vector2(3, 3));
            // Press and release still fire, but no removal is reported and the prop stays at the
            // origin inside A.
            Assert.Equal("down;up;", log);
            Assert.True(p.transform.parent == a.transform && p.transform.position == Vector3.zero);
        }

        /// <summary>Per-slot poses: RotateInContainer mirrors and undoes it; HandleInContainer rotates, scales, flips.</summary>
        [Fact]
        public void PropTakesThePoseOfItsSlot()
        {
            PickController p = null;
            House.Start(() =>
            {
                House.Slot("Shelf", new Vector2(-3, 0), TagName.WallTable);
                House.Slot("Hand", new Vector2(3, 0), TagName.CharHandR);
                p = House.Prop("Cup", new Vector2(0, 3), null, go =>
                {
                    go.AddComponent<RotateInContainer>().tagName = TagName.WallTable;
                    go.AddComponent<HandleInContainer>().ContaineHandelers = new[] { new ContainerHandle { inContainer = TagName.CharHandR, rotateTo = new Vector3(0, 0, 45), scale = new Vector3(2, 2, 1), flipAllSpritesOnX = true } };
                });
            });
            House.Drag(new Vector2(0, 3), new Vector2(-3, 0));
            // In the WallTable shelf the prop's scale is mirrored on x, giving (-1, 1, 1).
            Assert.Equal(new Vector3(-1, 1, 1), p.transform.localScale);
            House.Drag(new Vector2(-3, 0), new Vector2(3, 0));
            // In the hand, the handler's scale replaces the mirrored one, the z angle is 45 to
            // three decimal places, and the main sprite is flipped.
            Assert.Equal(new Vector3(2, 2, 1), p.transform.localScale);
            Assert.Equal(45f, p.transform.localEulerAngles.z, 3);
            Assert.True(p.MainSprite.flipX);
        }
    }
}
