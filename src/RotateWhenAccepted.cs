/*
 * Tilts the item when it is placed on a trolley, mapping its local x divided by its collider width
 * into the minMaxAngle range. Removal from a trolley resets the rotation.
 */
using UnityEngine;
namespace Zalmera
{
	public class RotateWhenAccepted : MonoBehaviour 
	{
		public Vector2 minMaxAngle;
		private float leftLimitOffset;
		private float left;
		public float angle;
		private void Start () 
		{
			
			GetComponent<PickController>().OnWasAccepted += handleWasAccepted;
			GetComponent<PickController>().OnWasRemoved += handleWasRemoved;
		}

		private void handleWasAccepted(Container cnt)
		{
			if(cnt.tagName == TagName.Trolley)
			{
				float x = (transform.localPosition.x / GetComponent<BoxCollider2D>().size.x) ;

				float length = minMaxAngle.y - minMaxAngle.x;


				print(x);
				
				// For example, a range of (-10, 20) with x = 0.5 gives -10 + 30 × 0.5 = 5°. An x
				// outside 0..1 gives an angle past the range.
				angle = minMaxAngle.x + (length *  x );
				
				transform.rotation = Quaternion.Euler(new Vector3(0f,0f, angle));
			}
		}
		private void handleWasRemoved(Container cnt)
		{
			if(cnt.tagName == TagName.Trolley )
			{
				transform.rotation = Quaternion.Euler(Vector3.zero);
			}
		}
	}	

}
