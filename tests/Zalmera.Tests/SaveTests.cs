using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Zalmera.Tests
{
	public class SaveTests
	{
		/// <summary>All six counters saved by one game are back in a new game before the gift bar and the menu show them.</summary>
		[Fact]
		public void CountersSavedAreReadBackByANewGame()
		{
			House.Start();
			GameManager gm = GameManager.Instance;
			gm.HeartsCollected = 3;
			gm.StarsColected = 11;
			gm.IAPCollected = 1;
			gm.CurrentDay = 4;
			gm.LastDay = 5;
			gm.LastRecivied = 6;
			SaveManager.Instance.SaveGame();
			House.Start(null, keepPrefs: true);
			gm = GameManager.Instance;
			Assert.Equal(new[] { 3, 11, 1, 4, 5, 6 }, new[] { gm.HeartsCollected, gm.StarsColected, gm.IAPCollected, gm.CurrentDay, gm.LastDay, gm.LastRecivied });
			Assert.True(House.Bar.heartsTransform.GetChild(2).GetComponent<Image>().enabled);
			Assert.False(House.Bar.heartsTransform.GetChild(3).GetComponent<Image>().enabled);
			Assert.Equal("11", House.Menu.StarsText.text);
			Assert.Empty(Host.Exceptions);
		}
	}
}
