using UnityEngine;


namespace Zalmera
{
    public class HandMicr : MonoBehaviour
    {
        private PickController onPc;
        private AudioController ac1;
        private AudioController ac2;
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

            // Both voices are prepared up front; the first plays for teen characters and the
            // second for everyone else.
            ac1 = SoundManager.Instance.Init(SoundManager.SoundType.Music, male.name, 1f, true, transform, true);
            ac2 = SoundManager.Instance.Init(SoundManager.SoundType.Music, female.name, 1f, true, transform, true);

        }

        void HandleMouseDown()
        {
            transform.localScale = new Vector3(1, 1, 1);
            transform.eulerAngles = Vector3.zero;
        }

        void HandleWasRemoved(Container cont)
        {
            if(cont.GetComponentInParent<CharController>() != null)
            {
                ac1.Stop();
                ac2.Stop();

                // This assumes a matching accept set charPc, and a remove without a character
                // accept first would throw here.
                charPc.GetComponent<CharController>().visibilityObject.GetComponent<Visibiliti>().OnVisibility -= OnVisible;
                charPc.OnMouseDrag -= HandleOnCharDrageded;
            }

            if (handsCont != null)
            {
                handsCont.OnDiscardObject -= HandleOnDiscard;
            }
        }

        void HandleWasAccepted(Container container)
        {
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

                // The mic subscribes to the character's drag and visibility events so the sound
                // follows it, and it unsubscribes on remove.
                charPc = container.transform.parent.GetComponent<PickController>();
                charPc.GetComponent<CharController>().visibilityObject.GetComponent<Visibiliti>().OnVisibility += OnVisible;
                charPc.OnMouseDrag += HandleOnCharDrageded;

                if (container.GetComponentInParent<CharController>().CharType == CharController.CharacterType.TEENGIRL
                    || container.GetComponentInParent<CharController>().CharType == CharController.CharacterType.TEENBOY)
                {
                    ac1.Play();
                }
                else
                {
                    ac2.Play();
                }
            }

            // Discards are tracked on every container except the little drawer, so throwing the
            // mic out stops the sound.
            if (container.tagName != TagName.LittleDrawer)
            {
                handsCont = container;
                handsCont.OnDiscardObject += HandleOnDiscard;
            }
        }

        void HandleOnDiscard(PickController pc)
        {
            // The container reports every discard, so only this mic's own object is acted on.
            if (gameObject.GetInstanceID() == pc.gameObject.GetInstanceID())
            {
                ac1.Stop();
                ac2.Stop();
                transform.localScale = new Vector3(1, 1, 1);
                transform.eulerAngles = Vector3.zero;

                handsCont.OnDiscardObject -= HandleOnDiscard;
                handsCont = null;
            }
        }

        void HandleOnCharDrageded()
        {
            if(charPc != null)
            {
                // Audio keeps the camera's z so the distance to the listener depends only on x and
                // y.
                ac1.transform.position = new Vector3(charPc.transform.position.x, charPc.transform.position.y, Camera.main.transform.position.z);
                ac2.transform.position = new Vector3(charPc.transform.position.x, charPc.transform.position.y, Camera.main.transform.position.z);
            }
        }

        void OnVisible(bool status)
        {
            if(status)
            {
                if (charPc.GetComponent<CharController>().CharType == CharController.CharacterType.TEENGIRL
                || charPc.GetComponent<CharController>().CharType == CharController.CharacterType.TEENBOY)
                {
                    ac1.transform.SetParent(transform);
                    ac2.transform.SetParent(transform);
                }
                else
                {
                    ac1.transform.SetParent(transform);
                    ac2.transform.SetParent(transform);
                }
            } else
            {
                // While the character is not visible, the audio objects are detached and stay at
                // their last position.
                ac1.transform.SetParent(null);
                ac2.transform.SetParent(null);
            }
        }
    }
}
