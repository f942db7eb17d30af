/*
 * Tests for the beauty tools used on a MOM character. Each test builds a scene with House.Start,
 * with Mom's mouth container placed at Mouth, and registers the clips it needs. It then adds the
 * tool as a prop and moves the pointer frame by frame with Host.SetPointerWorld and Host.Step.
 * Results are read from the scene: which AudioController objects are playing, and which particle
 * systems and sprite renderers exist. Each test ends by asserting that Host.Exceptions is empty,
 * so an exception thrown by a script in any frame fails it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Zalmera.Tests
{
    public class BeautyTests
    {
        /// <summary>
        /// This is the local position given to Mom's mouth container. MakeUpTools presses the
        /// foundation at this same point, taken as a world position.
        /// </summary>
        static readonly Vector2 Mouth = new Vector2(0.4f, 0.6f);

        /// A character at the origin, a clip, and a woken tool at (5, -2), pressed.
        static C Tool<C>(string clip, Action<C> setup, Action build = null) where C : MonoBehaviour
        {
            House.Start(() =>
            {
                House.Character("Mom", Vector2.zero, CharController.CharacterType.MOM, ch => ch.Mouth.container.transform.localPosition = Mouth);
                // The extra slots and props are built inside the same House.Start call, so they
                // exist alongside the character from the first frame.
                build?.Invoke();
            });
            House.Clips(clip);
            // setup runs on the component right after AddComponent and before the next Host.Step,
            // so fields such as sound are filled in before the tool first updates.
            C tool = House.Prop("Tool", new Vector2(5, -2), null, go => setup(go.AddComponent<C>())).GetComponent<C>();
            Host.Step();
            // After one step to wake the tool, the pointer is pressed down on the tool's own spot.
            // From here on each To moves the held tool.
            To(new Vector2(5, -2));
            return tool;
        }

        static void To(Vector2 at, int frames = 1)
        {
            // Passing true keeps the pointer pressed. A larger frames value holds it at one point
            // while time passes, for example 90 frames.
            Host.SetPointerWorld(at, true);
            Host.Step(frames);
        }

        /// <summary>
        /// A controller without a clip gives a null name here, so it never matches.
        /// </summary>
        static bool Playing(string clip) => Object.FindObjectsOfType<AudioController>().Any(a => a.SoundClip?.name == clip && a.IsPlaying);

        static GameObject Prefab<C>(string name) where C : Component
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            go.AddComponent<C>();
            return Host.MakePrefab(go);
        }

        /// The dryer loops its sound within 2 of the hat slot, faces it, and stops farther off or when let go.
        [Fact]
        public void HairDryerLoopsNearHat()
        {
            Feon dryer = Tool<Feon>("dryer", f => f.sound = House.Clip("dryer"));
            To(new Vector2(1.5f, 1));
            Assert.True(Playing("dryer"));
            To(new Vector2(-1.5f, 1));
            // Passing to the other side of the hat turns the dryer's first child to an x scale of
            // -1.
            Assert.Equal(new Vector3(-1, 1, 1), dryer.transform.GetChild(0).localScale);
            To(new Vector2(4, 1));
            Assert.False(Playing("dryer"));
            // Held still near the hat for 90 frames, the dryer still plays, unlike the brush.
            To(new Vector2(1, 1), 90);
            Assert.True(Playing("dryer"));
            // Passing false lifts the pointer, which counts as letting go.
            Host.SetPointerWorld(new Vector2(1, 1), false);
            Host.Step();
            Assert.False(Playing("dryer"));
            Assert.Empty(Host.Exceptions);
        }

        /// The brush plays over the hat slot only while it moves, and stops 0.2 s after it stands still.
        [Fact]
        public void BrushPlaysOnlyWhileMovingOverHat()
        {
            Tool<HairBrush>("brush", b => b.sound = House.Clip("brush"));
            // x goes -0.15, -0.10, -0.05, so the brush moves on each of the three frames.
            for (int i = 0; i < 3; i++)
                To(new Vector2(-0.15f + 0.05f * i, 0.95f));
            Assert.True(Playing("brush"));
            // The brush stays at the last point for 18 frames, standing still.
            To(new Vector2(-0.05f, 0.95f), 18);
            Assert.False(Playing("brush"));
            To(new Vector2(0, 0.95f));
            To(new Vector2(0.05f, 0.95f));
            Assert.True(Playing("brush"));
            // Even while moving, a point this far off stops the sound.
            To(new Vector2(3, -3));
            Assert.False(Playing("brush"));
            Assert.Empty(Host.Exceptions);
        }

        /// Foundation over the mouth puffs above it at most every 0.5 s, its sound once a clip; a make-up brush tilts in the glass, levels when thrown out.
        [Fact]
        public void MakeUpTools()
        {
            PickController brush1 = null;
            // The foundation gets a particle prefab made with Prefab. The glass slot is set with
            // descardLastItem.
            Tool<FondDeTen>("fond", f => { f.ps = Prefab<ParticleSystem>("Puff").GetComponent<ParticleSystem>(); f.sound = House.Clip("fond"); }, () =>
            {
                House.Slot("Glass", new Vector2(-4, -3), TagName.BrushesGlass, null, 5, g => g.descardLastItem = true);
                brush1 = House.Prop("Brush1", new Vector2(-6, 2), null, go => go.AddComponent<MakeUpBrush>());
                House.Prop("Brush2", new Vector2(-4, 2), null, go => go.AddComponent<MakeUpBrush>());
            });
            // This finds every ParticleSystem each time it is called, so the count includes all
            // puffs that still exist.
            ParticleSystem[] Puffs() => Object.FindObjectsOfType<ParticleSystem>();
            To(Mouth);
            // The first puff comes on the first pressed frame, 0.69 above the mouth, checked to 3
            // decimals.
            Assert.Equal(Mouth.y + 0.69f, Puffs().Single().transform.position.y, 3);
            // 24 more frames give no second puff; 12 after that (36 in all) give the second one.
            To(Mouth, 24);
            Assert.Single(Puffs());
            To(Mouth, 12);
            Assert.Equal(2, Puffs().Length);
            // Two puffs but exactly one controller with the clip fond: the sound is made once.
            Assert.Single(Object.FindObjectsOfType<AudioController>(), a => a.SoundClip.name == "fond");
            Host.SetPointerWorld(Mouth, false);
            Host.Step();

            House.Drag(new Vector2(-6, 2), new Vector2(-4, -3));
            Assert.Equal(270, brush1.transform.eulerAngles.z, 3);
            // A second brush dropped in the glass leaves brush1 with no parent, back at z angle 0.
            House.Drag(new Vector2(-4, 2), new Vector2(-4, -3));
            Assert.Null(brush1.transform.parent);
            Assert.Equal(0, brush1.transform.eulerAngles.z, 3);
            Assert.Empty(Host.Exceptions);
        }

        /// The spray moving over the graffiti wall paints nothing; held still it paints once where it is.
        [Fact]
        public void SprayHeldStillPaintsOnce()
        {
            Spray spray = Tool<Spray>("spray", s =>
            {
                s.grafiti = Prefab<SpriteRenderer>("Graffiti");
                // The mist is a child at the spray's own origin, so it moves with the spray.
                s.sprayParticle = House.Child("Mist", s.transform, Vector3.zero).AddComponent<ParticleSystem>();
            }, () => House.Slot("Wall", new Vector2(-4, 2), TagName.GrafitiWall, null, 1, null, 4, 2));
            // Matching by name prefix counts clones of the Graffiti prefab whatever suffix they
            // get.
            Func<SpriteRenderer[]> painted = () => Object.FindObjectsOfType<SpriteRenderer>().Where(s => s.name.StartsWith("Graffiti")).ToArray();
            // x goes from -5 to -3.55 in steps of 0.05 at y = 2, so the spray moves on every
            // frame.
            for (int i = 0; i < 30; i++)
                To(new Vector2(-5 + 0.05f * i, 2));
            Assert.Empty(painted());
            To(new Vector2(-3.5f, 2), 90);
            // Only x and y are compared; the casts drop z.
            Assert.Equal((Vector2)spray.transform.position, (Vector2)painted().Single().transform.position);
            Assert.True(spray.sprayParticle.isPlaying);
            Assert.Empty(Host.Exceptions);
        }
    }
}
