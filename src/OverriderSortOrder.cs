using UnityEngine;

namespace Zalmera
{
	/// <summary>
	/// Sorting order and layer that a slot without a sprite of its own gives to what it holds.
	/// </summary>
	public class OverriderSortOrder : MonoBehaviour
	{
		public int sortingOrder;
		public string sortingLayerName = "S_PICK";
	}
}
