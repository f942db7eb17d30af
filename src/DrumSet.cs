/*
 * Hands two drumsticks to a character when the drum set is accepted, and lays them back on the set
 * when it is removed. On acceptance it scans every container under the accepting container's
 * parent and empties the left and right hand containers. It then parents sticks[0] to the left
 * hand and sticks[1] to the right, each at the hand's origin.
 */
using UnityEngine;

namespace Zalmera
{
    public class DrumSet : MonoBehaviour
    {

        public Transform[] sticks;

        // Use this for initialization
        void Start()
        {
            GetComponent<PickController>().OnWasAccepted += handleWasAccepted;
            GetComponent<PickController>().OnWasRemoved += handleWasRemoved;
        }

        void handleWasAccepted(Container cnt)
        {
            Transform cntP = cnt.transform.parent;
            // Each hand found is emptied and gets its stick; another container with the same tag
            // would take the stick again, and the last one found wins.
            foreach (Container c in cntP.GetComponentsInChildren<Container>())
            {

                if (c.tagName == TagName.CharHandL)
                {
                    if (c.transform.childCount > 0)
                    {
                        c.Discard(c.transform.GetChild(0).GetComponent<PickController>());
                    }

                    sticks[0].parent = c.transform;
                    sticks[0].localPosition = Vector3.zero;

                }
                if (c.tagName == TagName.CharHandR)
                {
                    if (c.transform.childCount > 0)
                    {
                        c.Discard(c.transform.GetChild(0).GetComponent<PickController>());
                    }

                    sticks[1].parent = c.transform;
                    sticks[1].localPosition = Vector3.zero;
                }

            }

            // These rotations run after the loop whether or not a hand was found, giving 80 and
            // 100 degrees relative to each stick's current parent.
            sticks[0].localRotation = Quaternion.Euler(new Vector3(0, 0, 80));
            sticks[1].localRotation = Quaternion.Euler(new Vector3(0, 0, 100));

            // After parenting, each stick moves 0.01 further along world z.
            sticks[0].position = new Vector3(sticks[0].position.x, sticks[0].position.y, sticks[0].position.z + 0.01f);
            sticks[1].position = new Vector3(sticks[1].position.x, sticks[1].position.y, sticks[1].position.z + 0.01f);
        }

        void handleWasRemoved(Container cnt)
        {
            for (int i = 0; i < sticks.Length; i++)
            {
                sticks[i].parent = transform;
                // The sticks lie in a row on the set: i = 0 at x -0.81 and i = 1 at x -1.24, both
                // at y -0.65 and z -0.01, unrotated.
                sticks[i].localPosition = new Vector3(-0.81f - i * 0.43f, -0.65f, -0.01f);
                sticks[i].localRotation = Quaternion.Euler(Vector3.zero);
            }
        }

    }

}
