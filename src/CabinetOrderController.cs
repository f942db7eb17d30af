/*
 * Gives one sorting order to each SpriteRenderer under this object whose current order is above
 * zero; renderers at zero or below keep their order.
 */
using UnityEngine;

namespace Zalmera
{
    public class CabinetOrderController : MonoBehaviour
    {

        public void setSpriteOrder(int nr)
        {
            SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer sr in spriteRenderers)
            {
                if (sr.sortingOrder > 0)
                {
                    sr.sortingOrder = nr;
                }
            }
        }

    }
}
