/*
 * Tests how figures are parked in the characters menu and brought back from it, using the House
 * and Host helpers. House.Start builds the scene through a callback that fills the captured
 * locals. Host.Step advances whole frames, Host.Run advances seconds, and rooms change through
 * ScreenManager. Each test checks a figure's parent, active state, position and stance, and ends
 * by asserting that Host.Exceptions is empty. UnlockTests also uses Figure to build its locked
 * figure.
 */
using UnityEngine;
using Xunit;
using S = Zalmera.CharController.StanceTypes;

namespace Zalmera.Tests
{
    public class MenuTests
    {
        /// <summary>A figure with a visibility object (so it starts parked in the menu), locked or free, price 3.</summary>
        internal static CharController Figure(string name, Vector2 pos, bool locked = false)
        {
            // The visibility template is built inactive and made a prefab by Host.MakePrefab
            // before the figure exists, so the setup callback can hand it over as
            // visibilityPrefab.
            GameObject vis = new GameObject("Visibility");
            vis.SetActive(false);
            vis.AddComponent<SpriteRenderer>().sprite = House.Sprite(1, 2);
            vis.AddComponent<Visibiliti>();
            Host.MakePrefab(vis);
            return House.Character(name, pos, CharController.CharacterType.DAD, c =>
            {
                c.visibilityPrefab = vis;
                // The figure must carry a MenuLockItem, or GetComponent returns null and these
                // lines throw. UnlockTests relies on the price of 3: with 5 stars, 2 are left
                // after the unlock, and 1 star is too few.
                c.GetComponent<MenuLockItem>().IsLocked = locked;
                c.GetComponent<MenuLockItem>().Price = 3;
            });
        }

        /// <summary>A figure whose spot leaves the camera is parked after a second and comes back to its spot and stance; a locked one stays parked.</summary>
        [Fact]
        public void FigureOffCameraIsParkedAndComesBack()
        {
            CharController dad = null, mom = null;
            Container chair = null;
            House.Start(() =>
            {
                // RoomTests shows the camera at x 0 in Main and at x 20 in PropsRoom, so the chair
                // at 24 and the figures at 20 and 17 all start out of view.
                chair = House.Slot("Chair", new Vector2(24, 0), TagName.SittingArea, null, 5, null, 2, 2);
                dad = Figure("Dad", new Vector2(20, 0));
                mom = Figure("Mom", new Vector2(17, 0), true);
            });
            Host.Step(5);
            Assert.Equal(House.Slot0, dad.transform.parent);
            Assert.False(dad.gameObject.activeInHierarchy);
            // Moving the camera to x 20 brings Dad's spot into view, and two frames are enough for
            // him to leave Slot0 and appear there.
            ScreenManager.Instance.GoToScene(Scene.Type.PropsRoom);
            Host.Step(2);
            Assert.Null(dad.transform.parent);
            Assert.True(dad.gameObject.activeInHierarchy);
            Assert.True(dad.transform.position == new Vector3(20, 0, 0));
            Assert.False(mom.gameObject.activeInHierarchy);
            Assert.Contains(mom.transform.parent, House.Menu.GetLayout(MenuLayout.LayoutType.CharactersLayout).slots);

            House.Drag(new Vector2(20, 0), new Vector2(24, 0));
            Assert.Equal(S.SITTING, dad.CurrentStance);
            Vector3 spot = dad.transform.position;
            ScreenManager.Instance.GoToScene(Scene.Type.Main);
            // Parking waits about a second. After 0.9 s Dad still sits in the chair; by 1.2 s he
            // is in Slot0, inactive and standing.
            Host.Run(0.9f);
            Assert.Equal(chair.transform, dad.transform.parent);
            Host.Run(0.3f);
            Assert.Equal(House.Slot0, dad.transform.parent);
            Assert.False(dad.gameObject.activeInHierarchy);
            Assert.Equal(S.STANDING, dad.CurrentStance);

            ScreenManager.Instance.GoToScene(Scene.Type.PropsRoom);
            Host.Step(2);
            // Coming back restores the chair, the exact spot and the sitting stance, so parking
            // must keep all three.
            Assert.Equal(chair.transform, dad.transform.parent);
            Assert.True(dad.transform.position == spot);
            Assert.Equal(S.SITTING, dad.CurrentStance);
            Assert.True(dad.gameObject.activeInHierarchy);
            Assert.DoesNotContain(dad.gameObject, House.Menu.GetLayout(MenuLayout.LayoutType.CharactersLayout).layoutItems);
            Assert.False(mom.gameObject.activeInHierarchy);
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>A figure dropped over the open characters menu is parked; dragged out it is free with its visibility object back.</summary>
        [Fact]
        public void FigureDroppedOverOpenMenuIsParkedAndDraggedOut()
        {
            CharController dad = null;
            House.Start(() => dad = Figure("Dad", new Vector2(20, 0)));
            Host.Step(5);
            ScreenManager.Instance.GoToScene(Scene.Type.PropsRoom);
            Host.Step(2);
            MenuLayout layout = House.Menu.GetLayout(MenuLayout.LayoutType.CharactersLayout);
            House.Menu.PressedCharacters();
            Assert.True(House.Menu.IsAnyLayoutVisible());
            // With the camera at x 20, x 12.5 is 7.5 to its left, the same offset as the menu slot
            // that UnlockTests taps at (-7.5, 2.5) in Main. A figure dropped there stays active,
            // unlike one parked off camera.
            House.Drag(new Vector2(20, 0), new Vector2(12.5f, 2));
            Assert.Equal(House.Slot0, dad.transform.parent);
            Assert.Contains(dad.gameObject, layout.layoutItems);
            Assert.True(dad.gameObject.activeInHierarchy);

            // Dragging the figure out to (22, 2) empties the layout items and puts the visibility
            // object back under the figure.
            House.Drag(new Vector2(12.5f, 2.5f), new Vector2(22, 2));
            Assert.Null(dad.transform.parent);
            Assert.Empty(layout.layoutItems);
            Assert.Equal(dad.transform, dad.visibilityObject.transform.parent);
            Assert.True(House.Menu.Restore());
            Assert.False(layout.IsVisible);
            Assert.True(dad.gameObject.activeInHierarchy);
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>Hide drops the toggle that ShowOrHide set for 5 s later, so the panel stays hidden.</summary>
        [Fact]
        public void PanelHiddenEarlyStaysHidden()
        {
            House.Start();
            // The panel is assembled by hand, with its Animator and child camera assigned before
            // the first frame.
            UICharactersPanel panel = new GameObject("Panel").AddComponent<UICharactersPanel>();
            panel.anim = panel.gameObject.AddComponent<Animator>();
            panel.Camera = House.Child("PanelCamera", panel.transform, Vector3.zero).transform;
            Host.Step();
            panel.ShowOrHide();
            Assert.True(panel.Camera.gameObject.activeSelf && panel.anim.GetBool("isVisible"));
            // Hide comes 2 s after ShowOrHide and the check comes 4 s later, 6 s in all, which is
            // past the 5 s toggle, so a toggle still pending would show the panel again.
            Host.Run(2);
            panel.Hide();
            Host.Run(4);
            Assert.False(panel.Camera.gameObject.activeSelf || panel.anim.GetBool("isVisible"));
            Assert.Empty(Host.Exceptions);
        }
    }
}
