/*
 * Runs a rotating closet carousel. Each mouse release advances to the next room index and closes
 * the doors. It then turns the carousel sprite one step over about a second, reopens the doors
 * after half a second, and shows the new room after 0.1 seconds. A room is shown by moving it to
 * the local origin and every other room 20 units up. The open flag is shared with CabinetDoor
 * through IsOpen, and the doors also call activateRoom and read currentState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{

    public class CabinetSelection : MonoBehaviour
    {
        public GameObject[] rooms;
        public CabinetOrderController order;
        public float rotation = 120;
        public Animator[] doors;

        private AudioController ac;

        private Transform sprite;
        private int state;
        private bool isOpen;
        private Coroutine rotating;

        // Use this for initialization
        void Start()
        {

            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "closet carousel closes and opens");         
            ac.Loop = false;

            GetComponent<PickController>().OnMouseUp += handleMouseUp;
            // The first child is the sprite that rotate turns.
            sprite = transform.GetChild(0);
            activateRoom(state);
        }

        public bool IsOpen
        {
            get
            {
                return isOpen;
            }
            set
            {
                isOpen = value;
            }
        }

        public int currentState
        {
            get
            {
                return state;
            }
        }

        /// <summary>
        /// Any index outside 0 to rooms.Length-1, such as the -1 the doors pass, hides every room.
        /// </summary>
        public void activateRoom(int nr)
        {
            for (int i = 0; i < rooms.Length; i++)
            {
                if (i == nr)
                {
                    rooms[i].transform.localPosition = Vector3.zero;
                }
                else
                {
                    rooms[i].transform.localPosition = new Vector3(0, 20, 0);
                }
            }
        }

        /// <summary>
        /// counter grows by frame time and is clamped at 1, so the lerp lands exactly on 'to' after
        /// about one second and the loop breaks on that final frame.
        /// </summary>
        IEnumerator rotate(float from, float to)
        {
            ac.Play();
            float counter = 0;
            while (counter <= 1)
            {
                counter = Mathf.Clamp(counter + Time.deltaTime, 0, 1);
                sprite.localRotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Lerp(from, to, counter)));
                if (counter >= 1)
                {
                    break;
                }

                yield return null;
            }
        }

        /// <summary>
        /// Closing or opening goes through here so the shared flag and every door Animator change
        /// together.
        /// </summary>
        public void changeDoorState(bool doorState)
        {
            isOpen = doorState;
            foreach (Animator door in doors)
            {
                door.SetBool("isOpen", doorState);
            }
        }

        void handleMouseUp()
        {
            state++;
            // Wraps around: with three rooms, state runs 1, 2, 0, 1.
            state %= rooms.Length;

            changeDoorState(false);
            // An earlier rotation still running is stopped, so only the newest one turns the sprite.
            if (rotating != null)
                StopCoroutine(rotating);

            float old;
            // With the default rotation of 120, state 1 turns from 0 to 120 and state 2 from 120
            // to 240.
            float next = state * rotation;
            // On the wrap to 0 the sprite turns from 240 up to 360 instead of back down to 0, so
            // it keeps turning the same way. The fixed 240 equals (3 - 1) * 120, the last step for
            // three rooms at the default angle.
            if (state == 0)
            {
                old = 240;
                next = 360;
            }
            else
            {
                old = (state - 1) * rotation;
            }

            rotating = StartCoroutine(rotate(old, next));
            // Because delay is started by name, it can be stopped by name, so repeated clicks
            // restart the half-second wait before the doors reopen.
            StopCoroutine("delay");
            StartCoroutine("delay", .5f);

            // The room swap happens 0.1 seconds into the turn, while the doors are closed.
            Invoke("ChangeSt", .1f);
        }

        IEnumerator delay(float sec)
        {
            yield return new WaitForSeconds(sec);
            changeDoorState(true);
        }

        void ChangeSt()
        {
            activateRoom(state);
        }

    }
}
