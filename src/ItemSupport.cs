/*
 * Describes a rail between the start and end transforms that hanging items snap onto, with a
 * sorting order at each end. Each instance adds itself to SnapToSupport's shared list on Awake,
 * and FindDistanceToSegment measures how far a point lies from the rail.
 */
using UnityEngine;

namespace Zalmera
{
public class ItemSupport : MonoBehaviour {

    #region Vars

    public Transform start;
    public int start_order;
    public Transform end;
    public int end_order;
    public bool FlipOnSnap;


    #endregion

    #region Unity Events

    void Awake()
    {
        SnapToSupport.supports.Add(this);
    }

    #endregion

    /// <summary>
    /// Distance from point to the rail between start and end; closest is the nearest rail point.
    /// </summary>
    public float FindDistanceToSegment(Vector3 point, out Vector3 closest)
    {
        Vector3 rail = end.position - start.position;
        // The projection is clamped to the segment: start (0,0,0), end (4,0,0) and point (1,2,0)
        // give t 0.25, closest (1,0,0) and distance 2. A zero-length rail uses start.
        float t = rail.sqrMagnitude > 0 ? Mathf.Clamp01(Vector3.Dot(point - start.position, rail) / rail.sqrMagnitude) : 0;
        closest = start.position + rail * t;
        return Vector3.Distance(point, closest);
    }

    #region Gizmos

    void OnDrawGizmos()
    {
        if (start != null && end != null)
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(start.position, end.position);
            GUIStyle style = new GUIStyle();
            style.normal.textColor = Color.blue;
        }
    }

    #endregion
}
}
