using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// Lever that toggles between two states. Its own animator and the stage animator share the
    /// "isOn" parameter, so they always move together.
    /// </summary>
    public class DanceRoomLever : MonoBehaviour
    {
        public Animator stage;

        bool isOn;
        Animator anim;

        // Use this for initialization
        void Start()
        {
            GetComponent<PickController>().OnMouseUp += handleMouseUp;

            anim = GetComponent<Animator>();
            // Both animators start from the same initial isOn value, which keeps the lever and the
            // stage in step.
            anim.SetBool("isOn", isOn);

            stage.SetBool("isOn", isOn);
        }

        //Play effect sound here when 1CHAR and stage goes up or down once this lever is pulled/clicked
        void handleMouseUp()
        {
            isOn = !isOn;

            if(isOn)
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "pull_lever_to_lower_podium", 1, false, false, true);
            }
            else
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "pull_lever_to_send_podium_up", 1, false, false, true);
            }

            anim.SetBool("isOn", isOn);

            stage.SetBool("isOn", isOn);
        }
    }
}
