/*
 * Turns a three-position closet wheel on click and shows the mannequin set for its new position.
 * The starting set comes from the type field. Each turn closes the doors, spins the sprite 120
 * degrees, reopens the doors and moves to the next of the three sets, wrapping after the third.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
    public class ClosetWheel : MonoBehaviour
    {
        public enum Type { Ballet, Cheerleading, HipHop }
        public Type type;

        public Mannequins mannequins;
        public DoorController[] doors;

        PickController pc;
        bool isInTransition;
        int index;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;

            // The enum order picks the set: Ballet is 0, Cheerleading 1 and HipHop 2.
            index = (int)type;

            mannequins.Show(index);
        }

        void HandleMouseDown()
        {
            if (!isInTransition)
            {
               SoundManager.Instance.Play(SoundManager.SoundType.Effect, "closet_carousel_closes_and_opens", 1, false, false, true);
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

            float counter = 0;

            // Unity reports this angle in the range 0 to 360, so successive turns go from 0 to
            // -120, then from 240 to 120, then from 120 to 0.
            int from = Mathf.RoundToInt(pc.MainSprite.transform.localEulerAngles.z);
            int to = from - 120;

            while (counter < 1)
            {
                // At 1.5 per second the counter reaches 1 in about two thirds of a second, and the
                // clamp makes the last frame land exactly on the target angle.
                counter = Mathf.Clamp(counter + Time.deltaTime * 1.5f, 0, 1);
                pc.MainSprite.transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(from, to, counter));

                yield return null;
            }

            foreach (DoorController door in doors)
            {
                door.OpenDoor();
            }

            isInTransition = false;

            index++;
            if (index == 3)
            {
                index = 0;
            }

            type = (Type)index;
            mannequins.Show(index);
        }
    }
}
