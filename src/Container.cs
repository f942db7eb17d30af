/*
 * Holds PickController items as children of its own transform. Receive accepts or refuses an item
 * under the flag rules, parents it, snaps it to the chosen anchor axes, and applies sort order and
 * hand offsets. It then places the item at once or moves it there with the YMove coroutine. lastPC
 * records only the latest item, so the Discard in Receive and the clearing in Remove, Discard and
 * DestroyRecivedObj all act on it. Start registers the container in
 * GameManager.Instance.allContainers and OnDestroy removes it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;


namespace Zalmera
{
	[RequireComponent(typeof(BoxCollider2D))]
	[RequireComponent(typeof(Rigidbody2D))]
	public class Container : MonoBehaviour
	{
		public bool setZtoZero = true;
		public bool scanOnStart = true;
		public TagName tagName;
		/// <summary>
		/// Together with descardLastItem this decides acceptance in Receive: with both false, a
		/// container that already has any child refuses a new item.
		/// </summary>
		public bool AcceptMultipleObj;
		public bool descardLastItem = false;
		public bool moveAnimation = false; //move to your position with animation from holding position
		public bool goToAnchorY;
		public bool goToAnchorX;
		public bool destroyObj; //destroy Received object after it gets to anchor
		public bool CalcFromBase;
		/// <summary>
		/// When non-zero, YMove first moves the item to this height above its target and then down
		/// onto it; without moveAnimation it has no effect.
		/// </summary>
		public float insertFromAboveDistance = 0;
		[HideInInspector]
		public bool isAnimating;

		private Collider2D _coll;
		private bool _contentHidden = false;
		
		public AudioClip ClipOnAdd;
		public AudioClip ClipOnRemoved;
		public bool IgnoreBack;

		public System.Action<PickController> OnReceivedObject;
		public System.Action<PickController> OnRemovedObject;
		public System.Action<PickController> OnDiscardObject;
		public System.Action<PickController> OnReceivedAfterAnim;

		public bool ContentHidden {
			get {
				return _contentHidden;
			}
		}

		/// <summary>
		/// Counts every child transform, not only PickControllers.
		/// </summary>
		public bool IsEmpty{
			get { 
				return transform.childCount > 0 ? false : true; 
			}
			
		}

		public bool Disabled {
			get {
				return !_coll.enabled;
			}
			set {
				_coll.enabled = !value;
			}
		}

		private PickController lastPC;

		void Awake ()
		{
			
			GetComponent<Rigidbody2D>().isKinematic = true;
			_coll = GetComponent<Collider2D>();
		}

		void Start ()
		{ 
			GameManager.Instance.allContainers.Add(this);
			gameObject.layer = LayerMask.NameToLayer("L_INTERACT");
			if (scanOnStart)
				RefreshObjPositon();
		}

		void OnDestroy(){
			GameManager.Instance.allContainers.Remove(this);
		}

		/// <summary>
		/// Applies Receive's anchor rules to children already present. CalcFromBase matters only
		/// with goToAnchorY: a child whose PolyCollBasePoint is 0.5 gets local y -0.5. Every child
		/// needs a PickController when CalcFromBase is set or a sorting component exists.
		/// </summary>
		void RefreshObjPositon ()
		{
			foreach (Transform child in transform) {
				Vector3 ChildPositon = child.localPosition;
				float ChildYLoc = 0;

				if (CalcFromBase)
					ChildYLoc = -child.GetComponent<PickController>().PolyCollBasePoint;

				if (goToAnchorX) //reset x poss
					ChildPositon = new Vector3 (0, ChildPositon.y, ChildPositon.z);
				if (goToAnchorY) //reset Y poss
					ChildPositon = new Vector3 (ChildPositon.x, ChildYLoc, ChildPositon.z);            
				if (setZtoZero) 
					ChildPositon = new Vector3 (ChildPositon.x, ChildPositon.y, 0);
				
				child.localPosition = ChildPositon;
			}
			//sorting order
			if (GetComponent<SpriteRenderer> () != null) {
				foreach (Transform child in transform) {
					child.GetComponent<PickController> ().SetSortingOrderTo (GetComponent<SpriteRenderer> ().sortingOrder); 
				}
			}
			// Runs after the SpriteRenderer loop, so when both components exist the
			// OverriderSortOrder values are the ones left.
			if (GetComponent<OverriderSortOrder> () != null) {
				foreach (Transform child in transform) {
					child.GetComponent<PickController> ().SetSortingOrderTo (GetComponent<OverriderSortOrder> ().sortingOrder,GetComponent<OverriderSortOrder> ().sortingLayerName.ToString ()); 
				}   
			}
		}


		public void Receive (PickController pc)
		{
			if (descardLastItem == false && (IsEmpty == false && AcceptMultipleObj == false))
				return;

			// An item that still holds things in any Container beneath it is never accepted here.
			if(destroyObj){
				Container[] containers = pc.GetComponentsInChildren<Container>();
				foreach(Container container in containers)
					if(container.transform.childCount > 0)
						return;
			}
			//if not accepting multiple objects we descard last obj to add ne one
			if (descardLastItem == true && AcceptMultipleObj == false) {
				// On the first receive lastPC is null, and Discard does nothing.
				pc.BoxColliderObj.enabled = false;
				Discard (lastPC);
			}

			// Only the most recent item is tracked; Discard acts on this one alone.
			lastPC = pc;

			pc.transform.SetParent (transform);            
			pc.RigidbodyObj.isKinematic = true;    
            
			if (GetComponent<SpriteRenderer> () != null) //sorting order
				pc.SetSortingOrderTo (GetComponent<SpriteRenderer> ().sortingOrder);
			if (GetComponent<OverriderSortOrder> () != null)
				pc.SetSortingOrderTo (GetComponent<OverriderSortOrder> ().sortingOrder,GetComponent<OverriderSortOrder> ().sortingLayerName.ToString ());


			// SetParent keeps world position, so this is the drop point relative to the container.
			Vector3 where = pc.transform.localPosition;

			float whereY = 0;
			if (CalcFromBase)
				whereY = -pc.GetComponent<PickController> ().PolyCollBasePoint;
			if (goToAnchorX) //reset x poss
				where = new Vector3 (0, where.y, where.z);
			if (goToAnchorY) //reset Y poss
				where = new Vector3 (where.x, whereY, where.z);
			if (setZtoZero) 
				where = new Vector3 (where.x, where.y, 0);
           
			//For Avatar custom placement (ex.: item in hand has offset for hand)
			if (tagName == TagName.CharHandL) {
				where.y += pc.HoldingOffsetY;
				where.x -= pc.HoldingOffsetX;
			}
			if (tagName == TagName.CharHandR) {
				where.y += pc.HoldingOffsetY;
				where.x += pc.HoldingOffsetX;
			}
            
			// With animation, YMove performs the destroyObj step after arriving, which is why the
			// destroy below runs only without it.
			if (moveAnimation == true) {
				StartCoroutine (YMove (pc.transform, where));
			} else {
				pc.transform.localPosition = where;  
			}

			pc.TriggerWasAccepted (this);
            
			if (OnReceivedObject != null)
				OnReceivedObject (pc);

			if (ClipOnAdd != null)
				SoundManager.Instance.Play(SoundManager.SoundType.Effect, ClipOnAdd.name);

	

			if (destroyObj == true && moveAnimation == false) {                
				DestroyRecivedObj (lastPC);
			}
		}

		/// <summary>
		/// Does not unparent the item. It only clears lastPC, whichever item is passed, and sends
		/// the remove notifications.
		/// </summary>
		public void Remove (PickController pc)
		{
			lastPC = null;
			pc.TriggerWasRemoved (this);
			
			if (OnRemovedObject != null)
				OnRemovedObject (pc);
			
			if (ClipOnRemoved != null)
				SoundManager.Instance.Play(SoundManager.SoundType.Effect, ClipOnRemoved.name);
		}

		/// <summary>
		/// Turns the item back into a free physics object at the scene root, with zero rotation and
		/// unit scale; null is ignored.
		/// </summary>
		public void Discard (PickController pc)
		{
			if (pc != null) {
				pc.transform.rotation = Quaternion.Euler (Vector3.zero);
				pc.transform.localScale = Vector3.one;
				pc.transform.parent = null;
				pc.RigidbodyObj.isKinematic = false;
				pc.BoxColliderObj.enabled = true;
                
				lastPC = null;
				if (OnDiscardObject != null)
					OnDiscardObject (pc);
                
				pc.SetSpritesSortingOrders ();
				pc.TriggerWasDescarded (this);
			}
		}

		/// <summary>
		/// Each phase takes about ten frames, as counter grows by 0.1 per frame and Lerp clamps at
		/// 1. The item's BoxCollider2D is off and isAnimating is true for the whole move.
		/// </summary>
		IEnumerator YMove (Transform obj, Vector3 to)
		{
            bool collWasEnabled = false;
            isAnimating = true;
            BoxCollider2D objBoxColl = obj.GetComponent<BoxCollider2D>();
            if (objBoxColl.enabled) {
                objBoxColl.enabled = false;
                collWasEnabled = true;
            }
			Vector3 from = obj.localPosition;
			float counter = 0.0f;
			float speed = .1f;
			if (insertFromAboveDistance != 0) {
				while (counter < 1.0f) {
					counter += speed;
					obj.localPosition = Vector3.Lerp (from, new Vector3(to.x,to.y+insertFromAboveDistance ,to.z), counter);
					yield return null;
				}
				counter = 0;
				from = obj.localPosition;
			}

			while (counter < 1.0f) {
				counter += speed;
				obj.localPosition = Vector2.Lerp (from, to, counter);
				obj.localPosition = new Vector3 (obj.localPosition.x, obj.localPosition.y, to.z);
				yield return null;
			}
            
		    // Outfit containers leave the collider off; the others turn it back on only if it was
		    // on before.
		    if(tagName != TagName.CharOutfit && collWasEnabled == true)
		        objBoxColl.enabled = true;

			if (destroyObj == true) {
				DestroyRecivedObj (obj.GetComponent<PickController>());               
			}

			// Only the SpriteRenderer order is reapplied here, not OverriderSortOrder.
			if (GetComponent<SpriteRenderer> () != null) {
				obj.GetComponent<PickController>().SetSortingOrderTo(GetComponent<SpriteRenderer>().sortingOrder); 
			}

			isAnimating = false;
			if(OnReceivedAfterAnim != null)
				OnReceivedAfterAnim(obj.GetComponent<PickController>());
		}

		void DestroyRecivedObj (PickController pc)
		{
			pc.SelfDestroy ();
			if (pc == lastPC)
				lastPC = null;
		}
		List<BoxCollider2D> BoxCol2DList;
		public void HideContent (bool hide)
		{

			// GetComponentsInChildren also returns the container's own BoxCollider2D. A second
			// hide without an unhide in between rebuilds the list from the colliders still enabled
			// at that point.
			if (hide) {
				BoxCol2DList = new List<BoxCollider2D> (); 
				BoxCollider2D[] boxes = GetComponentsInChildren<BoxCollider2D> ();
				foreach(BoxCollider2D box in boxes)
				{
					if (box.enabled == true) {
						BoxCol2DList.Add (box);
						box.enabled = false;
					}
						
				}
				GetComponent<BoxCollider2D> ().enabled = false;
				_contentHidden = true;
			} else {
				// An unhide with no earlier hide only enables the container's own collider.
				if(BoxCol2DList != null)
				foreach (BoxCollider2D box in BoxCol2DList)
					box.enabled = true;

				GetComponent<BoxCollider2D> ().enabled = true;
				_contentHidden = false;
			}
		}

		/// <summary>
		/// Runs in the editor while the object is selected, so the layer is set before play as
		/// well.
		/// </summary>
		void OnDrawGizmosSelected ()
		{
			gameObject.layer = LayerMask.NameToLayer ("L_INTERACT");
		}
	}
}
