using UnityEngine;

namespace Zalmera
{
	/// <summary>
	/// An outfit: the wearer types it fits, its size factors, and its look per pose, shown on the
	/// pick's main sprite. Standing, Sitting and Sleeping hold one look per entry of
	/// compattible_character, in the same order; a type not listed uses the first look. The loose
	/// looks (folded, hanged) can be picked, the worn ones have their box collider off.
	/// </summary>
	public class ClothSetup : MonoBehaviour
	{
		public CharController.CharacterType[] compattible_character;
		public float momMultiply = 1f;
		public float teenMultiply = 1f;
		public Sprite Folded, Hanged;
		public Sprite[] Standing, Sitting, Sleeping;

		public void FoldedSetup(int order)
		{
			Show(Folded, order, true);
		}

		public void HangedSetup(int order)
		{
			Show(Hanged, order, true);
		}

		public void StandingSetup(int order, CharController.CharacterType type)
		{
			Show(Look(Standing, type), order, false);
		}

		public void SittingSetup(int order, CharController character)
		{
			Show(Look(Sitting, character.CharType), order, false);
		}

		public void SleepingSetup(int order, CharController character)
		{
			Show(Look(Sleeping, character.CharType), order, false);
		}

		/// <summary>
		/// The look for that wearer type; null when the outfit has no look for the pose.
		/// </summary>
		private Sprite Look(Sprite[] looks, CharController.CharacterType type)
		{
			if (looks == null || looks.Length == 0)
			{
				return null;
			}
			int i = System.Array.IndexOf(compattible_character, type);
			return looks[i > 0 && i < looks.Length ? i : 0];
		}

		/// <summary>
		/// Puts the look on the main sprite (a missing look keeps the current one), sets every
		/// sprite to order and turns the box collider on only for a loose look.
		/// </summary>
		private void Show(Sprite look, int order, bool loose)
		{
			PickController pc = GetComponent<PickController>();
			if (look != null)
			{
				pc.MainSprite.sprite = look;
			}
			foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>())
			{
				sr.sortingOrder = order;
			}
			GetComponent<BoxCollider2D>().enabled = loose;
			pc.RecalculateBounds();
		}
	}
}
