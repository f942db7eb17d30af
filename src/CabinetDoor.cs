/*
 * One of a pair of cabinet doors. On mouse release it plays a closing sound and toggles the open
 * flag held by the shared CabinetSelection. It then animates both doors to the new state and, 0.1
 * seconds later, shows either the carousel's current room or none. The selection owns the open
 * state, so each door reads and writes it there instead of trusting its own field.
 */
using UnityEngine;

namespace Zalmera
{
    public class CabinetDoor : MonoBehaviour
    {
        public bool isOpen;
        public CabinetDoor otherDoor;
        public CabinetSelection selection;

        private Animator anim;
        private AudioController ac;

        void Start()
        {

            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "close closet door without carousel button");         
            ac.Loop = false;

            GetComponent<PickController>().OnMouseUp += handleMouseUp;
            anim = GetComponent<Animator>();
            anim.SetBool("isOpen", isOpen);
            // No room has index -1, so activateRoom moves every room out of view at start.
            selection.activateRoom(-1);
        }

        void handleMouseUp()
        {
            ac.Play();
            // Reading the selection first keeps this door in step even when the other door made
            // the last toggle.
            isOpen = selection.IsOpen;
            isOpen = !isOpen;
            selection.IsOpen = isOpen;
            // ChangeOrder runs 0.1 seconds later and reads isOpen, which the lines below have set
            // by then.
            Invoke("ChangeOrder", 0.1f);
            setAnim(isOpen);
            otherDoor.setAnim(isOpen);
        }


        /// <summary>
        /// Called on both doors so their Animators agree; it also updates this door's own isOpen
        /// copy.
        /// </summary>
        public void setAnim(bool state)
        {
            isOpen = state;
            anim.SetBool("isOpen", state);
        }

        void ChangeOrder()
        {
            if (isOpen)
            {
                selection.activateRoom(selection.currentState);
            }
            else
            {
                selection.activateRoom(-1);
            }
        }

    }

}
