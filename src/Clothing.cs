/*
 * Keeps one outfit on a character, mannequin or other holder, deciding for each item the sibling
 * Container receives whether it is worn or rejected. A worn outfit gets the standing, sitting or
 * sleeping layout matching the parent CharController's stance, then a scale for the character
 * type. Displaced or rejected outfits are folded and discarded from the container, and when
 * removeAnim is set the drop coroutine slides them down. Every handler reads and replaces the
 * shared current_outfit.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;


namespace Zalmera
{
	public class Clothing : MonoBehaviour
	{
		[HideInInspector]
		public CharController character;
		private Container container;
		private ClothSetup current_outfit;
		private OverriderSortOrder sortOrder;
		public UnityEvent onAdd;
		public UnityEvent onRemove;
		public bool removeAnim = true;

		#region Unity Events

		/// <summary>
		/// Linear scan of the outfit's allowed types, where an empty array means no character
		/// accepts it. It reads character.CharType, so callers check character for null first.
		/// </summary>
		private bool IsCompatible(CharController.CharacterType[] ch)
		{
			for (int i = 0; i < ch.Length; i++)
			{
				if (ch[i] == character.CharType)
				{
					return true;
				}
			}
			return false;
		}

		private void Start()
		{
			// character comes from this object or a parent and may stay null; later code treats
			// null as a holder with no character.
			Help.FillComponent(gameObject, ref character, Help.Fill.Parent);
			Help.FillComponent(gameObject, ref container);
			container.OnReceivedObject += HandleContainerReceivedObject;
			container.OnRemovedObject += HandleContainerRemovedOutfit;
			Help.FillComponent(gameObject, ref sortOrder);

			// An outfit already placed as the first child at load is set up here, or ejected when
			// the character cannot wear it.
			if (transform.childCount > 0)
			{
				Help.FillComponent(transform.GetChild(0).gameObject, ref current_outfit);

				if (character != null && !IsCompatible(current_outfit.compattible_character))
				{
					current_outfit.FoldedSetup(sortOrder.sortingOrder);
					container.Discard(current_outfit.GetComponent<PickController>());
					current_outfit = null;
					return;
				}
                if (character != null)
                {
                    current_outfit.StandingSetup(sortOrder.sortingOrder, character.CharType);
                    SetScale();
                }


				// On a mannequin the outfit uses the TEENBOY layout and gets its box collider
				// enabled with a fixed offset and size.
				if (GetComponent<MannequinContainer>() != null)
				{
					current_outfit.StandingSetup(sortOrder.sortingOrder, CharController.CharacterType.TEENBOY);
					current_outfit.GetComponent<BoxCollider2D>().enabled = true;
					current_outfit.GetComponent<BoxCollider2D>().offset = new Vector2(0, -2);
					current_outfit.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 4);
					SetScale();
				}
			}

		}

		public void HandleContainerReceivedObject(PickController obj)
		{
			// onAdd fires before any check, so it also fires for outfits that end up rejected.
			if (onAdd != null)
			{
				onAdd.Invoke();
			}

			ClothSetup new_outfit = obj.GetComponent<ClothSetup>();

			if (character != null)
			{
				if (IsCompatible(new_outfit.compattible_character))
				{
					if (current_outfit != null)
					{
						current_outfit.FoldedSetup(sortOrder.sortingOrder);
						container.Discard(current_outfit.GetComponent<PickController>());
						if (removeAnim)
						{
							StartCoroutine(drop(current_outfit));
						}
					}
					current_outfit = new_outfit;
					SoundManager.Instance.Play(SoundManager.SoundType.Effect, "put on clothes - generic op1");
					// Only the three listed stances get a layout; any other stance leaves the new
					// outfit as it arrived.
					switch (character.CurrentStance)
					{
						case CharController.StanceTypes.STANDING:
							current_outfit.StandingSetup(sortOrder.sortingOrder, character.CharType);
							break;

						case CharController.StanceTypes.SITTING:
							current_outfit.SittingSetup(sortOrder.sortingOrder, character);
							break;
						case CharController.StanceTypes.SLEEPING:
							current_outfit.SleepingSetup(sortOrder.sortingOrder, character);
							break;
					}

				}
				else
				{
					// The rejected outfit leaves the container folded, and the held outfit stays
					// on.
					container.Discard(obj);
					new_outfit.FoldedSetup(sortOrder.sortingOrder);
					if (removeAnim)
					{
						StartCoroutine(drop(obj.GetComponent<ClothSetup>()));
					}
				}
			}
			else
			{
				// With no character, an outfit that is already held is folded and dropped, and the
				// new one takes its place.
				if (current_outfit != null)
				{
					current_outfit.FoldedSetup(sortOrder.sortingOrder);
					container.Discard(current_outfit.GetComponent<PickController>());
					if (removeAnim)
					{
						StartCoroutine(drop(current_outfit));
					}
					current_outfit = null;
				}
				// Outside mannequins the new outfit becomes current in the TEENBOY standing
				// layout; on a mannequin it is laid out but not stored in current_outfit.
				if (container.tagName != TagName.Mannequin)
                {
					current_outfit = new_outfit;
					current_outfit.StandingSetup(sortOrder.sortingOrder, CharController.CharacterType.TEENBOY);
				}
				else if (container.tagName == TagName.Mannequin)
				{
					new_outfit.StandingSetup(sortOrder.sortingOrder, CharController.CharacterType.BABAYGIRL);
				}
			}
			SetScale();
			print(obj.GetComponent<BoxCollider2D>().enabled);

		}

		/// <summary>
		/// Scale comes from per-outfit multipliers: MOM uses momMultiply, both teen types use
		/// teenMultiply, and DAD uses 1. Any other type keeps its scale.
		/// </summary>
		private void SetScale()
		{
			if (character == null)
            {
				return;
            }
			if (current_outfit == null)
            {
				return;
            }
			switch (character.CharType)
			{
				case CharController.CharacterType.MOM:
					current_outfit.transform.localScale = new Vector3(current_outfit.momMultiply, current_outfit.momMultiply, 1f);
					break;
				case CharController.CharacterType.TEENBOY:

					current_outfit.transform.localScale = new Vector3(current_outfit.teenMultiply, current_outfit.teenMultiply, 1f);
					break;
				case CharController.CharacterType.TEENGIRL:

					current_outfit.transform.localScale = new Vector3(current_outfit.teenMultiply, current_outfit.teenMultiply, 1f);
					break;
				case CharController.CharacterType.DAD:

					current_outfit.transform.localScale = new Vector3(1f, 1f, 1f);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Re-applies the layout for the character's new stance to the worn outfit, doing nothing
		/// with no character or no outfit.
		/// </summary>
		public void StanceChanged()
		{
			if (character == null)
            {
				return;
            }
			if (current_outfit != null)
			{
				switch (character.CurrentStance)
				{
					case CharController.StanceTypes.STANDING:
						current_outfit.StandingSetup(sortOrder.sortingOrder, character.CharType);
						break;

					case CharController.StanceTypes.SITTING:
						current_outfit.SittingSetup(sortOrder.sortingOrder, character );
						break;
					case CharController.StanceTypes.SLEEPING:
						current_outfit.SleepingSetup(sortOrder.sortingOrder, character );
						break;
				}
			}

		}

		public IEnumerator drop(ClothSetup currentCloth)
		{
			print("drop");
			PolygonCollider2D parentPolygonColl = GetComponentInParent<PolygonCollider2D>();
			Rigidbody2D rigidbody = currentCloth.GetComponent<Rigidbody2D>();
			rigidbody.isKinematic = true;
			// Finds the parent polygon's lowest point below its origin. dwn starts at zero, so a
			// polygon with no negative-y point leaves it at zero.
			Vector2[] points = parentPolygonColl.points;
			float i = 0f;
			Vector2 dwn = Vector2.zero;
			foreach (Vector2 point in points)
			{
				if (point.y < dwn.y)
				{
					dwn = point;
				}
			}
			PolygonCollider2D ocol = currentCloth.GetComponent<PolygonCollider2D>();
			points = ocol.points;
			Vector2 dwn2 = Vector2.zero;
			foreach (Vector2 point in points)
			{
				if (point.y < dwn2.y)
				{
					dwn2 = point;
				}
			}
			// The drop length is the distance from this holder to the parent's bottom point,
			// shortened so the cloth's lowest point stops at y 0. With dist 3, cloth at y 1 and
			// dwn2.y −0.5, ypos is −2.5 and dist becomes 0.5.
			Vector2 pos = new Vector2(transform.parent.position.x, transform.parent.position.y) + dwn;
			float dist = Vector2.Distance(pos, transform.position);
			float ypos = (Vector3.down * dist + currentCloth.transform.position + new Vector3(dwn2.x, dwn2.y)).y;
			if (ypos < 0)
			{
				dist += ypos;
			}
			Movement move = new Movement(Vector3.down * dist, currentCloth.gameObject);
			// Steps of 0.07 reach 1.05 on the fifteenth frame; Vector3.Lerp clamps, so the cloth
			// ends exactly at the target.
			while (i < 1)
			{
				i += 0.07f;

				move.Move(i);
				yield return null;

			}



			PickController pc = currentCloth.GetComponent<PickController>();
			Vector2 colliderBasePoint = (Vector2)parentPolygonColl.bounds.center - new Vector2(0f, parentPolygonColl.bounds.extents.y);
			// The cloth stays kinematic only when the bottom-centre point of the parent collider
			// overlaps an L_FREEZE collider; otherwise physics takes over.
			Collider2D floorCol = Physics2D.OverlapPoint(colliderBasePoint, LayerMask.GetMask("L_FREEZE"));
			rigidbody.isKinematic = floorCol;
			pc.onFreezeLayer = floorCol;
			pc.SetSpritesSortingOrders();
			currentCloth.transform.localScale = new Vector3(1f, 1f, 1f);
		}


		/// <summary>
		/// Clears the held outfit whichever object was removed, after onRemove fires.
		/// </summary>
		public void HandleContainerRemovedOutfit(PickController obj)
		{
			print("remove: " + obj.name);
			if (onRemove != null)
			{
				onRemove.Invoke();
			}
			if (current_outfit != null)
			{
				current_outfit = null;
			}
		}

		#endregion
	}
}
