/*
 * Poses a held item according to the container that takes it, using three events from the sibling
 * PickController that Start subscribes to. A drawer tilts it to 45 degrees and a character's left
 * hand tilts it to -45. A right hand mirrors it on X and tilts it to 45. A press or a removal
 * resets the tilt to 45, and a removal also restores normal scale and cancels any pending mirror.
 */
using UnityEngine;

namespace Zalmera
{
    public class BlowDryer : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {

            GetComponent<PickController>().OnWasAccepted += handleWasAccepted;
            GetComponent<PickController>().OnWasRemoved += handleWasRemoved;
            GetComponent<PickController>().OnMouseDown += handleMouseDown;

        }

        void handleWasAccepted(Container cnt)
        {
            if(cnt.tagName == TagName.Drawer)
            {
                transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 45));
            }

            if(cnt.tagName == TagName.CharHandL)
            {
                transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -45));
            }

            if(cnt.tagName == TagName.CharHandR)
            {
                transform.localScale = new Vector3(-1, 1, 1);
                transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 45));
                // The mirror scale is set here and then set again 0.01 seconds later through Flip,
                // so it is applied once more just after acceptance.
                Invoke("Flip", 0.01f);
            }
        }

        void handleMouseDown()
        {
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 45));
        }

        void Flip()
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }

        void handleWasRemoved(Container cnt)
        {
            // Cancelling first stops a pending Flip from mirroring the item after it has already
            // left the right hand.
            CancelInvoke("Flip");
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 45));
            transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
