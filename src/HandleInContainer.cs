/*
 * Adjusts an object when a container accepts it. Every ContainerHandle whose tag matches that
 * container applies its rotation, scale and sprite flip. Entries run in array order, so a later
 * match overrides an earlier one.
 */
using System;
using UnityEngine;

namespace Zalmera
{
	[Serializable]
	public class ContainerHandle
	{
		public TagName inContainer;
		public Vector3 rotateTo;
		public bool flipAllSpritesOnX;
		public Vector3 scale;
	}

	public class HandleInContainer : MonoBehaviour 
	{

		public ContainerHandle[] ContaineHandelers;
		PickController pc;
		void Start () 
		{
			pc = GetComponent<PickController>();
			pc.OnWasAccepted += HandleWasAccepted;
		}

		void HandleWasAccepted(Container con)
		{
			foreach(var contHand in ContaineHandelers)
			{
				if(con.tagName == contHand.inContainer)
				{
						// A zero vector means leave unchanged, so an entry can never request a
						// zero rotation or zero scale.
						if(contHand.rotateTo !=  Vector3.zero)
							transform.localRotation = Quaternion.Euler(contHand.rotateTo);

						if(contHand.scale !=  Vector3.zero)
							transform.localScale = contHand.scale;

						if(contHand.flipAllSpritesOnX == true)
						{
							foreach(var it in GetComponentsInChildren<SpriteRenderer>())
							{
								it.flipX = contHand.flipAllSpritesOnX;
							}
						}
				}
			
			}
		}
	}
}
