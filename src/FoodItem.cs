/*
 * While its PickController is dragged over a Container tagged CharMouth, this schedules
 * ConsumeElement after 0.8 s when shrinking or 1 s otherwise. Moving to another container, leaving
 * all containers or releasing the item cancels the pending call. Each call eats one stage by
 * shrinking targetSprite or swapping its sprite. After the last stage it either raises the
 * not-destroyed events or hides the sprite and marks the item, which is destroyed on the next
 * mouse up. Because ConsumeElement clears lastColider, continued hovering schedules a further bite
 * after each delay.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

namespace Zalmera
{
	public class FoodItem : MonoBehaviour
	{
		public System.Action<Container> OnFoodConsumedButNotDestroyed;
		public UnityEvent onNotDestroyed;
		public System.Action<Container> OnFoodConsumed;                
		public Transform targetSprite;
		public SpriteRenderer DontEatThis;
		public bool shrink;                
		public Sprite[] spriteStages;
		public int stageCount = 2;
		public bool LeaveLast;

		public int currentStage { get; set; }
		private AudioController a_controler;

		public AudioClip eatSound;
		public bool playSound = false;
		private Container lastColider;
		private float shrinkUnit;
		private PickController pc;
		private bool canBeDestroyed = false;
		public bool oneBite = false;
        
		void Start ()
		{
			currentStage = 0;
			pc = GetComponent<PickController> ();
			pc.OnMouseDragCollHit += HandleOnMouseDragCollHit;
			pc.OnMouseDragNoCollHit += HandleOnMouseDragNoCollHit;
			pc.OnMouseUp += HandleOnMouseUp;
			if (spriteStages.Length > 0)
				stageCount = spriteStages.Length;
           
			// With stageCount 2 each bite takes 0.25 off the scale, so a scale of 1 drops to 0.5
			// and never reaches zero.
			shrinkUnit = 1f / (stageCount + 2);            
			if (playSound == true)
				a_controler = SoundManager.Instance.Init (SoundManager.SoundType.Effect, eatSound.name);
		}

		void HandleOnMouseDragCollHit (Container Hit)
		{
			// Unity's overloaded equality makes this true once the component is destroyed, while
			// the handler can still be subscribed on the PickController.
			if (this == null)
				return;
			if (!enabled)
				return;
			if (lastColider != Hit) {
				lastColider = Hit;
				CancelInvoke ("ConsumeElement");
				if (Hit.tagName == TagName.CharMouth)
					Invoke ("ConsumeElement", (shrink ? 0.8f : 1f));
			}


		}

		void HandleOnMouseDragNoCollHit ()
		{
			if (this == null)
				return;
			if (!enabled)
				return;
			lastColider = null;
			CancelInvoke ("ConsumeElement");
			if (playSound) {
				if (a_controler.IsPlaying == true)                    
					a_controler.Stop ();
			}
		}


		void HandleOnMouseUp ()
		{
			if (this == null)
				return;
			if (!enabled)
				return;
			HandleOnMouseDragNoCollHit ();
			if (canBeDestroyed == true)
				pc.SelfDestroy ();

			if (playSound) {
				if (a_controler.IsPlaying == true)                    
					a_controler.Stop ();
			}
		}

		public void ConsumeElement ()
		{
			// Stages 0 to stageCount-1 are bites and stageCount is the final step; once
			// currentStage passes it, further calls do nothing.
			if (currentStage > stageCount)
				return;

			if (currentStage < stageCount) {
				if (shrink) {                    
					targetSprite.localScale = new Vector3 (targetSprite.localScale.x - shrinkUnit, targetSprite.localScale.y - shrinkUnit, 0);
					if (playSound == true && a_controler.IsPlaying == false)
						a_controler.Play ();
				} else {
					// Without shrink, spriteStages must hold at least stageCount sprites.
					targetSprite.GetComponent<SpriteRenderer> ().sprite = spriteStages [currentStage];
					if (currentStage == stageCount - 1 && LeaveLast == true) {
						if (OnFoodConsumedButNotDestroyed != null)
							OnFoodConsumedButNotDestroyed (lastColider);
						if (onNotDestroyed != null)
							onNotDestroyed.Invoke ();
						
						if (playSound == true && a_controler.IsPlaying == true) {
							playSound = false;
							a_controler.Stop ();
						}                        
					} else
					if (playSound == true && a_controler.IsPlaying == false)
						a_controler.Play ();
				}
			} else if (DontEatThis != null) {
				if (playSound == true && a_controler.IsPlaying == true) {
					playSound = false;
					a_controler.Stop ();
				}
				if (onNotDestroyed != null)
					onNotDestroyed.Invoke ();
				if (OnFoodConsumedButNotDestroyed != null)
					OnFoodConsumedButNotDestroyed (lastColider);


			} else {
				if (LeaveLast == false) {
					if (playSound == true && a_controler.IsPlaying == true) {
						playSound = false;
						a_controler.Stop ();
					}

					targetSprite.gameObject.SetActive (false);
					canBeDestroyed = true;
					// This is reached only when the sound was not already playing, since the block
					// above clears playSound if it was.
					if (playSound == true && a_controler.IsPlaying == false && oneBite == true) {
						oneBite = false;
						a_controler.Play ();
						Invoke ("StopSnd", a_controler.SoundClip.length);
					}
					if (OnFoodConsumed != null)
						OnFoodConsumed (lastColider);
				}
			}
			currentStage++;
			lastColider = null;
		}

		void StopSnd ()
		{
			a_controler.Stop ();
		}
	}
}
