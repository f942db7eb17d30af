/*
 * Fits clothes to a mannequin body. When the sibling Container receives an item, the mannequin
 * Type sets its scale (AdultFemale 0.93, AdultMale 1, Teen 0.67), and its box collider is enabled
 * 0.1 s later through Invoke. Removal restores unit scale, and Active shows or hides the whole
 * GameObject.
 */
using UnityEngine;

namespace Zalmera
{
    public class MannequinContainer : MonoBehaviour
    {
        #region Vars
        public Type type;
        private BoxCollider2D box;

        public bool Active
        {
            get
            {
                return gameObject.activeSelf;
            }

            set
            {
                gameObject.SetActive(value);
            }
        }

        #endregion

        #region Unity Events

        void Start()
        {
            GetComponent<Container>().OnReceivedObject += HandleReceivedObject;
            GetComponent<Container>().OnRemovedObject += HandleRemovedObject;
        }

        #endregion

        #region Events Handlers

        void HandleReceivedObject(PickController pc)
        {
            switch (type)
            { 
                
                case Type.AdultFemale:
                    pc.transform.localScale = new Vector3(0.93f, 0.93f, 1);
                    break;
                case Type.AdultMale:
                    pc.transform.localScale = Vector3.one;
                    break;
                case Type.Teen:
                    pc.transform.localScale = new Vector3(0.67f, 0.67f, 1);
                    break;
            }

            // box holds only the latest received item's collider, which EnableBox reads when the
            // delayed call runs.
            box = pc.BoxColliderObj;
            Invoke("EnableBox", 0.1f);
        }

        void EnableBox()
        {
            box.enabled = true;
        }

        void HandleRemovedObject(PickController pc)
        {
            pc.transform.localScale = Vector3.one;
        }

        #endregion

        public enum Type{
            AdultMale,
            AdultFemale,
            Teen
        }

    }
}
