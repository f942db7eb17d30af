/*
 * On release, shows stage[1] if the scene is the Auditorium and the tree is outside any container.
 * Otherwise it recalculates the pick bounds and shows stage[0]. Entering a trolley also resets it
 * to stage[0]. All sprites go on the first child's renderer.
 */
using UnityEngine;

namespace Zalmera
{
	public class Tree : MonoBehaviour
	{

		private Vector3 lastPos;
		private PickController pc;
		public Sprite[] stage;
		private bool isOn;
		private int i;
		
		void Start ()
		{
			pc = GetComponent<PickController>();
			pc.OnMouseUp += HandleMouseUp;
			pc.OnWasAccepted += HandeInCont;
			lastPos = transform.position;


		}

		private void HandleMouseUp ()
		{
			// The stage array must hold at least two sprites.
			if(ScreenManager.Instance.SelectedScene == Scene.Type.Auditorium && GetComponentInParent<Container>() == null)
			{
				transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = stage[1];
			}
			else
			{
				GetComponent<PickController>().RecalculateBounds();
				transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = stage[0];
			}
			
		}

		void HandeInCont (Container cont)
		{
			if(cont.tagName == TagName.Trolley)
			{
				transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = stage[0];
			}
		}
	}
}
