/*
 * Checks the helper classes on fixed inputs: Utilities range maths, comma splitting, serialization
 * and child-component search, then Utils save round trips and int-list text, then Movement's
 * interpolation. The component search and Movement tests call Host.Reset first so they build on an
 * empty world.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Zalmera.Tests
{
    public class HelperTests
    {
        [Fact]
        public void UtilitiesRules()
        {
            // 5 is halfway from 0 to 10, so it maps halfway from 100 to 200, which is 150.
            Assert.Equal(150f, Utilities.RemapInterval(5, 0, 10, 100, 200));
            Assert.True(Utilities.IsInRange(5, 0, 10));
            // Both ends are excluded: 0 and 10 fail just as 11 does.
            Assert.False(Utilities.IsInRange(0, 0, 10));
            Assert.False(Utilities.IsInRange(10, 0, 10));
            Assert.False(Utilities.IsInRange(11, 0, 10));
            // Empty fields are kept, and an empty input gives one empty field rather than none.
            Assert.Equal(new[] { "a", "", "b" }, Utilities.SplitStringComma("a,,b"));
            Assert.Equal(new[] { "" }, Utilities.SplitStringComma(""));
            Assert.Equal(new List<string> { "x", "y" }, Utilities.DeserializeObject<List<string>>(Utilities.SerializeObject(new List<string> { "x", "y" })));

            Host.Reset();
            GameObject root = new GameObject("Root");
            root.AddComponent<SpriteRenderer>();
            GameObject a = House.Child("A", root.transform, Vector3.zero);
            a.AddComponent<SpriteRenderer>();
            House.Child("A1", a.transform, Vector3.zero).AddComponent<SpriteRenderer>();
            House.Child("NoSprite", root.transform, Vector3.zero);
            House.Child("B", root.transform, Vector3.zero).AddComponent<SpriteRenderer>();
            // The root's own renderer and the child with no renderer are left out, and A's child
            // A1 comes before A itself.
            Assert.Equal(new[] { "A1", "A", "B" }, Utilities.GetChildsComponents<SpriteRenderer>(root.transform).ConvertAll(s => s.name));
        }

        [Fact]
        public void UtilsRoundTripsAndIntLists()
        {
            SaveData back = Utils.Deserialize<SaveData>(Utils.Serialize(new SaveData { StarsColected = 4, LastRecivied = 2 }));
            Assert.Equal(4, back.StarsColected);
            Assert.Equal(2, back.LastRecivied);
            Assert.Null(Utils.Deserialize<SaveData>("  "));
            // Each number is followed by a bar, so the text ends with one and an empty list gives
            // empty text.
            Assert.Equal("3|7|", Utils.ConvertIntListToString(new List<int> { 3, 7 }));
            Assert.Equal("", Utils.ConvertIntListToString(new List<int>()));
            Assert.Equal(new List<int> { 3, 7 }, Utils.ConvertStringToIntList("3|7|"));
            // Only entries closed by a bar are read, so the 7 at the end is dropped.
            Assert.Equal(new List<int> { 3 }, Utils.ConvertStringToIntList("3|7"));
            Assert.Empty(Utils.ConvertStringToIntList(""));
        }

        [Fact]
        public void MovementLerpsFromSetupPoint()
        {
            Host.Reset();
            GameObject go = new GameObject("Moved");
            go.transform.position = new Vector3(1, 1, 0);
            // From (1,1,0) with offset (2,0,0), Move(t) puts the object at origin plus offset
            // times t: 0.5 gives (2,1,0), and 2 is clamped to 1, giving (3,1,0) rather than
            // (5,1,0).
            Movement move = new Movement(new Vector3(2, 0, 0), go);
            move.Move(0.5f);
            Assert.Equal(new Vector3(2, 1, 0), go.transform.position);
            move.Move(2);
            Assert.Equal(new Vector3(3, 1, 0), go.transform.position);
            // Start takes the current position (3,1,0) as the new origin, so Move(1) with offset
            // (0,-1,0) reaches (3,0,0) and Move(0) goes back to the origin.
            move.Start(new Vector3(0, -1, 0));
            move.Move(1);
            Assert.Equal(new Vector3(3, 0, 0), go.transform.position);
            move.Move(0);
            Assert.Equal(new Vector3(3, 1, 0), go.transform.position);
            move.Rotate(90);
            Assert.Equal(90f, go.transform.eulerAngles.z, 3);
        }
    }
}
