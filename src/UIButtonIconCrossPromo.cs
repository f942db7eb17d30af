using UnityEngine;

namespace Zalmera
{
	/// <summary>
	/// A promoted game's icon in the games layout; GameID is the game it stands for.
	/// </summary>
	public class UIButtonIconCrossPromo : MonoBehaviour
	{
		public games_id GameID;
	}
}
