/*
 * Splits a pair of cymbals between a character's two hands when a container under a CharController
 * accepts them. The whole-pair sprite (sprites[0]) is hidden and the two halves (sprites[1] and
 * [2]) are shown and parented to the left and right hands. Whatever the other hand held is
 * discarded, and the character's instrument is hidden. handleWasRemoved and Detach reverse this by
 * parenting the halves back under the cymbals and showing the whole pair. Detach also discards the
 * cymbals from the container remembered at acceptance.
 */
using UnityEngine;

namespace Zalmera
{
    public class Cymbals : MonoBehaviour
    {

        public Transform[] sprites;
        private Container ct;

        // Use this for initialization
        void Start()
        {
            GetComponent<PickController>().OnWasAccepted += handleWasAccepted;
            GetComponent<PickController>().OnWasRemoved += handleWasRemoved;
        }

        void handleWasAccepted(Container cnt)
        {
            // Containers outside a character, such as a drawer, take the cymbals without any
            // split.
            if(cnt.GetComponentInParent<CharController>() == null)
            {
                return;
            }

            sprites[0].gameObject.SetActive(false);
            sprites[1].gameObject.SetActive(true);
            sprites[2].gameObject.SetActive(true);
            // Kept for Detach, which gets no container argument; it is set only here, so Detach
            // needs an earlier acceptance by a character.
            ct = cnt;

            // The opposite hand is found among all containers under the accepting hand's parent.
            // That hand is emptied first, and then each half goes to its own side. If no opposite
            // hand is found, the halves keep their old parent.
            if (cnt.tagName == TagName.CharHandL)
            {
                foreach (Container c in cnt.transform.parent.GetComponentsInChildren<Container>())
                {
                    if (c.tagName == TagName.CharHandR)
                    {
                        if (c.transform.childCount > 0)
                        {
                            c.Discard(c.transform.GetChild(0).GetComponent<PickController>());
                        }
                        sprites[1].parent = cnt.transform;
                        sprites[2].parent = c.transform;
                        break;
                    }
                }
            }
            else
            {
                foreach (Container c in cnt.transform.parent.GetComponentsInChildren<Container>())
                {
                    if (c.tagName == TagName.CharHandL)
                    {
                        if (c.transform.childCount > 0)
                        {
                            c.Discard(c.transform.GetChild(0).GetComponent<PickController>());
                        }
                        sprites[1].parent = c.transform;
                        sprites[2].parent = cnt.transform;
                        break;
                    }
                }
            }
            
            for (int i = 1; i < sprites.Length; i++)
            {
                // Both halves sit at their hand's origin, offset by -0.04 on z.
                sprites[i].localPosition = new Vector3(0, 0, -0.04f);
            }

            // The halves copy the sorting order of the character's first child sprite, so they
            // draw at the same order as that part of the character.
            sprites[1].GetComponent<SpriteRenderer>().sortingOrder = cnt.transform.parent.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder;
            sprites[2].GetComponent<SpriteRenderer>().sortingOrder = cnt.transform.parent.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder;

            if (cnt.GetComponentInParent<CharController>() != null) {
                // A Xylophone on the character's instrument container has its Rigidbody2D made
                // non-kinematic and its removal handler run before the container is hidden.
                Container xil = cnt.GetComponentInParent<CharController>().Instrument.container;
                if(xil.GetComponent<Xylophone>() != null)
                {
                    xil.GetComponent<Rigidbody2D>().isKinematic = false;
                    xil.GetComponent<Xylophone>().handleWasRemoved(xil);
                }
                cnt.GetComponentInParent<CharController>().Instrument.container.gameObject.SetActive(false);
            }
        }

        public void handleWasRemoved(Container cnt)
        {
            if (cnt.GetComponentInParent<CharController>() == null)
            {
                return;
            }

            // Undoes the sprite swap and reparenting done in handleWasAccepted.
            sprites[0].gameObject.SetActive(true);
            sprites[1].gameObject.SetActive(false);
            sprites[2].gameObject.SetActive(false);

            for (int i = 1; i < sprites.Length; i++)
            {
                sprites[i].parent = transform;
                sprites[i].localPosition = Vector3.zero;
            }

            if (cnt.GetComponentInParent<CharController>() != null)
            {
                            // Shows again the character instrument that acceptance hid.
                            cnt.GetComponentInParent<CharController>().Instrument.container.gameObject.SetActive(true);
            }
        }

        public void Detach()
        {
            // Discarding from the stored container comes before the sprite reset, which repeats
            // handleWasRemoved's steps without the character checks.
            ct.Discard(GetComponent<PickController>());

            sprites[0].gameObject.SetActive(true);
            sprites[1].gameObject.SetActive(false);
            sprites[2].gameObject.SetActive(false);

            for (int i = 1; i < sprites.Length; i++)
            {
                sprites[i].parent = transform;
                sprites[i].localPosition = Vector3.zero;
            }
        }
    }
}
