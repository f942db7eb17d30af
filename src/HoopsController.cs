/*
 * Swaps the hoop's child sprite to sprites[1] when a container accepts it, and back to sprites[0]
 * on removal. A teen girl or mom character discards the hoop at once, so for those characters the
 * sprite ends on sprites[0].
 */
using UnityEngine;

namespace Zalmera
{
    public class HoopsController : MonoBehaviour
    {
        public Sprite[] sprites;
        private SpriteRenderer sr;

        void Start()
        {
            sr = transform.GetChild(0).GetComponent<SpriteRenderer>();
            GetComponent<PickController>().OnWasAccepted += handleWasAccepted;
            GetComponent<PickController>().OnWasRemoved += handleWasRemoved;
        }

        void handleWasAccepted(Container cnt)
        {
            sr.sprite = sprites[1];
            // The accepting container's parent must carry a CharController, because its type is
            // read directly.
            if(cnt.transform.parent.GetComponent<CharController>().CharType == CharController.CharacterType.TEENGIRL
            || cnt.transform.parent.GetComponent<CharController>().CharType == CharController.CharacterType.MOM)
            {
                cnt.Discard(transform.GetComponent<PickController>());
                sr.sprite = sprites[0];
            }
        }

        void handleWasRemoved(Container cnt)
        {
            sr.sprite = sprites[0];
        }
    }
}
