/*
 * Keeps the children of this Container stacked by depth. On receipt each child gets a z spaced by
 * its index, and after the receive animation the received object takes the z of the last slot.
 */
using UnityEngine;

namespace Zalmera
{
	public class ContainerZReordering : MonoBehaviour {

        Container container;
        // Use this for initialization
        void Start () {
            container = GetComponent<Container>();
        	container.OnReceivedObject += HandleRecive;
        	container.OnReceivedAfterAnim += HandleReceivedAfterAnim;
        }
        
        void HandleRecive(PickController pc)
        {
        	for(int i = 0 ; i < transform.childCount ; i ++)
        	{

        		// For example, three children get z 0, -0.1 and -0.2, while x and y stay.
        		transform.GetChild(i).localPosition = new Vector3(transform.GetChild(i).localPosition.x , transform.GetChild(i).localPosition.y , -0.1f * i);
        	}
        }
        
        void HandleReceivedAfterAnim(PickController pc)
        {
        	pc.transform.localPosition = new Vector3(pc.transform.localPosition.x , pc.transform.localPosition.y , -0.1f * (transform.childCount - 1));
        }
	}
}
