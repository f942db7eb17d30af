/*
 * On any 2D collision that starts, sets the sorting order of every SpriteRenderer under this
 * object, inactive ones included, to zero.
 */
using UnityEngine;

namespace Zalmera
{
    public class ChangeSortingOrderOnCollision : MonoBehaviour
    {
        void OnCollisionEnter2D(Collision2D col)
        {
            SpriteRenderer[] srs = GetComponentsInChildren<SpriteRenderer>(true);
            foreach(SpriteRenderer sr in srs)
            {
                sr.sortingOrder = 0;                
            }
        }
    }
}
