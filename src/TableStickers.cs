/*
 * Swaps a sticker between a held sprite and a loose sprite, and plays a sound when it is taken off
 * the wall table. Mouse down, or acceptance by the wall table or either hand, shows sprites[0].
 * Acceptance also freezes physics and sets isOverContainer, so the mouse up that follows keeps
 * that sprite instead of switching to sprites[1]. The flag is cleared on every release, so each
 * drag starts fresh.
 */
using UnityEngine;
using Zalmera;

namespace Zalmera {
public class TableStickers : MonoBehaviour {

	
	public Sprite[] sprites;

    private PickController pc;
    private bool isOverContainer;

    void Start()
    {
        pc = GetComponent<PickController>();
        pc.OnMouseDown += HandleMouseDown;
        pc.OnWasAccepted += HandleWasAccepted;
        pc.OnWasRemoved += HandleWasRemoved;
        pc.OnMouseUp += HandleMouseUp;
    }

    void HandleMouseDown()
    {
        pc.MainSprite.sprite = sprites[0];
    }

    void HandleWasAccepted(Container container)
    {
        if (container.tagName == TagName.WallTable || container.tagName == TagName.CharHandL || container.tagName == TagName.CharHandR)
        {
            isOverContainer = true;
            pc.MainSprite.sprite = sprites[0];
            pc.RigidbodyObj.isKinematic = true;
        }     
    }

    void HandleWasRemoved(Container container)
    {
        if (container.tagName == TagName.WallTable)
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "take_paper_off_board", 1f, false, false, true, 0, null, false);
        }
    }

    void HandleMouseUp()
    {
        if (!isOverContainer)
        {
            pc.MainSprite.sprite = sprites[1];
        }
        isOverContainer = false;
    }
}

}
