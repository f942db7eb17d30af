/*
 * Whenever the Container on this object receives something, puts every active sprite renderer in
 * this object and its children on sorting layer S_PICK at order, 810 by default.
 */
using UnityEngine;

namespace Zalmera
{
public class SetSpriteOrder : MonoBehaviour {
    private SpriteRenderer render;
    public int order = 810;
    // Use this for initialization
	void Start () {
        GetComponent<Container>().OnReceivedObject += setOrder;
	}

    void setOrder(PickController pc)
    {
        foreach(SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>())
        {
            sprite.sortingOrder = order;
            sprite.sortingLayerName = "S_PICK";
        }

        render = GetComponentInChildren<SpriteRenderer>();
        render.sortingOrder = order;
        render.sortingLayerName = "S_PICK";
    }
}
}
