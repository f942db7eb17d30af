/*
 * Turns the assigned BoxCollider2D off while the Container on this object holds an object, and
 * back on when it is removed, through the container's receive and remove events.
 */
namespace Zalmera
{
using UnityEngine;

public class BlockTrap : MonoBehaviour 
{
    #region PRIVATE
    private Container cnt;
    #endregion
    #region PUBLIC
    public BoxCollider2D box;
    #endregion

	void Start () 
	{
        cnt = GetComponent<Container>();
        cnt.OnReceivedObject += HandleRecive;
        cnt.OnRemovedObject += HandleRemove;
	}

    private void HandleRecive(PickController pc)
    {
        box.enabled = false;
    }

    private void HandleRemove(PickController pc)
    {
        box.enabled = true;
    }
}
}
