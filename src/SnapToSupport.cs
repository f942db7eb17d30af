/*
 * Makes a draggable item hang on the nearest ItemSupport rail, with all instances sharing the
 * static supports list that rails fill in Awake. While dragging, the item is previewed on any rail
 * within Distance. On release within 0.4 it is reparented to the rail, made kinematic, flipped if
 * the rail asks and given a sorting order from its place along the rail. Start runs the release
 * logic once, so items placed on a rail at load hang there silently.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zalmera
{
public class SnapToSupport : MonoBehaviour {

    public float Distance = 1;
    public static List<ItemSupport> supports = new List<ItemSupport>();
    public bool snapped = false;
    private Rigidbody2D rigid;
    private PickController pc;
    private bool First = true;
    private ClothSetup setup;

    #region Properties

    /// <summary>
    /// True while the parent is one of the registered rails, which is the state a release snap
    /// leaves behind.
    /// </summary>
    public bool IsSnapped
    {
        get
        {
            foreach (ItemSupport itemSupport in supports)
            {
                if (itemSupport.transform == transform.parent)
                {
                    return true;
                }
            }
            return false;
        }
    }

    #endregion

    #region Un events

    void OnDraggHandler()
    {
        Vector3 posDevices = transform.position;
        foreach (ItemSupport itemSupport in supports)
        {
            Vector3 output = Vector3.zero;
            float closestDist = itemSupport.FindDistanceToSegment(posDevices, out output);

            // The first rail in list order within Distance wins and the loop stops; snapped ends
            // false only if no rail was close.
            if (closestDist < Distance)
            {
                snapped = true;
                transform.position = output;

                if (itemSupport.FlipOnSnap)
                {
                    transform.localScale = new Vector3(-1f, 1f, 1);
                }else
                {
                    transform.localScale = new Vector3(1f, 1f, 1);
                }

                return;
            }
            else
            {
                snapped = false;
            }
        }
    }

    public void OnMouseUpHandler()
    {
        // Items parented under a Clothing holder are left where they are.
        if (transform.parent != null && transform.parent.GetComponent<Clothing>() != null)
        {
            return;
        }
        Vector3 posDevices = transform.position;
        foreach (ItemSupport itemSupport in supports)
        {
            Vector3 outPut = Vector3.zero;
            float closestDist = itemSupport.FindDistanceToSegment(posDevices, out outPut);

            if (closestDist < 0.4f)
            {
                // Only a snap from Start at scene load plays no sound.
                if (First)
                {

                    First = false;
                }
                else
                {
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "put outfit hanger back to closet");
                }


                transform.position = outPut;
                transform.parent = itemSupport.transform;

                rigid.isKinematic = true;

                if (itemSupport.FlipOnSnap)
                {
                    transform.localScale = new Vector3(-1f, 1f, 1);

                }
                else
                {
                    transform.localScale = new Vector3(1f, 1f, 1);
                }

                // Sorting order follows position along the rail: start_order 10, end_order 20,
                // rail length 4 and the item 1 from start give Lerp 12.5, truncated to 12.
                float total = Vector3.Distance(itemSupport.end.position, itemSupport.start.position);
                float dist = Vector3.Distance(itemSupport.start.position, outPut);
                int total_change = (int)Mathf.Lerp(itemSupport.start_order, itemSupport.end_order, dist / total);


                SpriteRenderer[] sp_render = gameObject.GetComponentsInChildren<SpriteRenderer>();
                foreach (SpriteRenderer renderer in sp_render)
                {
                    renderer.sortingOrder = total_change;
                }
                setup.HangedSetup(total_change);

                snapped = true;
                return;
            }


        }

        // With no rail within 0.4, the item keeps its parent and only its flip is undone.
        transform.localScale = new Vector3(1f, 1f, 1);
    }

    /// <summary>
    /// Picks the pick-up sound by whether the item starts within Distance of any rail.
    /// </summary>
    void Down()
    {
        Vector3 posDevices = transform.position;
        foreach (ItemSupport itemSupport in supports)
        {
            Vector3 output = Vector3.zero;
            float closestDist = itemSupport.FindDistanceToSegment(posDevices, out output);

            if (closestDist < Distance)
            {

                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "take outfit hanger from closet");
                return;
            }
        }
        SoundManager.Instance.Play(SoundManager.SoundType.Effect, "pick up clothes - generic op1");
    }

    void Start()
    {
        Help.FillComponent(gameObject, ref pc);
        Help.FillComponent(gameObject, ref rigid);
        Help.FillComponent(gameObject, ref setup);
        pc.OnMouseDrag += OnDraggHandler;
        pc.OnMouseUp += OnMouseUpHandler;
        pc.OnMouseDown += Down;
        // First is still true here, so a load-time snap plays no sound. Clearing it afterward
        // makes every later snap audible, even when no snap happened here.
        OnMouseUpHandler();
        First = false;
    }

    #endregion
}
}
