/*
 * Makes a hand microphone play a voice while a character holds it. Start prepares two voice
 * AudioControllers, passing them the microphone's transform. Acceptance into a container under a
 * CharController plays one voice and subscribes to the character's visibility and drag events.
 * Drags move both voices to the character, and visibility either parents them to the microphone or
 * detaches them. Removal, or the holding container discarding this object, stops both voices and
 * drops the subscriptions.
 */
using UnityEngine;


namespace Zalmera
{
    public class HandMicr : MonoBehaviour
    {
        private PickController onPc;
        private AudioController maleVoice;
        private AudioController femaleVoice;
        private GeneralSound gs;

        public AudioClip male;
        public AudioClip female;

        private PickController charPc;

        private Container handsCont;

        void Start()
        {

            onPc = GetComponent<PickController>();
            onPc.OnWasAccepted += HandleWasAccepted;
            onPc.OnWasRemoved += HandleWasRemoved;
            onPc.OnMouseDown += HandleMouseDown;

            // Both voices are prepared up front; the male voice plays for teen characters and the
            // female voice for everyone else.
            maleVoice = SoundManager.Instance.Init(SoundManager.SoundType.Music, male.name, 1f, true, transform, true);
            femaleVoice = SoundManager.Instance.Init(SoundManager.SoundType.Music, female.name, 1f, true, transform, true);

        }

        /// <summary>
        /// A press resets scale and rotation, undoing the tilt a hand gave.
        /// </summary>
        void HandleMouseDown()
        {
            transform.localScale = new Vector3(1, 1, 1);
            transform.eulerAngles = Vector3.zero;
        }

        /// <summary>
        /// charPc is set only when a character container accepts the microphone, so this cleanup
        /// depends on that earlier acceptance.
        /// </summary>
        void HandleWasRemoved(Container cont)
        {
            if(cont.GetComponentInParent<CharController>() != null)
            {
                maleVoice.Stop();
                femaleVoice.Stop();

                charPc.GetComponent<CharController>().visibilityObject.GetComponent<Visibiliti>().OnVisibility -= OnVisible;
                charPc.OnMouseDrag -= HandleOnCharDragged;
            }

            // handsCont is null when HandleOnDiscard has already unsubscribed and cleared it.
            if (handsCont != null)
            {
                handsCont.OnDiscardObject -= HandleOnDiscard;
            }
        }

        void HandleWasAccepted(Container container)
        {
            // The right hand tilts the microphone to 120 degrees and the left hand to 60.
            if (container.tagName == TagName.CharHandR)
            {
                transform.eulerAngles = new Vector3(0, 0, 120);
            }
            else if (container.tagName == TagName.CharHandL)
            {
                transform.eulerAngles = new Vector3(0, 0, 60);
            }

            if (container.GetComponentInParent<CharController>() != null)
            {

                // The character's PickController comes from the hand container's direct parent,
                // while the type check below searches up the whole hierarchy.
                charPc = container.transform.parent.GetComponent<PickController>();
                charPc.GetComponent<CharController>().visibilityObject.GetComponent<Visibiliti>().OnVisibility += OnVisible;
                charPc.OnMouseDrag += HandleOnCharDragged;

                if (container.GetComponentInParent<CharController>().CharType == CharController.CharacterType.TEENGIRL
                    || container.GetComponentInParent<CharController>().CharType == CharController.CharacterType.TEENBOY)
                {
                    maleVoice.Play();
                }
                else
                {
                    femaleVoice.Play();
                }
            }

            // Every container except the little drawer is watched for discards, so being discarded
            // from such a container stops the voice.
            if (container.tagName != TagName.LittleDrawer)
            {
                handsCont = container;
                handsCont.OnDiscardObject += HandleOnDiscard;
            }
        }

        void HandleOnDiscard(PickController pc)
        {
            // The container reports every object it discards, so comparing instance IDs keeps only
            // this microphone's discard.
            if (gameObject.GetInstanceID() == pc.gameObject.GetInstanceID())
            {
                maleVoice.Stop();
                femaleVoice.Stop();
                transform.localScale = new Vector3(1, 1, 1);
                transform.eulerAngles = Vector3.zero;

                handsCont.OnDiscardObject -= HandleOnDiscard;
                handsCont = null;
            }
        }

        void HandleOnCharDragged()
        {
            if(charPc != null)
            {
                // The voices follow the character in x and y but take the camera's z.
                maleVoice.transform.position = new Vector3(charPc.transform.position.x, charPc.transform.position.y, Camera.main.transform.position.z);
                femaleVoice.transform.position = new Vector3(charPc.transform.position.x, charPc.transform.position.y, Camera.main.transform.position.z);
            }
        }

        void OnVisible(bool status)
        {
            // When visible, both voices are parented to the microphone whatever the character
            // type; when hidden, both are detached to the scene root.
            if(status)
            {
                if (charPc.GetComponent<CharController>().CharType == CharController.CharacterType.TEENGIRL
                || charPc.GetComponent<CharController>().CharType == CharController.CharacterType.TEENBOY)
                {
                    maleVoice.transform.SetParent(transform);
                    femaleVoice.transform.SetParent(transform);
                }
                else
                {
                    maleVoice.transform.SetParent(transform);
                    femaleVoice.transform.SetParent(transform);
                }
            } else
            {
                maleVoice.transform.SetParent(null);
                femaleVoice.transform.SetParent(null);
            }
        }
    }
}
