/*
 * Controls a drum kit worn by a character. On acceptance it swaps the standing drum visuals for
 * the neck-worn ones and resizes the collider to newBoxSize and newBoxOffset. It then moves the
 * two sticks from the kit's stick holder into the character's hands, discarding whatever else each
 * hand held. On removal it puts the sticks back in the holder at fixed poses and restores the
 * standing visuals and the collider saved in Start. After each change, a check 0.1 seconds later
 * turns particle emission on only when the drums and both sticks are in place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace Zalmera
{
    public class Instruments : MonoBehaviour {

        private PickController onPc;
        private CharController OverChar;
        private AudioController soundController;
        private AudioClip audio;
        private bool isPlaying;
        private BoxCollider2D boxCollider;

        public Container sticksContainer;
        public GameObject drumsNormal;
        public GameObject drumsNeck;
        /// <summary>
        /// Index 0 goes to the character's left hand and index 1 to the right hand.
        /// </summary>
        public Transform[] stickContainer; // array of drum sticks
        public ParticleSystem particleEffect;
        private Vector3 drumStickRotation;
        private AudioController ac;
        private bool hasLeft;
        private bool hasRight;
        private bool hasDrums;
        private CharController theChar;
        private Vector2 defBoxSize;
        private Vector2 defBoxOffset;

        public Vector2 newBoxSize;
        public Vector2 newBoxOffset;

        private GeneralSound gs;
        private string CharName;

        void Start () {

            
            gs = GetComponent<GeneralSound>();
            onPc = GetComponent<PickController>();
            onPc.OnWasAccepted += HandleWasAccepted;
            onPc.OnWasRemoved += HandleWasRemoved;

            boxCollider = GetComponent<BoxCollider2D>();
            // The default collider shape is saved before any acceptance so HandleWasRemoved can
            // restore it.
            defBoxSize = boxCollider.size;
            defBoxOffset = boxCollider.offset;

        }


        void HandleWasAccepted(Container container)
        {
            drumsNormal.SetActive(false);
            SpriteRenderer[] srs = drumsNeck.GetComponentsInChildren<SpriteRenderer>(true);
            foreach(SpriteRenderer sr in srs)
            {
                sr.enabled = true;
            }

            hasDrums = true;

            boxCollider.size = newBoxSize;
            boxCollider.offset = newBoxOffset;

            // The accepting container's parent must carry a CharController; its hands are used
            // below.
            OverChar = container.transform.parent.GetComponent<CharController>();

            CharName = OverChar.transform.name;

            // if there is something in the sticks container then put the sticks in the slot
            if(sticksContainer.transform.childCount > 0)
            {
                // if there is anything else in the char hand then discard it
                if(OverChar.LeftHand.container.transform.childCount>0 && OverChar.LeftHand.container.transform.GetChild(0).name != "drumstick")
                {

                    // A Baton in the hand has its animator's "isOn" flag cleared before it is
                    // discarded.
                    if (OverChar.LeftHand.container.transform.GetChild(0).GetComponent<Baton>() != null)
                    {
                        OverChar.LeftHand.container.transform.GetChild(0).GetComponent<Animator>().SetBool("isOn",false);
                    }

                    OverChar.LeftHand.container.Discard(OverChar.LeftHand.container.transform.GetChild(0).GetComponent<PickController>());
                }

                // take from stickContainer and receive in to char hand
                OverChar.LeftHand.container.Receive(stickContainer[0].GetComponent<PickController>());
                // The stick's collider stays off while it is in the hand; HandleWasRemoved turns
                // it back on.
                stickContainer[0].GetComponent<BoxCollider2D>().enabled = false;
                hasLeft = true;
            }

            // if there is something in the sticks container then put the sticks in the slot
            if(sticksContainer.transform.childCount > 0)
            {
                // if there is anything else in the char hand then discard it
                if(OverChar.RightHand.container.transform.childCount>0 && OverChar.RightHand.container.transform.GetChild(0).name != "drumstick (1)")
                {
                    if (OverChar.RightHand.container.transform.GetChild(0).GetComponent<Baton>() != null)
                    {
                        OverChar.RightHand.container.transform.GetChild(0).GetComponent<Animator>().SetBool("isOn",false);
                    }

                    OverChar.RightHand.container.Discard(OverChar.RightHand.container.transform.GetChild(0).GetComponent<PickController>());
                }

                // take from stickContainer and receive in to char hand
                OverChar.RightHand.container.Receive(stickContainer[1].GetComponent<PickController>());
                stickContainer[1].GetComponent<BoxCollider2D>().enabled = false;
                hasRight = true;
                // The right stick is also set to a world angle of 65 degrees.
                stickContainer[1].eulerAngles = new Vector3(0,0,65);

            }

            checkIfPlaySound();

            
        }

        public void checkIfPlaySound()
        {
            // Both acceptance and removal call this, so the emission state always follows the
            // latest flags.
            StartCoroutine(waitForLoad());
        }

        IEnumerator waitForLoad()
        {
            yield return new WaitForSeconds(.1f);
            // Emission is on only when all three flags are true. For example, after removal
            // hasDrums is false, so emission goes off.
            if(hasLeft == true && hasRight == true && hasDrums == true)
            {
                particleEffect.enableEmission = true;
            }
            else
            {
                particleEffect.enableEmission = false;
            }
            
        }

        void HandleWasRemoved(Container container)
        {
            // set parent of the sticks to sticks container and move them back in place
            stickContainer[0].SetParent(sticksContainer.transform);
            stickContainer[1].SetParent(sticksContainer.transform);

            // Rest poses relative to the holder: the left stick at (-0.649, -0.154) and the right
            // at (-0.481, -0.348), both at z -0.1 and a world angle of 277.9.
            stickContainer[0].localPosition = new Vector3(-0.649f, -0.154f, -.1f);
            stickContainer[1].localPosition = new Vector3(-0.481f, -0.348f, -.1f);

            stickContainer[0].eulerAngles = new Vector3(0,0,277.9f);
            stickContainer[1].eulerAngles = new Vector3(0,0,277.9f);

            stickContainer[0].GetComponent<BoxCollider2D>().enabled = true;
            stickContainer[1].GetComponent<BoxCollider2D>().enabled = true;

            // Each stick's first child sprite is put on the "S_DRAG" sorting layer.
            stickContainer[0].GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName = "S_DRAG";
            stickContainer[1].GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName = "S_DRAG";

            hasDrums = false;

            OverChar = null;

            drumsNormal.SetActive(true);
            SpriteRenderer[] srs = drumsNeck.GetComponentsInChildren<SpriteRenderer>(true);
            foreach(SpriteRenderer sr in srs)
            {
                sr.enabled = false;
            }

            // Restores the collider size and offset saved in Start.
            boxCollider.size = defBoxSize;
            boxCollider.offset = defBoxOffset;
            
            // Runs the delayed check again; with hasDrums now false, it turns emission off.
            checkIfPlaySound();
        }


	
	}

}
