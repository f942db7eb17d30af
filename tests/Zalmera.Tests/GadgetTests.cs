/*
 * Tests props driven by presses: paired doors, a drawer, a light tower, a trolley that carries a
 * cart between rooms, linked desk sliders and a bouncing ball. Fixed builds a prop that cannot be
 * moved, only pressed, and gives it an Animator. Each test builds its props after House.Start and
 * steps the host once. It then acts with House.Tap, House.Drag or the host clock, and checks
 * animator flags, active objects, positions or the selected scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Zalmera.Tests
{
    public class GadgetTests
    {
        /// <summary>A prop that only reports presses, with an Animator.</summary>
        static GameObject Fixed(string name, Vector2 at, Action<GameObject> setup, Transform parent = null, float w = 1, float h = 1)
        {
            return House.Prop(name, at, parent, go =>
            {
                // disableMove keeps the prop in place, so a press counts as a tap on its
                // component.
                go.GetComponent<PickController>().disableMove = true;
                go.AddComponent<Animator>();
                setup(go);
            }, w, h).gameObject;
        }

        [Fact]
        public void DoorPairTogglesTogether()
        {
            House.Start();
            DoorController a = Fixed("DoorA", new Vector2(-1, 0), go => go.AddComponent<DoorController>()).GetComponent<DoorController>();
            DoorController b = Fixed("DoorB", new Vector2(1, 0), go => go.AddComponent<DoorController>()).GetComponent<DoorController>();
            // Each door names the other, so one tap opens both, and a tap on the other door closes
            // both.
            a.otherDoor = b;
            b.otherDoor = a;
            Host.Step();

            Func<string> open = () => a.GetComponent<Animator>().GetBool("isOpen") + " " + b.GetComponent<Animator>().GetBool("isOpen");

            House.Tap(new Vector2(-1, 0));
            Assert.Equal("True True", open());
            House.Tap(new Vector2(1, 0));
            Assert.Equal("False False", open());
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void DrawerShowsItsContentsWhileOpen()
        {
            House.Start();
            GameObject socks = null;
            Animator anim = Fixed("Drawer", new Vector2(0, -2), go =>
            {
                Drawer d = go.AddComponent<Drawer>();
                socks = House.Child("Socks", go.transform, Vector3.zero);
                socks.SetActive(false);
                d.objects = new[] { socks };
                // The sounds are named clips, and the test checks only the contents and the
                // animator state.
                d.openSound = House.Clip("open drawer");
                d.closeSound = House.Clip("close drawer");
            }, null, 2, 1).GetComponent<Animator>();
            Host.Step();

            House.Tap(new Vector2(0, -2));
            Assert.True(socks.activeSelf);
            Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Open"));
            House.Tap(new Vector2(0, -2));
            Assert.False(socks.activeSelf);
            Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Close"));
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>Taps light 1, 2, 3 in turn, then all go off; a drag is not a tap.</summary>
        [Fact]
        public void LightTowerCyclesOnTapsNotOnDrags()
        {
            House.Start();
            GameObject[] l = new GameObject[3];
            House.Prop("Tower", Vector2.zero, null, go =>
            {
                for (int i = 0; i < 3; i++)
                {
                    l[i] = House.Child("Lights" + i, go.transform, Vector3.zero);
                    l[i].SetActive(false);
                }
                LightTower t = go.AddComponent<LightTower>();
                t.lights1 = l[0];
                t.lights2 = l[1];
                t.lights3 = l[2];
            }, 1, 3);
            Host.Step();
            Func<string> lit = () => string.Concat(l.Select(x => x.activeSelf ? "1" : "0"));
            Vector2 at = new Vector2(2, 0);

            // The first tap on the tower lights only the first set.
            House.Tap(Vector2.zero);
            Assert.Equal("100", lit());
            // The drag moves the tower to (2, 0) without changing any lights, so later taps are
            // made at its new spot.
            House.Drag(Vector2.zero, at);
            Assert.Equal("100", lit());
            string seen = "";
            for (int i = 0; i < 4; i++)
            {
                House.Tap(at);
                seen += lit() + " ";
            }
            // Starting from one set lit, the taps give 110, then 111, then all off, and then the
            // cycle starts again at 100.
            Assert.Equal("110 111 000 100 ", seen);
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>With the door shut the cart only nudges; open, it rides (room locked) to the auditorium; a click passing both side checks rides once.</summary>
        [Fact]
        public void TrolleyRidesToTheOtherRoomAndChangesTheScene()
        {
            GameObject cart = null, mask = null;
            ToggleAnimation[] doors = new ToggleAnimation[2];
            BoxCollider2D lever = null;
            // Build restarts the game in PropsRoom and places a backstage room at x 20 with the
            // cart at local x 2. It adds doors at world x 16 and 14, a lever at 23, and a mask.
            // The three arguments set where the cart starts and stops on the props side and where
            // it starts on the auditorium side.
            void Build(float propsStart, float propsStop, float auditoriumStart)
            {
                House.Start();
                ScreenManager.Instance.GoToScene(Scene.Type.PropsRoom);
                Transform room = House.Child("Backstage", null, new Vector3(20, 0, 0)).transform;
                cart = House.Child("Cart", room, new Vector3(2, 0, 0));
                mask = House.Child("Mask", room, Vector3.zero);
                mask.SetActive(false);
                for (int i = 0; i < 2; i++)
                    doors[i] = Fixed("Door" + i, new Vector2(16 - i * 2, -2), go =>
                    {
                        ToggleAnimation t = go.AddComponent<ToggleAnimation>();
                        t.AnimatinName1 = "open";
                        t.AnimatinName2 = "close";
                    }, room).GetComponent<ToggleAnimation>();
                lever = Fixed("Lever", new Vector2(23, -2), go =>
                {
                    TrolleyController tc = go.AddComponent<TrolleyController>();
                    tc.Trolley = cart;
                    tc.Lever = go;
                    tc.doorP = doors[0];
                    tc.doorA = doors[1];
                    tc.propsStart = propsStart;
                    tc.propsStop = propsStop;
                    tc.auditoriumStart = auditoriumStart;
                    tc.auditoriumStop = -4;
                    tc.rotation = new float[] { 30, -30, 0 };
                    tc.height = new float[] { 0, 0.5f };
                    tc.mask1 = tc.mask2 = mask;
                    tc.buttonBox1 = tc.buttonBox2 = go.GetComponent<BoxCollider2D>();
                    tc.door1box = doors[0].GetComponent<BoxCollider2D>();
                    tc.door2box = doors[1].GetComponent<BoxCollider2D>();
                }, room).GetComponent<BoxCollider2D>();
                Host.Step();
            }
            // 3 + (0.1f - 3) is not 0.1f in float.
            Build(2, 0.1f, -2);

            // With the first door shut, the lever only nudges the cart from 2 to 3, and the scene
            // stays PropsRoom.
            House.Tap(new Vector2(23, -2));
            Host.Run(1.2f);
            Assert.Equal(new Vector3(3, 0, 0), cart.transform.localPosition);
            Assert.Equal(Scene.Type.PropsRoom, ScreenManager.Instance.SelectedScene);

            // Opening the first door and then pulling the lever starts the ride. By 0.5 s the mask
            // is shown and the lever and door colliders are off.
            House.Tap(new Vector2(16, -2));
            House.Tap(new Vector2(23, -2));
            Host.Run(0.5f);
            Assert.True(mask.activeSelf);
            Assert.False(lever.enabled || doors[0].GetComponent<BoxCollider2D>().enabled);
            // After 1.2 s in all, the scene is the auditorium with the camera at x 40. The cart is
            // at auditoriumStart -2 with height 0.5, the mask is hidden, and the lever and second
            // door are enabled again.
            Host.Run(0.7f);
            Assert.Equal(Scene.Type.Auditorium, ScreenManager.Instance.SelectedScene);
            Assert.Equal(new Vector3(40, 0, -10), House.Cam.transform.position);
            Assert.Equal(new Vector3(-2, 0.5f, 0), cart.transform.localPosition);
            Assert.False(mask.activeSelf);
            Assert.True(lever.enabled && doors[1].GetComponent<BoxCollider2D>().enabled);

            // The cart at 2 passes both side checks (x >= 2 and x <= 3).
            Build(2, 4, 3);
            House.Tap(new Vector2(16, -2));
            House.Tap(new Vector2(23, -2));
            Host.Run(1.2f);
            Assert.Equal(Scene.Type.Auditorium, ScreenManager.Instance.SelectedScene);
            Assert.Equal(new Vector3(2, 0.5f, 0), cart.transform.localPosition);
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>Two sliders listing each other both switch on from one tap and slide up with their lights.</summary>
        [Fact]
        public void LinkedSlidersToggleOnceEach()
        {
            House.Start();
            DeskControllerSlider[] s = new DeskControllerSlider[2];
            for (int i = 0; i < 2; i++)
                s[i] = Fixed("Slider" + i, new Vector2(3 * i, 0), go =>
                {
                    DeskControllerSlider d = go.AddComponent<DeskControllerSlider>();
                    d.sliderBtn = House.Child("Knob", go.transform, Vector3.zero);
                    d.srLed = House.Child("Led", go.transform, Vector3.zero).AddComponent<SpriteRenderer>();
                    d.srStageLight = House.Child("Light", go.transform, Vector3.zero).AddComponent<SpriteRenderer>();
                    d.maxPos = Vector3.up;
                }).GetComponent<DeskControllerSlider>();
            // Each slider lists the other in butts, and one tap at (0, 0) must switch both on
            // without the link switching them back off.
            s[0].butts = new[] { s[1] };
            s[1].butts = new[] { s[0] };
            Host.Step();

            House.Tap(Vector2.zero);
            Host.Run(1);
            foreach (DeskControllerSlider d in s)
                Assert.True(d.isOn && d.sliderBtn.transform.localPosition == Vector3.up && d.srLed.color.a == 1);
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>Bounces fade while the sound plays; the 11th hit freezes the ball; a pick resets the count.</summary>
        [Fact]
        public void BallCountsGroundHitsAndFreezesAfterMoreThanTen()
        {
            House.Start();
            House.Clips("bounce");
            BoxCollider2D ground = House.Make("Floor", new Vector2(0, -4), null, go =>
            {
                go.layer = LayerMask.NameToLayer("GroundColliders");
                go.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);
            }).GetComponent<BoxCollider2D>();
            PickController ball = House.Prop("Ball", Vector2.zero, null, go => go.AddComponent<Ball>().BounceSound = House.Clip("bounce"), 0.5f, 0.5f);
            Host.Step();
            AudioController ac = ball.GetComponentInChildren<AudioController>();
            // Hits are raised by sending OnCollisionEnter2D directly with the floor's collider,
            // not by the physics engine.
            Action hit = () => ball.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(ground));

            // Ten quick hits while the sound is still playing leave the tenth at 1/512, which is
            // 1/2 nine times, and the ball is still free.
            for (int i = 0; i < 10; i++)
                hit();
            Assert.False(ball.RigidbodyObj.isKinematic);
            Assert.Equal(1f / 512, ac.Volume);
            // After 1.1 s the earlier sound has ended, so the eleventh hit plays at full volume
            // and freezes the ball by making it kinematic.
            Host.Run(1.1f);
            hit();
            Assert.True(ball.RigidbodyObj.isKinematic);
            Assert.Equal(1f, ac.Volume);

            // Tapping the ball picks it, which frees it and resets the count, so the next hit does
            // not freeze it.
            House.Tap(Vector2.zero);
            Assert.False(ball.RigidbodyObj.isKinematic);
            hit();
            Assert.False(ball.RigidbodyObj.isKinematic);
            Assert.Empty(Host.Exceptions);
        }
    }
}
