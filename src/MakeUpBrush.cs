/*
 * Keeps a makeup brush upright while it is held, lays it at -90 degrees when it is placed in the
 * brush glass, and stands it upright again when it is discarded from the glass. Being accepted or
 * discarded by any other container leaves its rotation unchanged.
 */
using UnityEngine;

namespace Zalmera
{
    public class MakeUpBrush : MonoBehaviour
    {
        PickController pc;

        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
            pc.OnWasAccepted += HandleWasAccepted;
            pc.OnWasDescarded += HandleWasDescarded;
        }

        void HandleMouseDown()
        {
            transform.rotation = Quaternion.Euler(Vector3.zero);
        }

        void HandleWasAccepted(Container cont)
        {
            if (cont.tagName == TagName.BrushesGlass)
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
            }
        }

        void HandleWasDescarded(Container cont)
        {
            if (cont.tagName == TagName.BrushesGlass)
            {
                transform.rotation = Quaternion.Euler(Vector3.zero);
            }
        }
    }
}
