/*
 * Poses a wand when it is held, when it rests, and in each hand. Picking it up zeroes its
 * rotations and lifts the sprite child to (0, 1). Releasing it outside a container, or placing it
 * in one, tilts the sprite 80 degrees and returns it to the offset saved at Start. A right hand
 * turns the wand -30 degrees, a left hand turns it 30 degrees and mirrors it on x, and any other
 * container stands it upright.
 */
using UnityEngine;

namespace Zalmera
{
    public class Wands : MonoBehaviour
    {
        PickController pc;
        Vector3 defSpritPos;
        Vector3 defSpritRot;

        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
            pc.OnMouseUp += HandleMouseUp;
            pc.OnWasAccepted += HandleWasAccepted;
            pc.OnWasDescarded += HandleWasDescarded;

            // The sprite's resting offset, restored whenever the wand stops being held.
            defSpritPos = transform.GetChild(0).localPosition;
        }

        void HandleMouseDown()
        {
            transform.rotation = Quaternion.Euler(Vector3.zero);
            transform.GetChild(0).rotation = Quaternion.Euler(Vector3.zero);
            transform.GetChild(0).localPosition = new Vector3(0, 1);
            // The bounds are recomputed because the sprite child has just moved.
            pc.RecalculateBounds();
        }

        void HandleMouseUp()
        {
            // If the wand is released inside any container, this handler changes nothing.
            if (transform.GetComponentInParent<Container>() == null)
            {
                transform.GetChild(0).localRotation = Quaternion.Euler(new Vector3(0, 0, 80));
                transform.GetChild(0).localPosition = defSpritPos;
                transform.rotation = Quaternion.Euler(Vector3.zero);
                transform.localScale = new Vector3(1, 1, 1);
            }
        }

        void HandleWasAccepted(Container cont)
        {
            if (cont.tagName == TagName.CharHandR)
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, -30));
                transform.GetChild(0).localRotation = Quaternion.Euler(new Vector3(0, 0, 80));
                transform.GetChild(0).localPosition = defSpritPos;
                transform.localScale = new Vector3(1, 1, 1);
            }
            else if (cont.tagName == TagName.CharHandL)
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 30));
                transform.GetChild(0).localRotation = Quaternion.Euler(new Vector3(0, 0, 80));
                transform.GetChild(0).localPosition = defSpritPos;
                // Mirroring on x makes the wand in the left hand point the opposite way.
                transform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                transform.rotation = Quaternion.Euler(Vector3.zero);
                transform.localScale = new Vector3(1, 1, 1);
                transform.GetChild(0).localRotation = Quaternion.Euler(new Vector3(0, 0, 80));
                transform.GetChild(0).localPosition = defSpritPos;
            }
        }

        void HandleWasDescarded(Container cont)
        {

        }
    }
}
