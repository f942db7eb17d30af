// Stand-in of the online cross-promotion service: it reads the promoted games from a local list file instead of downloading them.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Gives the promoted games (one id a line of the file at GamesListPath) and a blank icon for each.
/// </summary>
public class ParseController : MonoBehaviour
{
	/// <summary>
	/// The list file: env var CROSSPROMO_GAMES, else games.txt shipped beside this assembly.
	/// </summary>
	public static string GamesListPath { get; set; } = Environment.GetEnvironmentVariable("CROSSPROMO_GAMES") ?? Path.Combine(AppContext.BaseDirectory, "games.txt");

	public List<Sprite> Icons = new List<Sprite>();
	public List<games_id> gamesIds = new List<games_id>();
	public Action<List<Sprite>, List<games_id>> OnDownloadedIcons;

	public void ClearForReload()
	{
		Icons.Clear();
		gamesIds.Clear();
	}

	/// <summary>
	/// Reads the list (a missing file reads as empty), adds each game and its icon, then raises
	/// OnDownloadedIcons.
	/// </summary>
	public void GetCrossMarketingObjects()
	{
		string[] lines = File.Exists(GamesListPath) ? File.ReadAllLines(GamesListPath) : new string[0];
		foreach (string line in lines)
		{
			if (line.Trim().Length == 0)
			{
				continue;
			}
			Texture2D icon = new Texture2D(64, 64);
			Icons.Add(Sprite.Create(icon, new Rect(0, 0, icon.width, icon.height), new Vector2(0.5f, 0.5f)));
			gamesIds.Add(new games_id { id = line.Trim() });
		}
		if (OnDownloadedIcons != null)
		{
			OnDownloadedIcons(Icons, gamesIds);
		}
	}
}
