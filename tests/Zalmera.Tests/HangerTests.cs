/*
 * Tests hanging an outfit hanger with SnapToSupport on a rail, an ItemSupport with start and end
 * points and sort orders. The hanger is placed next to the rail at load, dragged off, and dragged
 * back. Each step checks its parent, position, scale, sort order and physics body. It also checks
 * how many AudioControllers hold the take and put-back clips.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Zalmera.Tests
{
    public class HangerTests
    {
        /// <summary>
        /// Counts the live AudioControllers holding the named clip, which the test uses as the
        /// number of times that sound was played.
        /// </summary>
        static int Sounds(string name) => Object.FindObjectsOfType<AudioController>().Count(a => a.SoundClip?.name == name);

        /// A hanger near the rail at load hangs silently; released 0.45 off it does not hang; released 0.35 off it hangs at its spot with the order along the rail.
        [Fact]
        public void HangerSnapsToRail()
        {
            ItemSupport rail = null;
            House.Start(() => rail = House.Make("Rail", new Vector2(0, 3), null, go =>
            {
                rail = go.AddComponent<ItemSupport>();
                rail.start = House.Child("Start", go.transform, new Vector3(-2, 0, 0)).transform;
                rail.end = House.Child("End", go.transform, new Vector3(2, 0, 0)).transform;
                rail.start_order = 10;
                rail.end_order = 20;
                rail.FlipOnSnap = true;
            }).GetComponent<ItemSupport>());
            House.Clips("put outfit hanger back to closet", "take outfit hanger from closet");
            // (1.8, 3.2) is 0.2 above the rail and inside its span from -2 to 2, close enough to
            // hang at load.
            ClothSetup hanger = House.Outfit("Hanger", new Vector2(1.8f, 3.2f), CharController.CharacterType.MOM);
            hanger.gameObject.AddComponent<SnapToSupport>().Distance = 0.1f;
            PickController pc = hanger.GetComponent<PickController>();
            Host.Step();
            Assert.Equal(rail.transform, hanger.transform.parent);
            Assert.Equal(hanger.Hanged, pc.MainSprite.sprite);
            Assert.Equal(0, Sounds("put outfit hanger back to closet"));

            // Released at y 2.55, 0.45 below the rail, the hanger stays off it: unparented, scale
            // 1, order 2, with the take sound played once.
            House.Drag(new Vector2(1.8f, 3), new Vector2(1.8f, 2.55f));
            Assert.Null(hanger.transform.parent);
            Assert.Equal(Vector3.one, hanger.transform.localScale);
            Assert.Equal(2, pc.MainSprite.sortingOrder);
            Assert.Equal(1, Sounds("take outfit hanger from closet"));

            // Released at y 3.35, 0.35 off the rail, it hangs at (-1, 3), flipped in x by
            // FlipOnSnap and made kinematic. Its order is 12, because x -1 is a quarter of the way
            // along -2..2 and 10 + 0.25 × 10 = 12.5 is stored as 12.
            House.Drag(new Vector2(1.8f, 2.55f), new Vector2(-1, 3.35f));
            Assert.Equal(rail.transform, hanger.transform.parent);
            Assert.Equal(0, Vector3.Distance(new Vector3(-1, 3, 0), hanger.transform.position), 4);
            Assert.Equal(new Vector3(-1, 1, 1), hanger.transform.localScale);
            Assert.True(pc.RigidbodyObj.isKinematic);
            Assert.Equal(12, pc.MainSprite.sortingOrder);
            Assert.Equal(1, Sounds("put outfit hanger back to closet"));
            Assert.Empty(Host.Exceptions);
        }
    }
}
