/*
 * Checks that the cross-promotion icons in the menu's games layout are built from a games list
 * file, and are rebuilt on entering Main no more than once in 30 seconds. The test points
 * ParseController.GamesListPath at a temporary file, then builds a hidden icon prefab and an
 * AddToLayoutExample that fills the games layout's content. It then rewrites the file and moves
 * the host clock forward to check when the list is read again. The static path is set back and the
 * file is deleted at the end.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Zalmera.Tests
{
    public class CrossPromoTests
    {
        /// <summary>Entering Main loads the listed games into the games layout, at most once in 30 seconds.</summary>
        [Fact]
        public void EnteringMainFillsGamesLayout()
        {
            // The process id in the name keeps test processes running at the same time from
            // writing to one file.
            string list = Path.Combine(Path.GetTempPath(), "zalmera-games-" + Environment.ProcessId + ".txt");
            string old = ParseController.GamesListPath;
            ParseController.GamesListPath = list;
            // The blank middle line must be skipped, because the first check sees only alpha and
            // beta.
            File.WriteAllLines(list, new[] { "alpha", "", "beta" });
            MenuLayout games = null;
            House.Start(() =>
            {
                GameObject icon = new GameObject("Icon");
                icon.SetActive(false);
                icon.AddComponent<Image>();
                icon.AddComponent<UIButtonIconCrossPromo>();
                games = House.Menu.GetLayout(MenuLayout.LayoutType.GamesLayout);
                AddToLayoutExample promo = new GameObject("Promo").AddComponent<AddToLayoutExample>();
                promo.prefab = Host.MakePrefab(icon);
                promo.itemsContainer = games.content;
            });
            // Reads the game ids in layout order, so each check compares both the ids and their
            // order.
            Func<string> ids = () => string.Join(",", games.layoutItems.Select(i => i.GetComponent<UIButtonIconCrossPromo>().GameID.id));
            Assert.Equal("alpha,beta", ids());
            Assert.All(games.layoutItems, i => Assert.Equal(games.content, i.transform.parent));
            Assert.All(games.layoutItems, i => Assert.NotNull(i.GetComponent<Image>().sprite));

            // The new list must not be read until 30 seconds have passed since the last load.
            File.WriteAllLines(list, new[] { "gamma", "delta", "eps" });
            Host.Run(20);
            House.Menu.PressedHome();
            Host.Step();
            Assert.Equal("alpha,beta", ids());
            // Adding 11 s makes 31 s since the load. Going to PropsRoom still shows the old list,
            // and only the next press of home reads the new file.
            Host.Run(11);
            ScreenManager.Instance.GoToScene(Scene.Type.PropsRoom);
            Host.Step();
            Assert.Equal("alpha,beta", ids());
            House.Menu.PressedHome();
            Host.Step();
            Assert.Equal("gamma,delta,eps", ids());
            // Three children show that the two old icons were replaced rather than kept beside the
            // new ones.
            Assert.Equal(3, games.content.childCount);

            // An empty list read after 31 s leaves the current icons in place instead of clearing
            // the layout.
            File.WriteAllText(list, "");
            Host.Run(31);
            House.Menu.PressedHome();
            Host.Step();
            Assert.Equal("gamma,delta,eps", ids());
            Assert.Equal(3, games.content.childCount);
            ParseController.GamesListPath = old;
            File.Delete(list);
            Assert.Empty(Host.Exceptions);
        }
    }
}
