/*
 * Animates a door open or shut and can keep a linked door in step. The isOpen value set in the
 * inspector is pushed to the animator at Start. A click toggles this door and the linked one and
 * plays sounds, while OpenDoor and CloseDoor set the state silently for the closet controllers.
 */
using UnityEngine;

namespace Zalmera
{
    public class DoorController : MonoBehaviour
    {
        public bool isOpen;

        Animator anim;
        PickController pick;

        public DoorController otherDoor;
        public AudioClip openSound;
        public AudioClip closeSound;

        void Start()
        {
            pick = GetComponent<PickController>();
            anim = GetComponent<Animator>();
            anim.SetBool("isOpen", isOpen);

            pick.OnMouseDown += HandleMouseDown;
        }

        void HandleMouseDown()
        {
            ChangeDoorState();

            // The partner's ChangeDoorState does not call back, so with a mutual link each door
            // still toggles only once per click.
            if (otherDoor != null)
            {
                otherDoor.ChangeDoorState();
            }
        }

        public void ChangeDoorState()
        {
            isOpen = !isOpen;
            anim.SetBool("isOpen", isOpen);

            // Sound plays only when both clips are assigned.
            if (openSound != null && closeSound != null)
            {
                if (isOpen)
                {
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, openSound.name, 1, false, false, true);
                }
                else
                {
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, closeSound.name, 1, false, false, true);
                }
            }
        }

        public void OpenDoor()
        {
            isOpen = true;
            anim.SetBool("isOpen", isOpen);
        }

        public void CloseDoor()
        {
            isOpen = false;
            anim.SetBool("isOpen", isOpen);
        }
    }
}
