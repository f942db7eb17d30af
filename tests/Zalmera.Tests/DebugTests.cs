/*
 * Covers small debug helpers: the on-screen Console, FindEmptySprites, and two Test components.
 * One is the Test the namespace resolves, which hides while a movable prop is held. The other is
 * the global Test, which writes its visibility to standard output. Each test builds its scene,
 * steps the host loop, checks the result, and checks that no exceptions were logged.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Zalmera.Tests
{
    public class DebugTests
    {
        [Fact]
        public void ConsoleShowsAddedLines()
        {
            Host.Reset();
            new GameObject("Console").AddComponent<global::Console>();
            global::Console.Add("hello");
            Host.Step();
            // The GUI text must start with the console title and end with the added line and a
            // newline, so the added line is the last one shown.
            Assert.Contains(Host.GuiText, t => t.StartsWith("Unity Console") && t.EndsWith("hello\n"));
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void FindEmptySpritesListsBlankAndParticleSprites()
        {
            Host.Reset();
            FindEmptySprites find = null;
            House.Make("Root", Vector2.zero, null, go =>
            {
                find = go.AddComponent<FindEmptySprites>();
                // The component fills this empty list with the renderers found on the
                // ParticleEffect layer.
                find.layer = new List<SpriteRenderer>();
                House.Child("Full", go.transform, Vector3.zero).AddComponent<SpriteRenderer>().sprite = House.Sprite();
                // Hidden has no sprite and is inactive, yet it is expected in sr, so the search
                // reaches inactive objects and blank renderers.
                GameObject hidden = House.Child("Hidden", go.transform, Vector3.zero);
                hidden.AddComponent<SpriteRenderer>();
                hidden.SetActive(false);
                GameObject fx = House.Child("Fx", go.transform, Vector3.zero);
                // Fx has a sprite but is on the ParticleEffect layer, so it is listed in layer and
                // not in sr.
                fx.layer = LayerMask.NameToLayer("ParticleEffect");
                fx.AddComponent<SpriteRenderer>().sprite = House.Sprite();
            });
            Host.Step();
            // Full has a sprite and a normal layer, so it appears in neither list.
            Assert.Equal(new[] { "Hidden" }, find.sr.ConvertAll(s => s.name));
            Assert.Equal(new[] { "Fx" }, find.layer.ConvertAll(s => s.name));
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>Test hides while a movable pick is held and shows on release; a disableMove pick leaves it.</summary>
        [Fact]
        public void TestHidesWhileMovablePickHeld()
        {
            GameObject shy = null;
            House.Start(() =>
            {
                shy = new GameObject("Test");
                shy.AddComponent<Test>();
                House.Prop("Cup", new Vector2(-3, 0));
                // disableMove makes the lever press-only, and holding such a prop must not hide
                // Test.
                House.Prop("Lever", new Vector2(3, 0), null, go => go.GetComponent<PickController>().disableMove = true);
            });
            // Pressing at (-3, 0) picks the cup, a movable prop.
            Host.SetPointerWorld(new Vector2(-3, 0), true);
            Host.Step();
            Assert.False(shy.activeSelf);
            // Releasing at a moved point shows Test again.
            Host.SetPointerWorld(new Vector2(-2, 0), false);
            Host.Step();
            Assert.True(shy.activeSelf);
            Host.SetPointerWorld(new Vector2(3, 0), true);
            Host.Step();
            Assert.True(shy.activeSelf);
            // Releases the lever so that no pick is left held when the test ends.
            Host.SetPointerWorld(new Vector2(3, 0), false);
            Host.Step();
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>The global Test prints when its sprite enters and leaves the camera's view.</summary>
        [Fact]
        public void GlobalTestPrintsVisibility()
        {
            // Standard output is captured because the global Test prints there. The finally block
            // puts it back even if a check fails.
            StringWriter log = new StringWriter();
            TextWriter old = System.Console.Out;
            System.Console.SetOut(log);
            try
            {
                House.Start(() =>
                {
                    GameObject go = new GameObject("Seen");
                    go.AddComponent<SpriteRenderer>().sprite = House.Sprite();
                    go.AddComponent<global::Test>();
                });
                // Both checks are needed because "nu se vede" contains "se vede". Together they
                // show that only the visible message was printed at start.
                Assert.Contains("se vede", log.ToString());
                Assert.DoesNotContain("nu se vede", log.ToString());
                // Switching to PropsRoom takes the sprite out of the camera's view, which must
                // print the not-visible message.
                ScreenManager.Instance.GoToScene(Scene.Type.PropsRoom);
                Host.Step();
                Assert.Contains("nu se vede", log.ToString());
            }
            finally
            {
                System.Console.SetOut(old);
            }
            Assert.Empty(Host.Exceptions);
        }
    }
}
