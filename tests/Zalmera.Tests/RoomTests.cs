/*
 * Tests moving the camera between rooms. Main puts the camera at x 0 and PropsRoom puts it at x
 * 20. GoHome shows only outside Main and Reset shows only in Main. Build is the House.Start
 * callback; it stores both menu buttons in static fields that AssertRoom reads.
 */
using UnityEngine;
using Xunit;

namespace Zalmera.Tests
{
	public class RoomTests
	{
		static MenuButton home, reset;

		static void Build()
		{
			House.Make("ToProps", new Vector2(3, -3), null, go =>
			{
				go.AddComponent<BoxCollider2D>();
				go.AddComponent<SpriteRenderer>();
				// disableMove lets the room button take taps through its PickController without
				// being dragged.
				go.AddComponent<PickController>().disableMove = true;
				go.AddComponent<ButtonGoToScene>().GoToScene = Scene.Type.PropsRoom;
			});
			home = Button(MenuButton.ButtonType.GoHome);
			reset = Button(MenuButton.ButtonType.Reset);
		}

		static MenuButton Button(MenuButton.ButtonType type)
		{
			GameObject go = House.Child(type.ToString(), House.Menu.transform, Vector3.zero);
			go.AddComponent<RectTransform>();
			MenuButton b = go.AddComponent<MenuButton>();
			b.buttonType = type;
			return b;
		}

		static void AssertRoom(Scene.Type room, float camX)
		{
			Assert.Equal(room, ScreenManager.Instance.SelectedScene);
			Assert.Equal(new Vector3(camX, 0, -10), House.Cam.transform.position);
			Assert.Equal(room != Scene.Type.Main, home.gameObject.activeSelf);
			Assert.Equal(room == Scene.Type.Main, reset.gameObject.activeSelf);
		}

		/// <summary>A tap on a room button takes the camera there and swaps Reset for GoHome; GoHome comes back.</summary>
		[Fact]
		public void RoomButtonTapAndHomeButton()
		{
			House.Start(Build);
			AssertRoom(Scene.Type.Main, 0);
			House.Tap(new Vector2(3, -3));
			AssertRoom(Scene.Type.PropsRoom, 20);
			home.OnPointerClick(null);
			AssertRoom(Scene.Type.Main, 0);
			Assert.Empty(Host.Exceptions);
		}

		/// <summary>A tap that only closes the open menu stays in the room.</summary>
		[Fact]
		public void TapClosingTheMenuStays()
		{
			House.Start(Build);
			House.Menu.PressedCharacters();
			// The menu is open, so this tap only closes it and the room stays Main.
			House.Tap(new Vector2(3, -3));
			Assert.False(House.Menu.IsVisible);
			AssertRoom(Scene.Type.Main, 0);
			Assert.Empty(Host.Exceptions);
		}

		/// <summary>A dragged figure held over a room button for 0.8 s takes the camera there.</summary>
		[Fact]
		public void HoldingACharacterOverARoomButton()
		{
			House.Start(() =>
			{
				Build();
				House.Character("Kid", new Vector2(-3, 0), CharController.CharacterType.BOY);
			});
			// The pointer is pressed on the figure and, a frame later, still held while it moves
			// onto the room button, which drags the figure there.
			Host.SetPointerWorld(new Vector2(-3, 0), true);
			Host.Step();
			Host.SetPointerWorld(new Vector2(3, -3), true);
			// After 0.7 s the camera has not moved; after 0.85 s it is in PropsRoom. The switch
			// falls between the two, in line with the 0.8 s hold.
			Host.Run(0.7f);
			AssertRoom(Scene.Type.Main, 0);
			Host.Run(0.15f);
			AssertRoom(Scene.Type.PropsRoom, 20);
			Host.SetPointerWorld(new Vector2(3, -3), false);
			Host.Step();
			Assert.Empty(Host.Exceptions);
		}
	}
}
