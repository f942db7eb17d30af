/*
 * Steps the mannequin display one outfit group forward or back when clicked, and hides the swap
 * behind the closet doors. A click starts a coroutine that closes every door, waits half a second,
 * calls Mannequins.Increase or Decrease according to the chosen type, then reopens the doors.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
    public class ClosetControllerBtn : MonoBehaviour
    {
        public enum Type { Inc, Dec }
        public Type type;

        public DoorController[] doors;
        public Mannequins mannequins;

        bool isInTransition;

        void Start()
        {
            GetComponent<PickController>().OnMouseDown += HandleMouseDown;
        }

        void HandleMouseDown()
        {
            // Clicks during a running swap are ignored, so two coroutines never close the doors
            // and step the mannequins at the same time.
            if (!isInTransition)
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "closet carousel closes and opens", 1, false, false, true);
                StartCoroutine(YChangeCloths());
            }
        }

        IEnumerator YChangeCloths()
        {
            isInTransition = true;

            foreach (DoorController door in doors)
            {
                door.CloseDoor();
            }

            yield return new WaitForSeconds(0.5f);

            if (type == Type.Dec)
            {
                mannequins.Decrease();
            }
            else if (type == Type.Inc)
            {
                mannequins.Increase();
            }

            foreach (DoorController door in doors)
            {
                door.OpenDoor();
            }

            isInTransition = false;
        }
    }
}
