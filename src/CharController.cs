/*
 * Drives a draggable character figure by listening to its PickController's mouse and drag events
 * and to the receive and remove events of its body-slot Containers. Its stance (standing, sitting
 * or sleeping) is chosen from the Container under the figure while dragging and from its parent
 * Container on release. ChangeStance swaps the main sprite, moves every slot container to that
 * stance's position, notifies the Clothing component and recalculates bounds. A child visibility
 * object reports visibility: on hide the position and stance are saved and the figure goes into
 * the characters menu layout, and on show they are restored. Start must run before any stance
 * change, because it fills pc, clothing and each slot's defaultPos.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zalmera;

namespace Zalmera
{
    public class CharController : MonoBehaviour
    {
        /// <summary>
        /// MOM is the only type that keeps characters dropped into its hands. BABYBOY and BABAYGIRL
        /// are tilted when held, and their slots stay put when they sit.
        /// </summary>
        public enum CharacterType
        {
            DAD,MOM,TEENBOY,TEENGIRL,BOY,GIRL,BABYBOY,BABAYGIRL
        }
        /// <summary>
        /// Each value selects one of the Standing, Sitting or Sleeping sprites and a set of slot
        /// positions in ChangeStance.
        /// </summary>
        public enum StanceTypes
        {
            STANDING,SITTING,SLEEPING
        }

        /// <summary>
        /// One body slot: its Container plus the local position it takes in each stance. sitOffset
        /// replaces only x and y and keeps the current z, while sleepOffset replaces the whole
        /// local position. defaultPos is captured in Start and written back for standing.
        /// </summary>
        [System.Serializable]
        public class CharContainer
        {
            public Container container;
            public Vector3 sitOffset;
            public Vector3 sleepOffset;
            internal Vector3 defaultPos;
        }

        /// <summary>
        /// Shared by all instances: set on mouse down and cleared on mouse up of any non-dummy
        /// figure.
        /// </summary>
        public static bool HoldingCharacter = false;
        /// <summary>
        /// Incremented once in each Start and never decremented in this class, so it also numbers
        /// the instances.
        /// </summary>
        public static int CharCount = 0;
        int charNumber;
        /// <summary>
        /// RestoreStack re-enables each listed collider and then empties the list, so a second call
        /// does nothing until new entries are added.
        /// </summary>
        public List<BoxCollider2D> disableStack = new List<BoxCollider2D>();
        /// <summary>
        /// Vertical offset handed to every MenuCanvas layout call for this figure.
        /// </summary>
        public float MenuOffset;
        /// <summary>
        /// When true, Start skips the hand and mouth setup, the mouse handlers, the initial
        /// RefreshStance and the visibility object. Only OverContainer, OnDragg and the other slot
        /// listeners stay active.
        /// </summary>
        public bool isDummy;
        public CharacterType CharType;
        [Header("Stance Options")]
        public StanceTypes CurrentStance;
        public Sprite Standing, Sitting, Sleeping;
        [Header("")]
        public CharContainer LeftHand, RightHand, Glasess, Hat, Mouth, Neck, Outfit, Accesories, Instrument,Cerc,Aripi;

        Rigidbody2D rigid;
        BoxCollider2D box;
        public void RestoreStack(){
            foreach (BoxCollider2D b in disableStack){
                b.enabled = true;
            }
            disableStack.Clear();
        }

        public Transform menuPosition;
        public GameObject visibilityPrefab;
        PickController pc;
        [HideInInspector]
        public GameObject visibilityObject;
        /// <summary>
        /// savedPos is first set in Start, so a figure shown before it was ever hidden returns to
        /// its start position. savedStance starts at STANDING, the enum's default value.
        /// </summary>
        Vector3 savedPos;
        StanceTypes savedStance;
        public Vector3 initialPosition;

        /// <summary>
        /// The order matters: the instance number is assigned first, then components are fetched
        /// and events are hooked. Each defaultPos must be captured before RefreshStance, because a
        /// later STANDING change writes those positions back.
        /// </summary>
        void Start()
        {
            // Example: the third figure to start gets charNumber 3 and waits three extra frames in
            // begin.
            CharCount++;
            charNumber = CharCount;
            savedPos = transform.position;
            Help.FillComponent<Rigidbody2D>(gameObject, ref rigid, Help.Fill.Default);
            Help.FillComponent<BoxCollider2D>(gameObject, ref box, Help.Fill.Default);
            Help.FillComponent<MenuLockItem>(gameObject, ref lockItem, Help.Fill.Default);
            Help.FillComponent<Clothing>(Outfit.container.gameObject, ref clothing, Help.Fill.Default);
            pc = GetComponent<PickController>();
            // These two handlers are hooked for dummies too. The remaining mouse handlers are
            // hooked only for non-dummy figures.
            pc.OnMouseDragCollHit += OverContainer;
            pc.OnMouseDrag += OnDragg;
            // Store each assigned slot's scene position as the standing position.
            if (Instrument.container)
            {
                Instrument.defaultPos = Instrument.container.transform.localPosition;
            }
            if (Cerc.container)
            {
                Cerc.defaultPos = Cerc.container.transform.localPosition;
            }
            if (Aripi.container)
            {
                Aripi.defaultPos = Aripi.container.transform.localPosition;
            }
            if (RightHand.container && !isDummy)
            {
                LeftHand.defaultPos = LeftHand.container.transform.localPosition;
            }
            if (RightHand.container && !isDummy)
            {
                RightHand.defaultPos = RightHand.container.transform.localPosition;
            }
            if (Glasess.container)
            {
                Glasess.defaultPos = Glasess.container.transform.localPosition;
            }
            if (Hat.container)
            {
                Hat.defaultPos = Hat.container.transform.localPosition;
            }
            if (Mouth.container && !isDummy)
            {
                Mouth.defaultPos = Mouth.container.transform.localPosition;
            }
            if (Neck.container)
            {
                Neck.defaultPos = Neck.container.transform.localPosition;
            }
            if (Outfit.container){
                Outfit.defaultPos =Outfit.container.transform.localPosition;
            }
            if (Accesories.container){
                Accesories.defaultPos = Accesories.container.transform.localPosition;
            }

            if (!isDummy)
            {
                pc.OnMouseDragCollHit += HandleOnMouseDragCollHit;
            }
            if (!isDummy)
            {
                pc.OnMouseDragNoCollHit += HandleOnMouseDragNoCollHit;
            }
            if (!isDummy)
            {
                pc.OnMouseDown += OnMouseDownHandler;
            }
            if (!isDummy)
            {
                pc.OnMouseUp += OnMouseUpHandler;
            }
            // Hand listeners react to characters dropped into the hands, so only non-dummy figures
            // get them.
            if (!isDummy)
            {
                if (LeftHand.container != null)
                {
                    LeftHand.container.OnReceivedObject += HandleLeftHandRecived;
                    LeftHand.container.OnRemovedObject += HandleLeftHandRemoved;
                }
                if (RightHand.container != null)
                {
                    RightHand.container.OnReceivedObject += HandleRightHandRecived;
                    RightHand.container.OnRemovedObject += HandleRightHandRemoved;
                }
            }
            if (Glasess.container != null)
            {
                Glasess.container.OnReceivedObject += HandleGlasessRecived;
                Glasess.container.OnRemovedObject += HandleGlasessRemoved;
            }
            if (Hat.container != null)
            {
                Hat.container.OnReceivedObject += HandleHatRecived;
                Hat.container.OnRemovedObject += HandleHatRemoved;
            }
            if (!isDummy && Mouth.container != null)
            {
                Mouth.container.OnReceivedObject += HandleMouthRecived;
                Mouth.container.OnRemovedObject += HandleMouthRemoved;
            }
            if (Neck.container != null)
            {
                Neck.container.OnReceivedObject += HandleNeckRecived;
                Neck.container.OnRemovedObject += HandleNeckRemoved;
            }
            if (Outfit.container != null)
            {
                Outfit.container.OnReceivedObject += HandleOutfitRecived;
                Outfit.container.OnRemovedObject += HandleOutfitRemoved;
            }
            if (Accesories.container != null)
            {
                Accesories.container.OnReceivedObject += HandleAccesoriesRecived;
                Accesories.container.OnRemovedObject += HandleAccesoriesRemoved;
            }
            // Set the first stance from whatever the figure is parented to in the scene.
            if (!isDummy)
            {
                RefreshStance();
            }
            if (!isDummy && visibilityPrefab != null)
            {
                // The visibility object is placed at the figure's position and parented to it, and
                // its OnVisibility event drives VisChanged.
                visibilityObject = Instantiate(visibilityPrefab, transform.position, Quaternion.identity);
                visibilityObject.transform.parent = transform;
                visibilityObject.GetComponent<Visibiliti>().OnVisibility += VisChanged;
                visibilityObject.SetActive(true);


                initialPosition = transform.position;
                // The first hide is delayed by begin, so each figure runs it on a different frame.
                StartCoroutine(begin());
            }
            // Bit mask for the GroundColliders layer; for example, if that layer's index is 8, the
            // mask is 1 << 8 = 256.
            mask = 1 << LayerMask.NameToLayer("GroundColliders");
        }
        /// <summary>
        /// Waits for the end of the frame, then charNumber more frames, then another end of frame,
        /// and finally asks VisChanged to hide the figure. VisChanged may still ignore the call
        /// because of its early returns.
        /// </summary>
        IEnumerator begin(){
            yield return new WaitForEndOfFrame();
            for (int i = 0; i < charNumber;i++){
                yield return null;
            }
            yield return new WaitForEndOfFrame();
            VisChanged(false);
        }
        

        /// <summary>
        /// Reactivates the figure, puts the visibility object back under it at zero offset and
        /// takes the figure out of the characters layout. VisChanged calls this after it has placed
        /// the figure.
        /// </summary>
        public void ResetVis()
        {
            gameObject.SetActive(true);
            visibilityObject.transform.parent = transform;
            visibilityObject.transform.localPosition = Vector3.zero;
            MenuCanvas.Instance.RemoveFromLayout(gameObject, MenuLayout.LayoutType.CharactersLayout);
        }
        /// <summary>
        /// Handles the visibility event and the delayed call from begin. The guards run in order,
        /// and each one can end the call before anything is moved.
        /// </summary>
        void VisChanged(bool visible)
        {
            // Unity's overloaded equality makes a destroyed component compare equal to null, and
            // the event or coroutine can still fire after the figure is destroyed.
            if (this == null)
            {
                return;
            }
            // GetComponentInParent also checks this object. A figure under a Container tagged
            // Characters is left alone both ways.
            Container c = GetComponentInParent<Container>();

            if (c != null && c.tagName == TagName.Characters)
            {
                return;
            }

            // The figure is already inactive, so a hide request has nothing to do.
            if (!gameObject.activeInHierarchy && !visible)
            {
                return;
            }
            // A locked figure is not brought back when it becomes visible.
            if (visible && lockItem.IsLocked)
            {
                return;
            }
            // Showing acts only on an inactive figure. It takes the visibility object's parent (or
            // none) as its own, takes the visibility object back, and restores the saved position
            // and stance before ResetVis.
            if (visible)
            {
                if (!gameObject.activeInHierarchy)
                {
                    if (visibilityObject.transform.parent == null)
                    {
                        transform.parent = null;
                    }
                    else
                    {
                        transform.parent = visibilityObject.transform.parent;
                    }
                    visibilityObject.transform.parent = transform;
                    transform.position = savedPos;
                    ChangeStance(savedStance);
                    ResetVis();
                }
            }
            else
            {
                if (transform.parent == null)
                {
                    visibilityObject.transform.parent = null;
                }
                // The visibility object takes the figure's place in the hierarchy, so the figure
                // can leave for the layout. The stance is saved first and then forced to standing
                // before the figure enters the menu.
                visibilityObject.transform.parent = transform.parent;
                savedPos = transform.position;
                savedStance = CurrentStance;
                ChangeStance(StanceTypes.STANDING);
                MenuCanvas.Instance.AddItemToLayout(gameObject, MenuLayout.LayoutType.CharactersLayout, false, MenuOffset);
            }
        }

        /// <summary>
        /// Runs on every drag update. When the transform's y minus the z component of
        /// CalculateSpritesBound is below zero, a ray is cast 100 units down against
        /// GroundColliders. If it hits nothing, the drag sorting order is set.
        /// </summary>
        void OnDragg()
        {
            Vector4 bounds = pc.CalculateSpritesBound();
            if (transform.position.y - bounds.z < 0)
            {
                Vector2 pos = transform.position;
                // This is the bottom edge of the polygon collider bounds: for example, centre y 2
                // and extent y 0.5 give 1.5. Only y is used, and x stays at the transform's x.
                Vector2 point = pc.PolyColliderObj.bounds.center - new Vector3(0, pc.PolyColliderObj.bounds.extents.y, 0);
                pos.y = point.y;
                LayerMask mask = 1 << LayerMask.NameToLayer("GroundColliders");
                RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.down, 100.0f, mask);
                if (hit.collider == null)
                {
                    pc.SetSortingOrderTo(1011, "S_DRAG");
                }
            }
            // Particles held in either hand copy the figure's sorting order. lastSortingOrder
            // caches the last order that was applied, so the renderers are only looked up again
            // when the order changes.
            if (lastSortingOrder != pc.MainSprite.sortingOrder){
                lastSortingOrder = pc.MainSprite.sortingOrder;
                ParticleSystemRenderer[] renderers = LeftHand.container.GetComponentsInChildren<ParticleSystemRenderer>();
                foreach (ParticleSystemRenderer par in renderers){
                    par.sortingOrder = pc.MainSprite.sortingOrder;
                }
                renderers = RightHand.container.GetComponentsInChildren<ParticleSystemRenderer>();
                foreach (ParticleSystemRenderer par in renderers){
                    par.sortingOrder = pc.MainSprite.sortingOrder;
                }
            }
        }
        LayerMask mask;
        int lastSortingOrder = 0;
        /// <summary>
        /// Sets the figure's rotation while it is dragged over a container. If the container
        /// belongs to a character that is not MOM, it returns early and leaves the rotation as it
        /// is.
        /// </summary>
        void OverContainer(Container container)
        {

            // The character that owns the hovered container, if any. A container not under any
            // character passes this check.
            CharController child = container.GetComponentInParent<CharController>();
            if (child != null && child.CharType != CharacterType.MOM)
            {
                return;
            }
            if (container.tagName == TagName.CharHandR || container.tagName == TagName.CharHandL)
            {
                // Only babies are tilted when held: +30 degrees over a right-hand container and
                // -30 degrees over a left-hand container. Everything else is set upright.
                if (CharType == CharacterType.BABYBOY || CharType == CharacterType.BABAYGIRL)
                {
                    if (container.tagName == TagName.CharHandR)
                    {
                        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 30));
                    }
                    else
                    {
                        transform.rotation = Quaternion.Euler(new Vector3(0, 0, -30));
                    }
                    return;
                }
            }
            // Non-hand containers and non-baby figures are always set upright.
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }

        /// <summary>
        /// Parks the figure under menuPosition at zero local offset, upright and kinematic. The
        /// collider is forced on, and its previous state is kept in wasEnabled.
        /// </summary>
        public void GoToMenu()
        {
            wasEnabled = box.enabled;
            box.enabled = true;
            transform.rotation = Quaternion.identity;
            transform.parent = menuPosition;
            transform.localPosition = Vector3.zero;
            rigid.isKinematic = true;
        }

        /// <summary>
        /// Filled in Start. Its IsLocked value stops VisChanged from showing the figure.
        /// </summary>
        MenuLockItem lockItem;
        /// <summary>
        /// Enlarges the figure while it is held. The child's scale multiplies with the parent's, so
        /// the first child ends up at about 1.015 × 1.006 ≈ 1.021 in x and y.
        /// </summary>
        void OnMouseDownHandler()
        {
            HoldingCharacter = true;
            EventsManager.Instance.TriggerCharacterDragState(true);
            transform.localScale = new Vector3(1.015f, 1.015f, 1.0f);
            transform.GetChild(0).localScale = new Vector3(1.006f, 1.006f, 1.0f);
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "grab character", 0.8f);
        }
        /// <summary>
        /// Release order: clear the hold state, try to drop into a visible menu layout, undo the
        /// grab scale, pick a stance from the new parent, then play a drop sound.
        /// </summary>
        void OnMouseUpHandler()
        {
            HoldingCharacter = false;
			EventsManager.Instance.TriggerCharacterDragState(false);
            if (MenuCanvas.Instance.IsAnyLayoutVisible())
            {
                // A drop over the UI adds the figure to the characters layout and returns early,
                // which skips RefreshStance and the drop sound.
                if (MenuCanvas.Instance.AddIfOverUI(gameObject, MenuLayout.LayoutType.CharactersLayout, MenuOffset))
                {
                    transform.GetChild(0).localScale = new Vector3(1, 1, 1);
                    pc.RigidbodyObj.isKinematic = true;
                    return;
                }
                else
                {
                    // Otherwise, a non-kinematic figure whose bounds reach below zero is added to
                    // the layout when nothing on GroundColliders lies within 100 units below it.
                    // This uses the same test as OnDragg.
                    Vector4 bounds = pc.CalculateSpritesBound();
                    if (transform.position.y - bounds.z < 0 && !pc.RigidbodyObj.isKinematic)
                    {
                        Vector2 pos = transform.position;
                        Vector2 point = pc.PolyColliderObj.bounds.center - new Vector3(0, pc.PolyColliderObj.bounds.extents.y, 0);
                        pos.y = point.y;
                        mask = 1 << LayerMask.NameToLayer("GroundColliders");
                        RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.down, 100.0f, mask);
                        if (hit.collider == null)
                        {
                            MenuCanvas.Instance.AddItemToLayout(gameObject, MenuLayout.LayoutType.CharactersLayout, true, MenuOffset);
                        }
                    }
                }
            }
            // Undo both scales set in OnMouseDownHandler.
            transform.GetChild(0).localScale = new Vector3(1, 1, 1);
            transform.localScale = new Vector3(1, 1, 1.0f);
            RefreshStance();

            // A kinematic figure plays the drop sound only when its parent is not a Container. A
            // non-kinematic figure plays it unless it sits under menuPosition.
            if (rigid.isKinematic)
            {
                Container parent = null;
                if (transform.parent != null)
                {
                    parent = transform.parent.GetComponent<Container>();
                }
				if (parent == null) {
					SoundManager.Instance.Play (SoundManager.SoundType.Effect, "General Drop Sound", 0.8f);
				}
			}
			else if (transform.parent != menuPosition) {

				SoundManager.Instance.Play (SoundManager.SoundType.Effect, "General Drop Sound", 0.8f);
			}
        }

        /// <summary>
        /// Only received characters are handled. A figure that is not MOM discards them at once,
        /// unfreezes their layer, refreshes their sorting and sets them upright. MOM tilts them -30
        /// degrees and moves them -0.2 in x and 0.5 in y along their own axes; Translate uses local
        /// space and runs after the rotation.
        /// </summary>
        void HandleLeftHandRecived(PickController Obj)
        {

            if (Obj.GetComponent<CharController>() != null)
            {
                if (CharType != CharacterType.MOM)
                {
                    LeftHand.container.Discard(Obj);
                    Obj.onFreezeLayer = false;
                    Obj.SetSpritesSortingOrders();
                    Obj.transform.rotation = Quaternion.identity;
                }
                else
                {
                    Obj.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -30));
                    Obj.transform.Translate(-0.2f, 0.5f, 0);
                }
            }
        }
        /// <summary>
        /// Whatever leaves the hand is set back to zero world rotation.
        /// </summary>
        void HandleLeftHandRemoved(PickController Obj)
        {
            Obj.transform.rotation = Quaternion.Euler(Vector3.zero);
        }
        /// <summary>
        /// Waits until the end of the frame, then detaches the object, unfreezes its layer and
        /// refreshes its sorting orders.
        /// </summary>
        IEnumerator waitRem(PickController p)
        {
            yield return new WaitForEndOfFrame();
            p.transform.parent = null;
            p.onFreezeLayer = false;
            p.SetSpritesSortingOrders();
        }
        /// <summary>
        /// Waits until the end of the frame before handing the object to the container.
        /// </summary>
        IEnumerator waitRcv(Container c, PickController p)
        {
            yield return new WaitForEndOfFrame();
            c.Receive(p);
        }
        /// <summary>
        /// Mirrors the left hand: a held character is tilted +30 degrees and moved +0.2 in x and
        /// 0.5 in y.
        /// </summary>
        void HandleRightHandRecived(PickController Obj)
        {
            if (Obj.GetComponent<CharController>() != null)
            {
                if (CharType != CharacterType.MOM)
                {
                    RightHand.container.Discard(Obj);
                    Obj.onFreezeLayer = false;
                    Obj.SetSpritesSortingOrders();
                    Obj.transform.rotation = Quaternion.identity;
                }
                else
                {
                    Obj.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 30));
                    Obj.transform.Translate(0.2f, 0.5f, 0);
                }
            }
        }
        void HandleRightHandRemoved(PickController Obj)
        {
            Obj.transform.rotation = Quaternion.Euler(Vector3.zero);
        }

        /// <summary>
        /// On receive, the local rotation is reset so the item lines up with the slot. On remove,
        /// the world rotation is reset.
        /// </summary>
        void HandleGlasessRecived(PickController Obj)
        {
            Obj.transform.localRotation = Quaternion.identity;
        }
        void HandleGlasessRemoved(PickController Obj)
        {
            Obj.transform.rotation = Quaternion.identity;
        }

        /// <summary>
        /// Plays a sound and lines the hat up with the slot.
        /// </summary>
        void HandleHatRecived(PickController Obj)
        {
			SoundManager.Instance.Play (SoundManager.SoundType.Effect, "Put on Hat", 1f);
            Obj.transform.localRotation = Quaternion.identity;
        }
        void HandleHatRemoved(PickController Obj)
        {
            Obj.transform.rotation = Quaternion.identity;
        }

        /// <summary>
        /// The mouth listeners are hooked for non-dummy figures but do nothing.
        /// </summary>
        void HandleMouthRecived(PickController Obj)
        {

        }
        void HandleMouthRemoved(PickController Obj)
        {

        }

        void HandleNeckRecived(PickController Obj)
        {
            Obj.transform.localRotation = Quaternion.identity;
        }
        void HandleNeckRemoved(PickController Obj)
        {
            Obj.transform.rotation = Quaternion.identity;
        }

        /// <summary>
        /// The outfit slot plays the same cloth sound when an item is put on and when it is taken
        /// off.
        /// </summary>
        void HandleOutfitRecived(PickController Obj)
        {
            Obj.transform.localRotation = Quaternion.identity;
            SoundManager.Instance.Play (SoundManager.SoundType.Effect, "put on cloth", 1f);
        }
        void HandleOutfitRemoved(PickController Obj)
        {
			SoundManager.Instance.Play (SoundManager.SoundType.Effect, "put on cloth", 1f);
        }

        void HandleAccesoriesRecived(PickController Obj)
        {
            Obj.transform.localRotation = Quaternion.identity;
        }
        void HandleAccesoriesRemoved(PickController Obj)
        {
            Obj.transform.rotation = Quaternion.identity;
        }

        void HandleCurrentClothesRecived(PickController Obj)
        {

        }
        void HandleCurrentClothesRemoved(PickController Obj)
        {

        }
        //Character Animations
        void RefreshStance()
        {
            Container c = null;
            if (transform.parent != null)
            {
                c = transform.parent.GetComponent<Container>();
            }
            if (c != null)
            {
                if (c.tagName == TagName.SittingArea && !c.AcceptMultipleObj && c.transform.childCount == 1)
                {
                    ChangeStance(StanceTypes.SITTING);
                }
                else
                    if (c.tagName == TagName.SleepingArea)
                    {
                        ChangeStance(StanceTypes.SLEEPING);
                    }
            }
            else
            {
                ChangeStance(StanceTypes.STANDING);
            }
        }
        /// <summary>
        /// A preview during drag. An empty SittingArea shows sitting, a SleepingArea also shows
        /// sitting, and any other occupied container shows standing. An empty container of another
        /// kind leaves the stance as it is.
        /// </summary>
        void HandleOnMouseDragCollHit(Container HoveringOver)
        {
            if (HoveringOver.tagName == TagName.SittingArea && HoveringOver.transform.childCount == 0)
            {
                ChangeStance(StanceTypes.SITTING);
            }
            else if (HoveringOver.tagName == TagName.SleepingArea)
            {
                ChangeStance(StanceTypes.SITTING);
            }
            else if (HoveringOver.transform.childCount != 0)
            {
                ChangeStance(StanceTypes.STANDING);
            }
        }
        /// <summary>
        /// With no container under the pointer, any tilt from OverContainer is cleared and the
        /// figure stands.
        /// </summary>
        void HandleOnMouseDragNoCollHit()
        {
            if (transform.rotation.eulerAngles.z != 0.0f)
            {
                transform.rotation = Quaternion.identity;
            }
            ChangeStance(StanceTypes.STANDING);
        }
        /// <summary>
        /// Every slot that a stance touches must have its container assigned, because the
        /// containers are used without checks. If the stance is unchanged, the method returns at
        /// once, so the sprite, clothing and bounds update only on a real change.
        /// </summary>
        public void ChangeStance(StanceTypes ChangeTo)
        {
            if (CurrentStance == ChangeTo)
            {
                return;
            }

            CurrentStance = ChangeTo;
            Sprite targetSprite = null;

            switch (ChangeTo)
            {
                case StanceTypes.STANDING:

                    LeftHand.container.transform.localPosition = LeftHand.defaultPos;
                    RightHand.container.transform.localPosition = RightHand.defaultPos;
                    Glasess.container.transform.localPosition = Glasess.defaultPos;
                    Hat.container.transform.localPosition = Hat.defaultPos;
                    Mouth.container.transform.localPosition = Mouth.defaultPos;
                    Neck.container.transform.localPosition = Neck.defaultPos;
                    Outfit.container.transform.localPosition = Outfit.defaultPos;
                    Accesories.container.transform.localPosition = Accesories.defaultPos;
                    Instrument.container.transform.localPosition = Instrument.defaultPos;
                    Cerc.container.transform.localPosition = Cerc.defaultPos;
                    Aripi.container.transform.localPosition = Aripi.defaultPos;
                    targetSprite = Standing;
                    break;

                case StanceTypes.SITTING:
                    // Babies keep their slots where they are and only change sprite. For others,
                    // sitOffset (0.1, -0.3, 5) with a current z of -1 gives (0.1, -0.3, -1).
                    if (CharType != CharacterType.BABYBOY && CharType != CharacterType.BABAYGIRL)
                    {
                        LeftHand.container.transform.localPosition = new Vector3(
                            LeftHand.sitOffset.x,
                            LeftHand.sitOffset.y,
                            LeftHand.container.transform.localPosition.z);
                        RightHand.container.transform.localPosition = new Vector3(
                            RightHand.sitOffset.x,
                            RightHand.sitOffset.y,
                            RightHand.container.transform.localPosition.z);
                        Glasess.container.transform.localPosition = new Vector3(
                            Glasess.sitOffset.x,
                            Glasess.sitOffset.y,
                            Glasess.container.transform.localPosition.z);
                        Hat.container.transform.localPosition = new Vector3(
                            Hat.sitOffset.x,
                            Hat.sitOffset.y,
                            Hat.container.transform.localPosition.z);
                        Mouth.container.transform.localPosition = new Vector3(
                            Mouth.sitOffset.x,
                            Mouth.sitOffset.y,
                            Mouth.container.transform.localPosition.z);
                        Neck.container.transform.localPosition = new Vector3(
                            Neck.sitOffset.x,
                            Neck.sitOffset.y,
                            Neck.container.transform.localPosition.z);
                        Outfit.container.transform.localPosition = new Vector3(
                            Outfit.sitOffset.x,
                            Outfit.sitOffset.y,
                            Outfit.container.transform.localPosition.z);
                        Accesories.container.transform.localPosition = new Vector3(
                            Accesories.sitOffset.x,
                            Accesories.sitOffset.y,
                            Accesories.container.transform.localPosition.z);
                        Instrument.container.transform.localPosition = new Vector3(
                            Instrument.sitOffset.x,
                            Instrument.sitOffset.y,
                            Instrument.container.transform.localPosition.z);
                        Cerc.container.transform.localPosition = new Vector3(
                            Cerc.sitOffset.x,
                            Cerc.sitOffset.y,
                            Cerc.container.transform.localPosition.z);
                        Aripi.container.transform.localPosition = new Vector3(
                            Aripi.sitOffset.x,
                            Aripi.sitOffset.y,
                            Aripi.container.transform.localPosition.z);

                    }
                    targetSprite = Sitting;
                    break;

                // Sleeping uses the full sleepOffset, including z. Cerc and Aripi stay where they
                // are.
                case StanceTypes.SLEEPING:
                    LeftHand.container.transform.localPosition = LeftHand.sleepOffset;
                    RightHand.container.transform.localPosition = RightHand.sleepOffset;
                    Glasess.container.transform.localPosition = Glasess.sleepOffset;
                    Hat.container.transform.localPosition = Hat.sleepOffset;
                    Mouth.container.transform.localPosition = Mouth.sleepOffset;
                    Neck.container.transform.localPosition = Neck.sleepOffset;
                    Outfit.container.transform.localPosition = Outfit.sleepOffset;
                    Accesories.container.transform.localPosition = Accesories.sleepOffset;
                    Instrument.container.transform.localPosition = Instrument.sleepOffset;
                    targetSprite = Sleeping;
                    break;
            }
            // The sprite is set after the slots are moved, and then the bounds are recalculated,
            // so later drag and drop checks measure the new sprite.
            pc.MainSprite.sprite = targetSprite;
            clothing.StanceChanged();
            pc.RecalculateBounds();
        }
        /// <summary>
        /// The Clothing component on the Outfit container's object, fetched in Start. It is told
        /// about every stance change.
        /// </summary>
        Clothing clothing;
        /// <summary>
        /// Holds the collider state that GoToMenu found before forcing the collider on.
        /// </summary>
        bool wasEnabled = false;
    }
}
