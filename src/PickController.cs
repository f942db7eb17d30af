using UnityEngine;
using System.Collections.Generic;

namespace Zalmera
{
	/// <summary>
	/// Makes an item pickable: InputManager presses, drags and releases it, and it leaves and
	/// enters Containers, keeps its sorting and reports each step through the Action fields.
	/// A disableMove item (door, lever, button, spawner) only reports its press and release.
	/// </summary>
	public class PickController : MonoBehaviour
	{
		public System.Action OnMouseDown;
		public System.Action OnMouseUp;
		public System.Action OnMouseDrag;
		public System.Action OnMouseDragNoCollHit;
		public System.Action OnSelfDestroy;
		public System.Action<Container> OnMouseDragCollHit;
		public System.Action<Container> OnMouseUpCollHit;
		public System.Action<Container> OnWasAccepted;
		public System.Action<Container> OnWasRemoved;
		public System.Action<Container> OnWasDescarded;
		public System.Action<Collision2D> OnHitGround;
		public System.Action<Collider2D> OnGround;

		[HideInInspector]
		public Rigidbody2D RigidbodyObj;
		[HideInInspector]
		public SpriteRenderer MainSprite;
		[HideInInspector]
		public PolygonCollider2D PolyColliderObj;
		[HideInInspector]
		public BoxCollider2D BoxColliderObj;

		public bool hasForce;
		public bool onFreezeLayer;
		public bool disableMove;
		//offset of the item when held in a hand slot
		public float HoldingOffsetX;
		public float HoldingOffsetY;

		private SpriteRenderer[] sprites;
		private int[] orders;
		private string[] layers;
		private int mainOrder;
		private Vector4 reach;
		private Vector2 grabOffset;
		private bool held;
		private bool accepted;

		/// <summary>
		/// The lowest local y of the polygon collider's points.
		/// </summary>
		public float PolyCollBasePoint
		{
			get
			{
				float y = float.MaxValue;
				foreach (Vector2 point in PolyColliderObj.points)
					y = Mathf.Min(y, point.y);
				return y;
			}
		}

		void Awake()
		{
			RigidbodyObj = GetComponent<Rigidbody2D>();
			PolyColliderObj = GetComponent<PolygonCollider2D>();
			BoxColliderObj = GetComponent<BoxCollider2D>();
			MainSprite = GetComponentInChildren<SpriteRenderer>();
			// Its sprites are those not under another PickController; their orders and layers are kept.
			List<SpriteRenderer> own = new List<SpriteRenderer>();
			foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>(true))
			{
				Transform t = sr.transform;
				while (t.GetComponent<PickController>() == null)
					t = t.parent;
				if (t == transform)
					own.Add(sr);
			}
			sprites = own.ToArray();
			orders = new int[sprites.Length];
			layers = new string[sprites.Length];
			for (int i = 0; i < sprites.Length; i++)
			{
				orders[i] = sprites[i].sortingOrder;
				layers[i] = sprites[i].sortingLayerName;
			}
			mainOrder = MainSprite != null ? MainSprite.sortingOrder : 0;
			RecalculateBounds();
		}

		/// <summary>
		/// A press. Anything movable leaves its container and parent, turns kinematic and draws on
		/// "S_DRAG"; then the pick is reported.
		/// </summary>
		public void MouseDown()
		{
			held = true;
			if (!disableMove)
			{
				if (transform.parent != null && transform.parent.GetComponent<Container>() != null)
					transform.parent.GetComponent<Container>().Remove(this);
				transform.parent = null;
				grabOffset = (Vector2)transform.position - InputManager.Instance.GetMousePosition;
				RigidbodyObj.isKinematic = true;
				SetSortingOrderTo(MainSprite.sortingOrder, "S_DRAG");
			}
			EventsManager.Instance.TriggerCurrentPickedObj(this);
			if (OnMouseDown != null)
				OnMouseDown();
		}

		/// <summary>
		/// One frame of the hold: follows the pointer inside the camera view, reports the container
		/// under the pointer (not one of its own), and a held character presses the room buttons
		/// under it.
		/// </summary>
		public void MouseDrag()
		{
			if (!held || disableMove)
				return;
			Vector2 mouse = InputManager.Instance.GetMousePosition;
			Vector3 min = Camera.main.ScreenToWorldPoint(Vector3.zero);
			Vector3 max = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
			Vector2 to = mouse + grabOffset;
			to.x = Mathf.Clamp(to.x, min.x + reach.x, max.x - reach.y);
			to.y = Mathf.Clamp(to.y, min.y + reach.z, max.y - reach.w);
			transform.position = new Vector3(to.x, to.y, transform.position.z);

			Container container = ContainerUnderPointer();
			if (container != null)
			{
				if (OnMouseDragCollHit != null)
					OnMouseDragCollHit(container);
			}
			else if (OnMouseDragNoCollHit != null)
				OnMouseDragNoCollHit();
			if (OnMouseDrag != null)
				OnMouseDrag();

			if (GetComponent<CharController>() != null)
			{
				foreach (RaycastHit2D hit in Physics2D.RaycastAll(mouse, Vector2.zero))
				{
					ButtonGoToScene button = hit.collider.GetComponent<ButtonGoToScene>();
					if (button != null && GameManager.Instance.buttons.Contains(button))
						button.Over();
				}
			}
		}

		/// <summary>
		/// A release. The item gets back its own sorting and, over a container, is offered to it;
		/// when not taken, it stays kinematic only with an "L_FREEZE" collider under the base of its
		/// polygon collider. The release is reported after the item has landed.
		/// </summary>
		public void MouseUp()
		{
			if (!held)
				return;
			held = false;
			if (!disableMove)
			{
				accepted = false;
				SetSpritesSortingOrders();
				Container container = ContainerUnderPointer();
				if (container != null)
				{
					if (OnMouseUpCollHit != null)
						OnMouseUpCollHit(container);
					container.Receive(this);
				}
				if (!accepted)
				{
					Vector2 basePoint = (Vector2)PolyColliderObj.bounds.center - new Vector2(0f, PolyColliderObj.bounds.extents.y);
					onFreezeLayer = Physics2D.OverlapPoint(basePoint, LayerMask.GetMask("L_FREEZE")) != null;
					RigidbodyObj.isKinematic = onFreezeLayer;
				}
			}
			EventsManager.Instance.TriggerCurrentReleasedObj(this);
			if (OnMouseUp != null)
				OnMouseUp();
		}

		/// <summary>
		/// The first Container on L_INTERACT under the pointer that is not part of this item.
		/// </summary>
		Container ContainerUnderPointer()
		{
			foreach (RaycastHit2D hit in Utilities.Ray2DAll(LayerMask.GetMask("L_INTERACT")))
			{
				Container container = hit.collider.GetComponent<Container>();
				if (container == null)
					continue;
				Transform t = container.transform;
				while (t != null && t != transform)
					t = t.parent;
				if (t == null)
					return container;
			}
			return null;
		}

		void OnCollisionEnter2D(Collision2D collision)
		{
			if (OnHitGround != null)
				OnHitGround(collision);
			if (OnGround != null && collision.collider.gameObject.layer == LayerMask.NameToLayer("GroundColliders"))
				OnGround(collision.collider);
		}

		public void TriggerWasAccepted(Container container)
		{
			accepted = true;
			if (OnWasAccepted != null)
				OnWasAccepted(container);
		}

		public void TriggerWasRemoved(Container container)
		{
			if (OnWasRemoved != null)
				OnWasRemoved(container);
		}

		public void TriggerWasDescarded(Container container)
		{
			if (OnWasDescarded != null)
				OnWasDescarded(container);
		}

		public void SelfDestroy()
		{
			if (OnSelfDestroy != null)
				OnSelfDestroy();
			Destroy(gameObject);
		}

		/// <summary>
		/// Puts all its sprites on layer, MainSprite at order and the others as far from it as they
		/// were at the start.
		/// </summary>
		public void SetSortingOrderTo(int order, string layer = "S_PICK")
		{
			for (int i = 0; i < sprites.Length; i++)
			{
				sprites[i].sortingOrder = order + orders[i] - mainOrder;
				sprites[i].sortingLayerName = layer;
			}
		}

		/// <summary>
		/// Gives its sprites back the orders and layers they had at the start.
		/// </summary>
		public void SetSpritesSortingOrders()
		{
			for (int i = 0; i < sprites.Length; i++)
			{
				sprites[i].sortingOrder = orders[i];
				sprites[i].sortingLayerName = layers[i];
			}
		}

		/// <summary>
		/// How far its shown sprites reach from its position: left, right, down and up.
		/// </summary>
		public Vector4 CalculateSpritesBound()
		{
			Vector3 pos = transform.position;
			Vector4 bounds = new Vector4();
			foreach (SpriteRenderer sr in sprites)
			{
				if (sr.sprite == null || !sr.enabled || !sr.gameObject.activeInHierarchy)
					continue;
				bounds.x = Mathf.Max(bounds.x, pos.x - sr.bounds.min.x);
				bounds.y = Mathf.Max(bounds.y, sr.bounds.max.x - pos.x);
				bounds.z = Mathf.Max(bounds.z, pos.y - sr.bounds.min.y);
				bounds.w = Mathf.Max(bounds.w, sr.bounds.max.y - pos.y);
			}
			return bounds;
		}

		/// <summary>
		/// Refreshes the reach that keeps the dragged item inside the camera view; call it after
		/// the sprites change.
		/// </summary>
		public void RecalculateBounds()
		{
			reach = CalculateSpritesBound();
		}
	}
}
