/*
 * Tests that the Reset button reloads the scene with the cup back in its first slot, while the
 * saved star count survives.
 */
using UnityEngine;
using Xunit;

namespace Zalmera.Tests
{
	public class ResetTests
	{
		/// <summary>The Reset button puts a moved prop back in its first slot; saved counters stay and Reset shows again; the old button stops listening.</summary>
		[Fact]
		public void ResetButtonRestoresPropsAndKeepsCounters()
		{
			Container a = null, b = null;
			PickController cup = null;
			MenuButton reset = null;
			House.Start(() =>
			{
				a = House.Slot("A", new Vector2(-3, 0), TagName.WallTable);
				b = House.Slot("B", new Vector2(3, 0), TagName.WallTable);
				cup = House.Prop("Cup", new Vector2(-3, 0), a.transform);
				GameObject go = House.Child("Reset", House.Menu.transform, Vector3.zero);
				go.AddComponent<RectTransform>();
				reset = go.AddComponent<MenuButton>();
				reset.buttonType = MenuButton.ButtonType.Reset;
			});
			House.Drag(new Vector2(-3, 0), new Vector2(3, 0));
			Assert.Equal(b.transform, cup.transform.parent);
			GameManager.Instance.StarsColected = 7;
			SaveManager.Instance.SaveGame();
			// After the reset, cup, a, b and reset are read again as rebuilt objects. This relies
			// on the House.Start callback running again and reassigning them, so the pre-reset cup
			// and button are kept here.
			PickController moved = cup;
			MenuButton old = reset;
			reset.OnPointerClick(null);
			Host.Step(2);
			// Unity's overloaded equality makes a destroyed object compare equal to null.
			Assert.True(moved == null);
			// Casting to object turns == into a reference comparison, so the destroyed old button
			// is matched by identity.
			Assert.DoesNotContain(EventsManager.Instance.OnLoadScene.GetInvocationList(), h => h.Target == (object)old);
			Assert.Equal(a.transform, cup.transform.parent);
			Assert.Equal(new Vector3(-3, 0, 0), cup.transform.position);
			Assert.Equal(0, b.transform.childCount);
			Assert.Equal(7, GameManager.Instance.StarsColected);
			Assert.True(reset.gameObject.activeSelf);
			Assert.Equal(1, Object.FindObjectsOfType<PickController>().Length);
			Assert.Empty(Host.Exceptions);
		}
	}
}
