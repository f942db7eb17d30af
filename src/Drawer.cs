/*
 * Toggles a drawer on each mouse press. It flips an on flag, sets every listed object active or
 * inactive to match, and plays the Open or Close animation state. It also plays the matching
 * sound, which the SoundManager looks up by the clip's name.
 */
using UnityEngine;

namespace Zalmera
{
    public class Drawer : MonoBehaviour
    {

        public GameObject[] objects;
        private bool isOn;
        private Animator anim;

        public AudioClip openSound;
        public AudioClip closeSound;

        // Use this for initialization
        void Start()
        {
            GetComponent<PickController>().OnMouseDown += handleMouseDown;
            anim = GetComponent<Animator>();
        }

        void handleMouseDown()
        {
            isOn = !isOn;
            

            for (int i = 0; i < objects.Length; i++)
            {
                // The listed objects exist in the scene only while the drawer is open.
                objects[i].SetActive(isOn);
            }

            if (isOn)
            {
                anim.Play("Open");
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, openSound.name);
            }
            else
            {
                anim.Play("Close");
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, closeSound.name);
            }
        }

    }
}
