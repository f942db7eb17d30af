/*
 * Drives a hand-held styling tool that plays its sound while it is dragged near a character's head
 * slot, and poses itself when it is held or dropped. After the first frame it collects the hat
 * containers whose parent has a CharController. Each drag step then finds the nearest active one,
 * turns the sprite toward it, and starts or stops the sound by distance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Zalmera
{
    public class Feon : MonoBehaviour
    {
        PickController pc;
        GameObject obj;
        AudioController ac;

        /// <summary>
        /// Stops the sound from restarting on every drag frame while the tool stays in range.
        /// ResetAll clears it.
        /// </summary>
        bool alreadyCalled = false;
        public List<Transform> HairContainers;

        public AudioClip sound;

        // Use this for initialization
        void Start()
        {
            HairContainers = new List<Transform>();
            pc = GetComponent<PickController>();
            pc.OnMouseDrag += HandleDrag;
            pc.OnMouseDown += HandleMouseDown;
            pc.OnMouseUp += HandleMouseUp;
            pc.OnWasAccepted += HandleWasAccepted;
            // One audio controller is prepared here and reused through Play and Stop.
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, sound.name, 1, true);
            StartCoroutine(waitForLoad());
        }

        void HandleDrag()
        {
            float dist = 99999;
            Transform closest = null;

            foreach (Transform hairContainer in HairContainers)
            {
                // Inactive slots are skipped. With no active slot, closest stays null and nothing
                // happens.
                if (Vector2.Distance(hairContainer.position, transform.position) < dist && hairContainer.gameObject.activeInHierarchy)
                {
                    dist = Vector2.Distance(hairContainer.position, transform.position);
                    closest = hairContainer;
                }
            }

            if (closest != null)
            {
                // When the target is to the right, the sprite is mirrored on x so it faces the
                // head; otherwise it is not mirrored.
                if (closest.position.x - transform.position.x > 0)
                {
                    transform.GetChild(0).localScale = new Vector3(-1, 1, 1);
                }
                else
                {
                    transform.GetChild(0).localScale = Vector3.one;
                }

                // Within 2 units the sound starts once. Beyond 2 units it stops and can start
                // again on the next approach.
                if (dist <= 2 && !alreadyCalled)
                {
                    alreadyCalled = true;
                    ac.Play();
                }
                else if (dist > 2)
                {
                    ResetAll();
                }
            }
        }

        void HandleMouseDown()
        {
            transform.localScale = Vector3.one;
            transform.GetChild(0).localRotation = Quaternion.Euler(Vector3.zero);
        }

        void HandleMouseUp()
        {
            // If the tool is dropped outside any container, the sprite rests tilted 45 degrees.
            // The mirroring from dragging is always undone.
            if (transform.GetComponentInParent<Container>() == null)
            {
                transform.GetChild(0).localRotation = Quaternion.Euler(new Vector3(0, 0, 45));
            }

            transform.GetChild(0).localScale = new Vector3(1, 1, 1);

            ResetAll();
        }

        void HandleWasAccepted(Container cnt)
        {
            if(cnt.tagName == TagName.Drawer)
            {
                transform.GetChild(0).localRotation = Quaternion.Euler(new Vector3(0, 0, 45));
            }

            if(cnt.tagName == TagName.CharHandL)
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }

            // Every accepted container leaves the sprite tilted 45 degrees. A left hand mirrors
            // the whole tool on x, and a right hand restores normal scale.
            transform.GetChild(0).localRotation = Quaternion.Euler(new Vector3(0, 0, 45));

            if (cnt.tagName == TagName.CharHandR)
            {
                transform.localScale = new Vector3(1, 1, 1);
                transform.GetChild(0).localRotation = Quaternion.Euler(new Vector3(0, 0, 45));
            }
        }

        void ResetAll()
        {
            ac.Stop();
            alreadyCalled = false;
        }

        IEnumerator waitForLoad()
        {
            // The scan waits until the end of the first frame, so drags before then find no
            // targets.
            yield return new WaitForEndOfFrame();

            foreach (Container con in GameManager.Instance.allContainers)
            {
                if (con.tagName == TagName.CharHat && con.transform.parent.GetComponent<CharController>() != null)
                {
                    HairContainers.Add(con.transform);
                }

            }

        }
    }

}
