/*
 * Builds a small house in code under the scene name "House", loads it, steps the host, and then
 * plays four pointer gestures through Drag, printing the outcome after each. The gestures are: the
 * dress dropped on Mom's outfit slot, Mom dragged onto the chair, a tap on a shown heart, and a
 * tap on the room button. Build fills the static fields that Main reads afterwards, so no gesture
 * can run before the scene has loaded. Child, Sprite, Pick and Part are the small factories Build
 * assembles everything from.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalmera;

/// <summary>
/// The start: does the engine's part for one small house built in code (the scene a Unity
/// build would load) and plays a few pointer gestures through the game's own InputManager.
/// </summary>
static class Program
{
	/// <summary>
	/// Null until Build runs during the load of "House".
	/// </summary>
	static CharController mom;
	static ClothSetup outfit;
	static Container chair;
	static HeartItem heart;
	static PickController roomButton;

	static void Main()
	{
		Host.RegisterScene("House", Build);
		UnityEngine.SceneManagement.SceneManager.LoadScene("House");
		Host.Step(2);
		System.Console.WriteLine("house built, hearts saved so far: " + GameManager.Instance.HeartsCollected + ", camera at " + ScreenManager.Instance.SelectedScene);

		// The release point is 0.1 below the slot's centre, still inside its 0.4 by 0.4 box; a
		// disabled box collider on the dress means ClothSetup showed a worn look.
		Drag(outfit.transform.position, mom.Outfit.container.transform.position + new Vector3(0, -0.1f, 0));
		Transform on = outfit.transform.parent;
		System.Console.WriteLine("outfit on Mom: " + (on == mom.Outfit.container.transform && !outfit.GetComponent<BoxCollider2D>().enabled ? "worn" : "not worn") + ", parent=" + (on ? on.name : "none") + ", scale " + outfit.transform.localScale.x);

		// The press lands 0.6 above Mom's centre, inside her 1 by 2 box; the slot colliders there
		// carry no PickController, so FindTopMost skips them and takes Mom.
		Drag(mom.transform.position + new Vector3(0, 0.6f, 0), chair.transform.position);
		on = mom.transform.parent;
		System.Console.WriteLine("Mom on Chair: " + mom.CurrentStance + ", parent=" + (on ? on.name : "none") + ", sprite " + (mom.GetComponent<PickController>().MainSprite.sprite == mom.Sitting ? "Sitting" : "other"));

		// Nothing in the scripts shows a heart (HandleShowHeartItem has no caller), so the host does.
		heart.ShowHeart();
		Host.Run(0.3f);
		// With from equal to to, Drag is a tap; its release fires StarGo through the OnMouseUp
		// hook that GameManager.AddHeart attaches.
		Drag(heart.transform.position, heart.transform.position);
		// The heart gets 1.1 seconds before the live counter and the "SaveGame" string are
		// compared.
		Host.Run(1.1f);
		SaveData saved = Utils.Deserialize<SaveData>(PlayerPrefs.GetString("SaveGame"));
		System.Console.WriteLine("hearts: " + GameManager.Instance.HeartsCollected + " (saved: " + saved.HeartsCollected + "), heart hidden again: " + !heart.gameObject.activeSelf);

		// The button has disableMove, so the tap only reports its press and release and the button
		// itself stays put.
		Drag(roomButton.transform.position, roomButton.transform.position);
		System.Console.WriteLine("camera at " + ScreenManager.Instance.SelectedScene + " x=" + Camera.main.transform.position.x);
	}

	/// <summary>
	/// The scene: camera, managers, two rooms, the menu and gift bar the drops and the heart use,
	/// Mom with her slots, an outfit, a chair, a heart and a button to the other room.
	/// </summary>
	static void Build()
	{
		GameObject cam = Child("Main Camera", null, new Vector3(0, 0, -10));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();

		GameObject managers = new GameObject("Managers");
		managers.AddComponent<GameManager>();
		managers.AddComponent<SaveManager>();
		managers.AddComponent<InputManager>();
		SoundManager sound = managers.AddComponent<SoundManager>();
		// Each name gets a clip of 1000 mono samples at 1000 Hz, that is one second long.
		foreach (string clip in new[] { "music", "grab character", "put on clothes - generic op1", "put on cloth", "pick up heart", "Button Press" })
			sound.clips.Add(AudioClip.Create(clip, 1000, 1, 1000, false));
		// musicName has to match one of the clip names added above.
		managers.AddComponent<ScreenManager>().musicName = "music";
		// The rooms sit 20 units apart: Main at 0, PropsRoom at 20.
		for (int i = 0; i < 2; i++)
			Child(((Scene.Type)i).ToString(), null, new Vector3(20 * i, 0, 0)).AddComponent<Scene>().type = (Scene.Type)i;

		MenuCanvas menu = new GameObject("Canvas").AddComponent<MenuCanvas>();
		// With no layouts, MenuCanvas.GetLayout returns null and IsAnyLayoutVisible returns false.
		menu.layouts = new MenuLayout[0];
		menu.StarsText = menu.gameObject.AddComponent<Text>();
		GameObject bar = Child("Giftbar", null, new Vector3(7, 4, 0));
		bar.AddComponent<RectTransform>();
		Giftbar giftbar = bar.AddComponent<Giftbar>();
		giftbar.heartsTransform = Child("Hearts", bar.transform, Vector3.zero).transform;
		for (int i = 0; i < 7; i++)
			Child("Heart" + i, giftbar.heartsTransform, Vector3.zero).AddComponent<Image>();
		Child("Button", bar.transform, Vector3.zero).AddComponent<Button>();
		giftbar.bubbles = Child("Bubbles", bar.transform, Vector3.zero).AddComponent<BubbleManager>();

		GameObject m = Pick("Mom", new Vector2(-2, 0), 1, 2);
		// MenuLockItem goes on before CharController, on the same object the menu code looks it up
		// on.
		m.AddComponent<MenuLockItem>();
		mom = m.AddComponent<CharController>();
		mom.CharType = CharController.CharacterType.MOM;
		mom.Standing = Sprite(1, 2);
		mom.Sitting = Sprite(1, 1.5f);
		mom.LeftHand = Part(m, "LeftHand", TagName.CharHandL, new Vector3(-0.6f, 0, 0));
		mom.RightHand = Part(m, "RightHand", TagName.CharHandR, new Vector3(0.6f, 0, 0));
		mom.Glasess = Part(m, "Glasses", TagName.CharGlasses, new Vector3(0, 0.7f, 0));
		mom.Hat = Part(m, "Hat", TagName.CharHat, new Vector3(0, 0.95f, 0));
		mom.Mouth = Part(m, "Mouth", TagName.CharMouth, new Vector3(0, 0.5f, 0));
		mom.Neck = Part(m, "Neck", TagName.CharNeck, new Vector3(0, 0.3f, 0));
		mom.Outfit = Part(m, "Outfit", TagName.CharOutfit, new Vector3(0, -0.3f, 0));
		// This slot is given TagName.Null instead of a tag of its own.
		mom.Accesories = Part(m, "Accesories", TagName.Null, new Vector3(0, 0.1f, 0));
		mom.Instrument = Part(m, "Instrument", TagName.CharInstrument, new Vector3(0, -0.1f, 0));
		mom.Cerc = Part(m, "Cerc", TagName.CharCerc, new Vector3(0, 1.2f, 0));
		mom.Aripi = Part(m, "Aripi", TagName.CharAripi, Vector3.zero);

		outfit = Pick("Dress", new Vector2(-5, -3), 1, 1.5f).AddComponent<ClothSetup>();
		outfit.compattible_character = new[] { CharController.CharacterType.MOM };
		// momMultiply is 1.2 here; the other factors keep their default of 1.
		outfit.momMultiply = 1.2f;
		outfit.Standing = new[] { Sprite(1, 1.5f) };
		outfit.Sitting = new[] { Sprite(1, 1.2f) };

		GameObject c = Child("Chair", null, new Vector3(3, -2, 0));
		c.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
		c.AddComponent<SpriteRenderer>().sortingOrder = 4;
		chair = c.AddComponent<Container>();
		chair.tagName = TagName.SittingArea;
		// Like Mom's slots, the chair pulls what it takes onto its anchor on both axes.
		chair.goToAnchorX = chair.goToAnchorY = true;

		heart = Pick("Heart", new Vector2(4, 2), 0.5f, 0.5f).AddComponent<HeartItem>();
		// Pick has already added the PickController, so it is fetched rather than added.
		roomButton = Pick("ToPropsRoom", new Vector2(7, -4), 1, 1).GetComponent<PickController>();
		roomButton.disableMove = true;
		roomButton.gameObject.AddComponent<ButtonGoToScene>().GoToScene = Scene.Type.PropsRoom;
	}

	static GameObject Child(string name, Transform parent, Vector3 local)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = local;
		return go;
	}

	static Sprite Sprite(float w, float h)
	{
		// At the default 100 pixels per unit, Sprite(1, 1.5f) makes a 100 by 150 pixel texture
		// that spans 1 by 1.5 units around a centred pivot.
		return UnityEngine.Sprite.Create(new Texture2D((int)(100 * w), (int)(100 * h)), new Rect(0, 0, (int)(100 * w), (int)(100 * h)), new Vector2(0.5f, 0.5f));
	}

	/// <summary>
	/// A pickable item of w x h: box and polygon colliders, a body, a sprite child and a PickController.
	/// </summary>
	static GameObject Pick(string name, Vector2 pos, float w, float h)
	{
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
		// The polygon traces the box's corners, so its lowest point, used on release, is -h/2.
		go.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-w / 2, -h / 2), new Vector2(w / 2, -h / 2), new Vector2(w / 2, h / 2), new Vector2(-w / 2, h / 2) };
		go.AddComponent<Rigidbody2D>();
		SpriteRenderer sr = Child(name + " sprite", go.transform, Vector3.zero).AddComponent<SpriteRenderer>();
		sr.sprite = Sprite(w, h);
		sr.sortingOrder = 2;
		// PickController is added last because its Awake reads the body, the colliders and the
		// sprite child, which must already exist.
		go.AddComponent<PickController>();
		return go;
	}

	/// <summary>
	/// One of the character's slots; the outfit slot dresses her.
	/// </summary>
	static CharController.CharContainer Part(GameObject owner, string name, TagName tag, Vector3 local)
	{
		GameObject go = Child(name, owner.transform, local);
		go.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
		Container slot = go.AddComponent<Container>();
		slot.tagName = tag;
		slot.goToAnchorX = slot.goToAnchorY = true;
		if (tag == TagName.CharOutfit)
		{
			slot.AcceptMultipleObj = true;
			go.AddComponent<OverriderSortOrder>().sortingOrder = 3;
			go.AddComponent<Clothing>().removeAnim = false;
		}
		// sitOffset is 0.5 below the slot; for example, the outfit slot at -0.3 gets -0.8.
		return new CharController.CharContainer { container = slot, sitOffset = local + new Vector3(0, -0.5f, 0) };
	}

	/// <summary>
	/// Presses at from, moves to to in a few frames and lets go there (from == to: a tap).
	/// </summary>
	static void Drag(Vector2 from, Vector2 to)
	{
		Host.SetPointerWorld(from, true);
		Host.Step();
		// The four moves land at 0.25, 0.5, 0.75 and 1 of the way, so the last move already
		// reaches to before the release.
		for (int i = 1; i <= 4; i++)
		{
			Host.SetPointerWorld(Vector2.Lerp(from, to, i / 4f), true);
			Host.Step();
		}
		Host.SetPointerWorld(to, false);
		Host.Step();
	}
}
