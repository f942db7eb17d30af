/*
 * Builds the game's scene graph in code for the tests and drives it with pointer gestures through
 * Host. Start wipes Host, the prefs file and the game's static state, then registers a scene
 * "House" whose build runs Base and then the caller's build, loads it and steps two frames. The
 * fields keep the pieces Base made so tests can reach them. Make and the factories built on it
 * (Slot, Prop, Character, Outfit) create an object inactive, let setup add its parts and only then
 * activate it. Tap and Drag set the pointer, one frame per position.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine stand-in is one static world: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Zalmera.Tests
{
    /// <summary>
    /// Builds a small house in code, as the engine's scene would, and plays pointer gestures.
    /// The base house: camera (menu, gift bar, unlocker and sum under it), the managers, and three
    /// rooms 20 units apart (Main at 0, PropsRoom at 20, Auditorium at 40).
    /// </summary>
    static class House
    {
        /// <summary>
        /// The process id in the name gives each test process its own prefs file.
        /// </summary>
        public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "zalmera-tests-" + Environment.ProcessId + ".prefs");
        /// <summary>
        /// These are set again by Base on each Start and point into the newest world only.
        /// </summary>
        public static Camera Cam;
        public static MenuCanvas Menu;
        public static Transform Slot0;
        public static Giftbar Bar;
        public static BubbleManager Bubbles;
        public static CharacterUnlocker Unlocker;
        public static MaturityTest Sum;

        /// <summary>
        /// A fresh world on a fresh PlayerPrefs file (keepPrefs: the same file as before), the base
        /// house plus what build adds, loaded as the scene "House" and run for two frames.
        /// </summary>
        public static void Start(Action build = null, bool keepPrefs = false)
        {
            // The world is reset before the prefs file changes, so nothing from the last test
            // keeps using it.
            Host.Reset();
            // With keepPrefs a test can start a second house on the data the first one saved;
            // File.Delete does not throw when the file is absent.
            if (!keepPrefs)
                File.Delete(Prefs);
            Host.PrefsPath = Prefs;
            // Clears the private static field instance of EventsManager so the new house does not
            // reuse the last world's object.
            typeof(EventsManager).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            // These statics live outside the world, so Host.Reset does not clear them and they are
            // zeroed here by hand.
            SnapToSupport.supports.Clear();
            CharController.CharCount = 0;
            CharController.HoldingCharacter = false;
            Billing.Store.Paid = false;
            // Base runs before build, so build can already use Cam, Menu and the managers.
            Host.RegisterScene("House", () => { Base(); if (build != null) build(); });
            SceneManager.LoadScene("House");
            // Two frames run before the test acts, so the house has updated at least once.
            Host.Step(2);
        }

        static void Base()
        {
            GameObject cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            Cam = cam.AddComponent<Camera>();
            // The camera sits at z -10; the canvas below is placed 10 units in front of it, which
            // puts the menu on the z 0 plane.
            cam.transform.position = new Vector3(0, 0, -10);

            GameObject managers = new GameObject("Managers");
            managers.AddComponent<GameManager>();
            managers.AddComponent<SaveManager>();
            managers.AddComponent<InputManager>();
            // A 60 second clip named music, the name the ScreenManager below is given.
            managers.AddComponent<SoundManager>().clips.Add(Clip("music", 60));
            managers.AddComponent<ScreenManager>().musicName = "music";
            // The rooms are 20 units apart on x: 0, 20 and 40.
            Room(Scene.Type.Main, 0);
            Room(Scene.Type.PropsRoom, 20);
            Room(Scene.Type.Auditorium, 40);

            // The menu sits on the camera's left edge, so it goes where the camera goes.
            GameObject canvas = Child("Canvas", cam.transform, new Vector3(0, 0, 10));
            Menu = canvas.AddComponent<MenuCanvas>();
            Menu.StarsImage = Child("Stars", canvas.transform, new Vector3(-7, 4, 0)).AddComponent<Image>();
            Menu.StarsText = Child("StarsText", canvas.transform, Vector3.zero).AddComponent<Text>();
            MenuLayout characters = Layout(canvas.transform, MenuLayout.LayoutType.CharactersLayout);
            // Three slots 2.5 units apart, at local y 2.5, 0 and -2.5.
            for (int i = 0; i < 3; i++)
            {
                Transform slot = Child("Slot" + i, characters.transform, new Vector3(0, 2.5f - 2.5f * i, 0)).transform;
                characters.slots.Add(slot);
                GameObject stars = Child("StarsBar", slot, Vector3.zero);
                // Each stars bar starts inactive, with a star template and its effect and lock
                // image.
                stars.SetActive(false);
                StarsBar bar = stars.AddComponent<StarsBar>();
                GameObject star = new GameObject("Star");
                // The star template is inactive before it becomes a prefab, with one Fill child.
                star.SetActive(false);
                Child("Fill", star.transform, Vector3.zero);
                bar.StarObject = Host.MakePrefab(star);
                bar.Effect = Child("Effect", slot, Vector3.zero);
                bar.LockRenderer = Child("Lock", slot, Vector3.zero).AddComponent<Image>();
            }
            // Slot0 is the top slot, at local y 2.5.
            Slot0 = characters.slots[0];
            MenuLayout games = Layout(canvas.transform, MenuLayout.LayoutType.GamesLayout);
            // The games layout uses its own transform as content.
            games.content = games.transform;
            // Order: characters, clothes, games.
            Menu.layouts = new[] { characters, Layout(canvas.transform, MenuLayout.LayoutType.ClothesLayout), games };

            GameObject giftbar = Child("Giftbar", canvas.transform, new Vector3(7, 4, 0));
            giftbar.AddComponent<RectTransform>();
            Bar = giftbar.AddComponent<Giftbar>();
            Bar.img = giftbar.AddComponent<Image>();
            // Two animation sprites and, below, seven heart images under Hearts.
            Bar.Animations = new[] { Sprite(), Sprite() };
            Bar.heartsTransform = Child("Hearts", giftbar.transform, Vector3.zero).transform;
            for (int i = 0; i < 7; i++)
                Child("Heart" + i, Bar.heartsTransform, Vector3.zero).AddComponent<Image>();
            Child("Button", giftbar.transform, Vector3.zero).AddComponent<Button>();
            Bubbles = Child("Bubbles", canvas.transform, Vector3.zero).AddComponent<BubbleManager>();
            // The gift bar and the menu share one BubbleManager.
            Bar.bubbles = Bubbles;
            Unlocker = Child("Unlocker", canvas.transform, Vector3.zero).AddComponent<CharacterUnlocker>();
            Unlocker.raw = Child("Icon", Unlocker.transform, Vector3.zero).AddComponent<RawImage>();
            Unlocker.Price = Child("Price", Unlocker.transform, Vector3.zero).AddComponent<Text>();
            Sum = Child("Sum", canvas.transform, Vector3.zero).AddComponent<MaturityTest>();
            Sum.Formula = Child("Formula", Sum.transform, Vector3.zero).AddComponent<Text>();
            Sum.text_A = Child("A", Sum.transform, Vector3.zero).AddComponent<Text>();
            Sum.text_B = Child("B", Sum.transform, Vector3.zero).AddComponent<Text>();
            Sum.text_C = Child("C", Sum.transform, Vector3.zero).AddComponent<Text>();
        }

        /// <summary>
        /// A room is an object named after its type at (x, 0, 0) with a Scene component of that
        /// type.
        /// </summary>
        static void Room(Scene.Type type, float x)
        {
            GameObject go = new GameObject(type.ToString());
            go.transform.position = new Vector3(x, 0, 0);
            go.AddComponent<Scene>().type = type;
        }

        /// <summary>
        /// Each layout sits at local x -7.5 on the canvas, on the UI layer, with a 2 x 9 box as its
        /// area, and starts inactive.
        /// </summary>
        static MenuLayout Layout(Transform canvas, MenuLayout.LayoutType type)
        {
            GameObject go = Child(type.ToString(), canvas, new Vector3(-7.5f, 0, 0));
            go.layer = LayerMask.NameToLayer("UI");
            MenuLayout layout = go.AddComponent<MenuLayout>();
            layout.type = type;
            BoxCollider2D area = go.AddComponent<BoxCollider2D>();
            area.size = new Vector2(2, 9);
            layout.area = area;
            go.SetActive(false);
            return layout;
        }

        /// <summary>
        /// An object under parent at a local position.
        /// </summary>
        public static GameObject Child(string name, Transform parent, Vector3 local)
        {
            // Parenting with false before setting localPosition makes the given local position
            // exact, whatever the parent's place.
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = local;
            return go;
        }

        public static Sprite Sprite(float w = 1, float h = 1)
        {
            // Sprite.Create uses 100 pixels per unit by default, so w x h units need a 100w x 100h
            // texture: w 1, h 2 gives 100 x 200 pixels, 1 x 2 units, pivot at the centre.
            return UnityEngine.Sprite.Create(new Texture2D((int)(100 * w), (int)(100 * h)), new Rect(0, 0, (int)(100 * w), (int)(100 * h)), new Vector2(0.5f, 0.5f));
        }

        public static AudioClip Clip(string name, float seconds = 1)
        {
            // Mono at 1000 samples a second, so the sample count is seconds times 1000: a 60
            // second clip has 60000.
            AudioClip clip = AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
            return clip;
        }

        /// <summary>
        /// Adds named clips to the SoundManager.
        /// </summary>
        public static void Clips(params string[] names)
        {
            // SoundManager.Instance is read, so this is called after Start has built the managers.
            foreach (string name in names)
                SoundManager.Instance.clips.Add(Clip(name));
        }

        /// <summary>
        /// An inactive object at a world position; setup adds its parts, then it wakes.
        /// </summary>
        public static GameObject Make(string name, Vector2 pos, Transform parent, Action<GameObject> setup)
        {
            // Inactive from the start, so no component sees the object before setup has added all
            // its parts.
            GameObject go = new GameObject(name);
            go.SetActive(false);
            if (parent != null)
                go.transform.SetParent(parent, false);
            // Set after parenting, so pos is a world position whatever the parent.
            go.transform.position = pos;
            setup(go);
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// A slot: a Container with its box (w x h) and a sprite at sorting order.
        /// </summary>
        public static Container Slot(string name, Vector2 pos, TagName tag, Transform parent = null, int order = 5, Action<Container> setup = null, float w = 1, float h = 1)
        {
            // Assigned inside the setup callback, which Make runs before it returns, so slot is
            // set by the return.
            Container slot = null;
            Make(name, pos, parent, go =>
            {
                go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
                SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
                sr.sortingOrder = order;
                // Slots draw on the S_PICK sorting layer and pull what they take to their anchor
                // on both axes.
                sr.sortingLayerName = "S_PICK";
                slot = go.AddComponent<Container>();
                slot.tagName = tag;
                slot.goToAnchorX = true;
                slot.goToAnchorY = true;
                if (setup != null)
                    setup(slot);
            });
            return slot;
        }

        /// <summary>
        /// A pickable prop: box and polygon colliders (w x h), a body, a sprite child at order 2 and a
        /// PickController; setup adds the rest before it wakes.
        /// </summary>
        public static PickController Prop(string name, Vector2 pos, Transform parent = null, Action<GameObject> setup = null, float w = 1, float h = 1)
        {
            return Make(name, pos, parent, go =>
            {
                go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
                // The polygon repeats the box's four corners, counterclockwise from bottom left.
                go.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-w / 2, -h / 2), new Vector2(w / 2, -h / 2), new Vector2(w / 2, h / 2), new Vector2(-w / 2, h / 2) };
                go.AddComponent<Rigidbody2D>();
                // The sprite is on a child at order 2, not on the prop itself.
                SpriteRenderer sr = Child(name + " sprite", go.transform, Vector3.zero).AddComponent<SpriteRenderer>();
                sr.sprite = Sprite(w, h);
                sr.sortingOrder = 2;
                go.AddComponent<PickController>();
                if (setup != null)
                    setup(go);
            }).GetComponent<PickController>();
        }

        /// <summary>
        /// A figure (1 x 2), drawn under what it holds, with its eleven slots and an outfit slot that
        /// dresses it; setup adds the rest (a visibility prefab, lock state) before it wakes.
        /// </summary>
        public static CharController Character(string name, Vector2 pos, CharController.CharacterType type, Action<CharController> setup = null)
        {
            CharController ch = null;
            Prop(name, pos, null, go =>
            {
                // Order 1 puts the figure under held props, whose sprites are at order 2.
                go.GetComponentInChildren<SpriteRenderer>(true).sortingOrder = 1;
                go.AddComponent<MenuLockItem>();
                ch = go.AddComponent<CharController>();
                ch.CharType = type;
                ch.Standing = Sprite(1, 2);
                ch.Sitting = Sprite(1, 1.5f);
                ch.Sleeping = Sprite(2, 1);
                ch.LeftHand = Part(go, "LeftHand", TagName.CharHandL, new Vector3(-0.6f, 0, 0));
                ch.RightHand = Part(go, "RightHand", TagName.CharHandR, new Vector3(0.6f, 0, 0));
                ch.Glasess = Part(go, "Glasses", TagName.CharGlasses, new Vector3(0, 0.7f, 0));
                ch.Hat = Part(go, "Hat", TagName.CharHat, new Vector3(0, 0.95f, 0));
                ch.Mouth = Part(go, "Mouth", TagName.CharMouth, new Vector3(0, 0.5f, 0));
                ch.Neck = Part(go, "Neck", TagName.CharNeck, new Vector3(0, 0.3f, 0));
                ch.Outfit = Part(go, "Outfit", TagName.CharOutfit, new Vector3(0, -0.3f, 0));
                // Accessories take the Null tag, unlike the other ten parts.
                ch.Accesories = Part(go, "Accesories", TagName.Null, new Vector3(0, 0.1f, 0));
                ch.Instrument = Part(go, "Instrument", TagName.CharInstrument, new Vector3(0, -0.1f, 0));
                ch.Cerc = Part(go, "Cerc", TagName.CharCerc, new Vector3(0, 1.2f, 0));
                ch.Aripi = Part(go, "Aripi", TagName.CharAripi, new Vector3(0, 0, 0.1f));
                if (setup != null)
                    setup(ch);
            }, 1, 2);
            return ch;
        }

        static CharController.CharContainer Part(GameObject owner, string name, TagName tag, Vector3 local)
        {
            GameObject go = Child(name, owner.transform, local);
            // Each part is a 0.4 x 0.4 box Container at its local position.
            go.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
            Container slot = go.AddComponent<Container>();
            slot.tagName = tag;
            slot.goToAnchorX = true;
            slot.goToAnchorY = true;
            // Only the outfit slot takes more than one object, forces order 3 on what it holds and
            // carries a Clothing component with removeAnim off.
            if (tag == TagName.CharOutfit)
            {
                slot.AcceptMultipleObj = true;
                go.AddComponent<OverriderSortOrder>().sortingOrder = 3;
                go.AddComponent<Clothing>().removeAnim = false;
            }
            // The seated offset is the local position moved down 0.5; the sleeping offset puts the
            // local y on x: the hat at (0, 0.95) sits at (-0.5, 0.45) and lies at (0.95, 0, 0).
            return new CharController.CharContainer { container = slot, sitOffset = local + new Vector3(0, -0.5f, 0), sleepOffset = new Vector3(local.y, 0, 0) };
        }

        /// <summary>
        /// An outfit (1 x 1.5) that fits the given types, with a look per pose.
        /// </summary>
        public static ClothSetup Outfit(string name, Vector2 pos, params CharController.CharacterType[] fits)
        {
            // A 1 x 1.5 prop whose ClothSetup fits the given types, with multipliers 1.2 and 0.9
            // and one sprite per pose.
            return Prop(name, pos, null, go =>
            {
                ClothSetup outfit = go.AddComponent<ClothSetup>();
                outfit.compattible_character = fits;
                outfit.momMultiply = 1.2f;
                outfit.teenMultiply = 0.9f;
                outfit.Folded = Sprite(0.8f, 0.5f);
                outfit.Hanged = Sprite(1, 1.5f);
                outfit.Standing = new[] { Sprite(1, 1.5f) };
                outfit.Sitting = new[] { Sprite(1, 1.2f) };
                outfit.Sleeping = new[] { Sprite(1.5f, 1) };
            }, 1, 1.5f).GetComponent<ClothSetup>();
        }

        /// <summary>
        /// Presses at a world point and lets go.
        /// </summary>
        public static void Tap(Vector2 at)
        {
            // Pressed for one frame, released on the next at the same point.
            Host.SetPointerWorld(at, true);
            Host.Step();
            Host.SetPointerWorld(at, false);
            Host.Step();
        }

        /// <summary>
        /// Presses at from, moves to to in a few frames and lets go there.
        /// </summary>
        public static void Drag(Vector2 from, Vector2 to)
        {
            Host.SetPointerWorld(from, true);
            Host.Step();
            // Four moving frames at a quarter, half, three quarters and all of the way: from
            // (0,-3) to (0,-0.75) the pointer passes y -2.4375, -1.875, -1.3125 and -0.75.
            for (int i = 1; i <= 4; i++)
            {
                Host.SetPointerWorld(Vector2.Lerp(from, to, i / 4f), true);
                Host.Step();
            }
            Host.SetPointerWorld(to, false);
            Host.Step();
        }
    }
}
