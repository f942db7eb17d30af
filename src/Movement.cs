/*
 * Moves a transform along a straight line fixed when the Movement is built or restarted. start is
 * the position at that moment, end is start plus offset, and Move places the object at a fraction
 * of that path.
 */
using UnityEngine;

namespace Zalmera
{
    public class Movement
    {

        #region Vars

        public Transform obj;
        Vector3 start;
        Vector3 end;

        #endregion
        public Movement(Vector3 offset, GameObject o)
        {
            obj = o.transform;
            start = obj.position;
            end = start + offset;
        }

        public void Start(Vector3 offset, GameObject o = null)
        {
            if (o != null)
            {
                obj = o.transform;
            }
            start = obj.position;
            end = start + offset;
        }

        public void Move(float factor)
        {
            // Vector3.Lerp clamps factor to 0..1, so any overshoot stops at end.
            obj.position = Vector3.Lerp(start, end, factor);
        }
        
        public void Rotate(float angle)
        {
            obj.transform.Rotate(Vector3.forward, angle);
        }
    }
}
