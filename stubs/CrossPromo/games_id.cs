// Stand-in of the online cross-promotion service: a promoted game's id, one line of the local list.

/// <summary>
/// A promoted game.
/// </summary>
public class games_id
{
	public string id;
}
