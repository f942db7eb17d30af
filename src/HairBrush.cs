/*
 * A brush that plays a sound and shows a brushing pose only while it moves over a character's hat
 * container. Each drag step records whether the pointer moved. The collision callbacks start the
 * sound once when the brush is over the hat and moving, and stop it otherwise. Leaving all
 * colliders or releasing the mouse restores the sprite's pose, and the container callbacks orient
 * the brush for a drawer or for either hand.
 */
using UnityEngine;


namespace Zalmera
{
    public class HairBrush : MonoBehaviour
    {
        PickController pc;
        public AudioClip sound;
        AudioController audio;

        Vector2 lastMousePos;

        bool canPlay;
        bool alreadyCalled;

        Vector3 originOffset;

        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDragCollHit += DragCollHit;
            pc.OnMouseDragNoCollHit += NoDrag;
            pc.OnMouseUp += HandleMouseUp;
            pc.OnMouseDrag += HandleMouseDrag;

            audio = SoundManager.Instance.Init(SoundManager.SoundType.Effect, sound.name, 1, true);
            pc.OnWasAccepted += InCont;
            pc.OnWasRemoved += OutCont;
            // The sprite's starting offset, restored whenever the brushing pose ends.
            originOffset = transform.GetChild(0).localPosition;
        }

        void InCont(Container cont)
        {
            if(cont.tagName == TagName.Drawer)
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
            }
            else if(cont.tagName == TagName.CharHandR)
            {
                // In the right hand the brush is turned 140 degrees and mirrored on y.
                transform.eulerAngles = new Vector3(0, 0, 140);
                transform.localScale = new Vector3(1, -1, 1);
            }
            else if(cont.tagName == TagName.CharHandL)
            {
                transform.eulerAngles = new Vector3(0, 0, 45);
                transform.localScale = new Vector3(1, 1, 1);
            }
        }

        void OutCont(Container cont)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
            transform.localScale = new Vector3(1, 1, 1);
        }

        void HandleMouseDrag()
        {
            // A drag step with no pointer movement schedules canPlay to turn off after 0.2
            // seconds, and any movement cancels every pending reset. So the sound continues
            // through pauses shorter than 0.2 seconds.
            if (Vector2.Distance(InputManager.Instance.GetMousePosition, lastMousePos) == 0)
            {
                Invoke("canPlaySetFalse", 0.2f);
            }
            else
            {
                CancelInvoke("canPlaySetFalse");
                canPlay = true;
            }

            lastMousePos = InputManager.Instance.GetMousePosition;
        }

        void DragCollHit(Container con)
        {
            if (con.tagName == TagName.CharHat && canPlay)
            {
                if (!alreadyCalled)
                {
                    alreadyCalled = true;
                    audio.Play();
                    // For the brushing pose the sprite is flipped 180 degrees and shifted 0.2
                    // units on x. This happens only on the first hit of a stroke.
                    transform.GetChild(0).eulerAngles = new Vector3(0, 0, 180);
                    transform.GetChild(0).transform.localPosition = new Vector3(0.2f, 0, 0);
                }
            }
            else if (con.tagName != TagName.CharHat || !canPlay)
            {
                // The pose is not reset here; only NoDrag and a mouse release restore it.
                alreadyCalled = false;
                audio.Stop();

            }
        }

        void NoDrag()
        {
            alreadyCalled = false;
            audio.Stop();
            transform.GetChild(0).eulerAngles = Vector3.zero;
            transform.GetChild(0).transform.localPosition = originOffset;
        }

        void HandleMouseUp()
        {
            transform.GetChild(0).transform.localPosition = originOffset;
            transform.GetChild(0).localEulerAngles = Vector3.zero;
            alreadyCalled = false;
            audio.Stop();
        }

        void canPlaySetFalse()
        {
            canPlay = false;
        }

    }
}
