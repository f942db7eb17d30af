/*
 * Drives a trolley between two rooms. A release plays a one-shot sound and calls goToPosition for
 * the side the trolley is on. If that side's door is closed the trolley only nudges one unit.
 * Otherwise IgoToPosition rides it to the stop, flips state, jumps it to the other side's start
 * and loads that scene. state 0 selects doorP and, on arrival, PropsRoom; state 1 selects doorA
 * and Auditorium.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
	public class TrolleyController : MonoBehaviour {

        public float speed = 1;
        public GameObject Trolley;
        public GameObject Lever;

        public ToggleAnimation doorP;
        public ToggleAnimation doorA;

        public float propsStart;
        public float propsStop;
        public float auditoriumStart;
        public float auditoriumStop;

        /// <summary>
        /// rotation needs three entries: a lever angle for each state during motion, and index 2
        /// for rest. height needs one y per state.
        /// </summary>
        public float[] rotation;
        public float[] height;

        public GameObject mask1;
        public GameObject mask2;

        public BoxCollider2D buttonBox1;
        public BoxCollider2D buttonBox2;

        public BoxCollider2D door1box;
        public BoxCollider2D door2box;

        private int state = 0;   
        private AudioController ac;
        private AudioController rideSound;

        void Start()
        {
            // Both sounds are created once; the ride sound loops until it is stopped at the end of
            // a move.
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect , "backstage room - pull lever on cart");
            rideSound = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "backstage room - cart riding loop");
            rideSound.Loop = true;
            ac.Loop = false;

            GetComponent<PickController>().OnMouseUp += handleOnMouseUp;
        }

        /// <summary>
        /// Stays true for the whole ride, so releases during it are ignored.
        /// </summary>
        bool isPlayingAnim = false;
        void handleOnMouseUp()
        {
            print(isPlayingAnim);
            if (isPlayingAnim == true)
                return;
            
            ac.Play();

            // Both checks can pass if propsStart <= auditoriumStart and x lies between them; the
            // second call then stops the first coroutine.
            if (Trolley.transform.localPosition.x >= propsStart)
            {
                goToPosition(propsStart , propsStop , auditoriumStart);
            }

            if (Trolley.transform.localPosition.x <= auditoriumStart)
            {
                goToPosition(auditoriumStart , auditoriumStop , propsStart);
            }
        }

        bool doorOpen()
        {
            if (state == 0)
                return !doorP.closed;

            if (state == 1)
                return !doorA.closed;

            return false;
        }

        int[] order = new int[2];

        void setTrolleyOrder(int order)
        {
        }

        void changeDoorOrder(int order)
        {
            if (state == 0)
                doorP.GetComponentInChildren<SpriteRenderer>().sortingOrder = order;

            if (state == 1)
                doorA.GetComponentInChildren<SpriteRenderer>().sortingOrder = order;
        }

        Coroutine nudge, ride;

        /// <summary>
        /// from is the current side's start, to is where the ride ends, and final is the start x on
        /// the other side.
        /// </summary>
        void goToPosition(float from, float to , float final)
        {
            // Stopping the nudge first keeps two coroutines from moving the trolley at once.
            if (nudge != null)
                StopCoroutine(nudge);
            
            if (!doorOpen())
            {
                print("intra trece 5");
                // The nudge moves +1 unit in state 0 and -1 in state 1. It starts only when x
                // equals from exactly, so while x differs, closed-door releases do nothing.
                var direction = 1f;
                if(state == 1)
                    direction = -1f;
                
                if(Trolley.transform.localPosition.x == from)
                    nudge = StartCoroutine(ItryToGo(Trolley.transform.localPosition.x , Trolley.transform.localPosition.x + direction) );
                    
                return;
            }

            if (ride != null)
                StopCoroutine(ride);
            // The ride starts from the current x rather than from, so it continues from wherever a
            // nudge left the trolley.
            ride = StartCoroutine(IgoToPosition(Trolley.transform.localPosition.x , to, final));
        }

        /// <summary>
        /// Lerps the trolley over 1/speed seconds, for example 1 s at speed 1. It holds y at
        /// height[state] and the lever at rotation[state], then returns the lever to rotation[2]
        /// and stops the ride sound.
        /// </summary>
        IEnumerator ItryToGo(float from, float to)
        {
            rideSound.Play();

            var counter = 0f;
            Lever.transform.rotation = Quaternion.Euler(new Vector3(0 , 0 , rotation[state]));
            // counter is clamped to 1, so the last frame lands on to and breaks the loop.
            while(counter <= 1)
            {
                counter = Mathf.Clamp(counter + Time.deltaTime * speed , 0 , 1);
    
                Trolley.transform.localPosition = new Vector3(Mathf.Lerp(from , to , counter) , height[state] , Trolley.transform.localPosition.z);
                
                if (counter >= 1)
                {
                    Lever.transform.rotation = Quaternion.Euler(new Vector3(0 , 0 , rotation[2]));
                    rideSound.Stop();
                    break;
                }
                yield return null;
            }
        }

        /// <summary>
        /// Runs after each ride. It places every GeneralSound's ac transform at that GeneralSound's
        /// x and y, keeping z, and sets each Visibiliti's local x to 0, including inactive ones
        /// under the parent.
        /// </summary>
        void RelocateSound()
        {
            foreach (var t in transform.parent.GetComponentsInChildren<GeneralSound>(true))
            {
                t.ac.transform.position = new Vector3(t.transform.position.x, t.transform.position.y, t.ac.transform.position.z);
            }

            foreach (var t in transform.parent.GetComponentsInChildren<Visibiliti>(true))
            {
                t.transform.localPosition = new Vector3(0, t.transform.localPosition.y, t.transform.localPosition.z);
                print("movieng" + t.transform.localPosition);
            }
        }


        /// <summary>
        /// During a ride the masks show and the button and door colliders are off, and everything
        /// is restored after the loop. The coroutine must run to its end, or isPlayingAnim stays
        /// true and later releases stay ignored.
        /// </summary>
        IEnumerator IgoToPosition(float from, float to , float final)
        {
            isPlayingAnim = true;
            mask1.SetActive(true);
            mask2.SetActive(true);
            buttonBox1.enabled = false;
            buttonBox2.enabled = false;
            door1box.enabled = false;
            door2box.enabled = false;

            rideSound.Play();
            var counter = 0f;
            Lever.transform.rotation = Quaternion.Euler(new Vector3(0 , 0 , rotation[state]));
            while(counter <= 1)
            {
                counter = Mathf.Clamp(counter + Time.deltaTime * speed , 0 , 1);

                
                Trolley.transform.localPosition = new Vector3(Mathf.Lerp(from , to , counter) , height[state] , Trolley.transform.localPosition.z);
                
                if (counter >= 1)
                {
                    // state alternates between 0 and 1. For example, leaving with 0 gives 1, so
                    // the trolley jumps to final at height[1] and Auditorium loads.
                    state++;
                    state %= 2;
                    
                    Trolley.transform.localPosition = new Vector3(final , height[state] , Trolley.transform.localPosition.z);

                    Lever.transform.rotation = Quaternion.Euler(new Vector3(0 , 0 , rotation[2]));

                    if (state == 0)
                    {
                        setTrolleyOrder(800);
                        ScreenManager.Instance.GoToScene(Scene.Type.PropsRoom);
                    }
                    else
                    {
                        setTrolleyOrder(900);
                        ScreenManager.Instance.GoToScene(Scene.Type.Auditorium);
                    }
                    changeDoorOrder(order[state]);

                    rideSound.Stop();
                    break;
                }
                yield return null;
            }

          RelocateSound();
            mask1.SetActive(false);
            mask2.SetActive(false);
            buttonBox1.enabled = true;
            buttonBox2.enabled = true;
            door1box.enabled = true;
            door2box.enabled = true;
            isPlayingAnim = false;
        }        
    }
}
