/*
 * Moves the shapes toward randomly chosen destinations in repeating cycles. Each cycle picks new
 * targets, then pulls every shape toward its target each frame until the counter passes 0.9. It
 * then calls Start, which starts the next cycle.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
	public class Shapes : MonoBehaviour
	{
		public Transform[] shapes;
		public Transform[] limits;
		public Transform[] destinations;
		private Vector3[] shapesDuplicate;
		private Vector3[] toPosition = new Vector3[4];
		
		private void Start() 
		{
			shapesDuplicate = new Vector3[shapes.Length];
			StopCoroutine("IanimateShapes");
			StartCoroutine(IanimateShapes());
		}

		void alegePozitie ()
		{
			for(int i=0; i < shapes.Length; i++)
			{
				int index = Random.Range(0,1000)%destinations.Length;
				Debug.Log (index);
				toPosition[i] = destinations[index].position;


			}

		}

		private IEnumerator IanimateShapes()
		{
			float counter = 0 ;
			alegePozitie();
			while(counter<0.9f)
			{
				// The counter grows by a tenth of deltaTime, so one cycle lasts about nine
				// seconds. Each frame lerps from the current position by this growing fraction.
				counter = Mathf.Clamp(counter + Time.deltaTime*0.1f, 0f,1f);
				
				for(int i=0;i<shapes.Length;i++)
				{
					
					shapes[i].position = new Vector3(Mathf.Lerp(shapes[i].position.x,toPosition[i].x,counter),Mathf.Lerp(shapes[i].position.y,toPosition[i].y,counter),shapes[i].position.z);
					
				}
				
				
				print (counter);
				
				yield return null;
			}
			
			print ("afara");
			
			Start();
			
		}

	}
	
	
}
