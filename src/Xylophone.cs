/*
 * Places an instrument and its sticks on a character when one of that character's containers
 * accepts it, and takes them back on removal or click. On acceptance it scans every container
 * under the accepting container's parent. Any item already in a hand is discarded, the right stick
 * goes to the right hand and the left stick to the left hand. With isDrums the instrument also
 * moves to the left hand, shows its right stick and switches to the worn sprite. Removal moves
 * both sticks back under the instrument and restores the original sprite.
 */
using UnityEngine;

namespace Zalmera
{
    public class Xylophone : MonoBehaviour
    {
        public Transform stick_right;
        public Transform stick_left;
        public bool isDrums;
        public Sprite wear;
        Sprite notWear;
        public string soundName = string.Empty;

        // Use this for initialization
        void Start()
        {
            GetComponent<PickController>().OnWasAccepted += handleWasAccepted;
            GetComponent<PickController>().OnWasRemoved += handleWasRemoved;
            GetComponent<PickController>().OnMouseDown += OnClicked;

            // The sprite shown at Start is kept so the drums can switch back from the worn sprite.
            notWear = transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
        }

        void handleWasAccepted(Container cnt)
        {
            // Containers that are not under a CharController are ignored entirely, including the
            // 0.7 scale below.
            if (cnt.transform.GetComponentInParent<CharController>() == null)
            {
                return;
            }

            transform.localScale = new Vector3(0.7f, 0.7f, 1);

            // scale gitar or add picker
            foreach (Container con in cnt.transform.parent.GetComponentsInChildren<Container>())
            {
                if(isDrums && con.tagName == TagName.CharHandL)
                {
                    if (con.transform.childCount > 0)
                    {
                        // The hand's first child is treated as its current item and passed to
                        // Discard before the stick takes its place.
                        con.Discard(con.transform.GetChild(0).GetComponent<PickController>());
                    }

                    transform.position = con.transform.position;
                }

                if (con.tagName == TagName.CharHandR)
                {
                    if (con.transform.childCount > 0)
                    {
                        con.Discard(con.transform.GetChild(0).GetComponent<PickController>());
                    }

                    // The stick is parented to the hand and placed at its origin, so it follows
                    // the hand.
                    stick_right.parent = con.transform;
                    stick_right.localPosition = Vector3.zero;

                    // The drums' right stick, hidden by handleWasRemoved and OnClicked, is shown
                    // here, and the drums turn 45 degrees at full scale.
                    if (isDrums)
                    {
                        stick_right.gameObject.SetActive(true);
                        transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = wear;
                        transform.eulerAngles = new Vector3(0, 0, 45);
                        transform.localScale = new Vector3(1, 1, 1);

                        stick_right.localScale = Vector3.one;
                        stick_right.eulerAngles = Vector3.one;
                    }
                }

                if (con.tagName == TagName.CharHandL)
                {
                    if (con.transform.childCount > 0)
                    {
                        con.Discard(con.transform.GetChild(0).GetComponent<PickController>());
                    }

                    stick_left.parent = con.transform;
                    stick_left.localPosition = Vector3.zero;
                }
            }
        }

        public void handleWasRemoved(Container cnt)
        {
            stick_right.parent = transform;
            stick_left.parent = transform;
            // Both sticks return under the instrument at (0, -1, -0.01) in its local space.
            stick_right.localPosition = new Vector3(0, -1, -0.01f);
            stick_left.localPosition = new Vector3(0, -1, -0.01f);
            transform.localScale = new Vector3(1, 1, 1);

            if (isDrums)
            {
                stick_right.gameObject.SetActive(false);
                transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = notWear;
                transform.eulerAngles = new Vector3(0, 0, 0);

                stick_right.localScale = Vector3.one;
                stick_right.eulerAngles = Vector3.one;

                stick_left.localScale = Vector3.one;
                stick_left.eulerAngles = Vector3.one;
            }
        }

        void OnClicked()
        {
            // A click brings back only the right stick and, for drums, the original sprite and
            // rotation. The left stick keeps its current parent.
            stick_right.parent = transform;
            stick_right.localPosition = new Vector3(0, -1, -0.01f);
            transform.localScale = new Vector3(1, 1, 1);

            if (isDrums)
            {
                stick_right.gameObject.SetActive(false);
                transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = notWear;
                transform.eulerAngles = new Vector3(0, 0, 0);

                stick_right.localScale = Vector3.one;
                stick_right.eulerAngles = Vector3.one;
            }
        }
    }
}
