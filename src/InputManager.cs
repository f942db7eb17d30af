using UnityEngine;

namespace Zalmera
{
	/// <summary>
	/// Turns the pointer into picks: a press takes the top-drawn PickController under it, holding
	/// drags it every frame, and a release drops it.
	/// </summary>
	public class InputManager : MonoBehaviour
	{
		public static InputManager Instance;

		/// <summary>
		/// While true a press picks nothing.
		/// </summary>
		public bool Disable;
		/// <summary>
		/// The held pick.
		/// </summary>
		public PickController TopMost;

		/// <summary>
		/// The pointer in world units.
		/// </summary>
		public Vector2 GetMousePosition
		{
			get { return Utilities.MousePosition; }
		}

		void Awake()
		{
			Instance = this;
		}

		void Update()
		{
			if (Input.GetMouseButtonDown(0))
				SimulateMDown();
			if (Input.GetMouseButton(0) && TopMost != null)
				TopMost.MouseDrag();
			if (Input.GetMouseButtonUp(0))
				SimulateMUp();
		}

		/// <summary>
		/// A press: TopMost is set before its MouseDown, so a handler may hand the hold to another pick.
		/// </summary>
		public void SimulateMDown()
		{
			if (Disable)
				return;
			TopMost = FindTopMost();
			if (TopMost != null)
				TopMost.MouseDown();
		}

		/// <summary>
		/// A release of the held pick.
		/// </summary>
		public void SimulateMUp()
		{
			PickController held = TopMost;
			TopMost = null;
			if (held != null)
				held.MouseUp();
		}

		/// <summary>
		/// The pick whose enabled box collider is under the pointer and whose main sprite is drawn
		/// on top: highest sorting layer, then highest order, then nearest the camera.
		/// </summary>
		PickController FindTopMost()
		{
			PickController top = null;
			foreach (RaycastHit2D hit in Physics2D.RaycastAll(GetMousePosition, Vector2.zero))
			{
				PickController pc = hit.collider.GetComponent<PickController>();
				if (pc == null || !(hit.collider is BoxCollider2D))
					continue;
				if (top == null || Rank(pc) > Rank(top) || (Rank(pc) == Rank(top) && pc.transform.position.z < top.transform.position.z))
					top = pc;
			}
			return top;
		}

		static long Rank(PickController pc)
		{
			return ((long)SortingLayer.GetLayerValueFromName(pc.MainSprite.sortingLayerName) << 32) + pc.MainSprite.sortingOrder;
		}
	}
}
