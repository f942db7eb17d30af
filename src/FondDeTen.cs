/*
 * A makeup tool that, while dragged over a character's mouth container, spawns a particle effect
 * and plays a sound. Each is throttled by its own flag. A flag set to 1 blocks repeats until an
 * Invoke clears it: after 0.5 seconds for particles, and after the clip's length for the sound.
 * Placing the tool on a makeup object tilts it 21 degrees, and picking it up straightens it.
 */
using UnityEngine;

namespace Zalmera
{
    public class FondDeTen : MonoBehaviour
    {
        PickController pc;
        public ParticleSystem ps;

        GameObject clone;
        public AudioClip sound;

        int particleWait;
        int soundWait;


        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDragCollHit += HandleDragCollHit;
            pc.OnWasAccepted += HandleWasAccepted;
            pc.OnMouseDown += HandleMouseDown;
        }

        void HandleDragCollHit(Container con)
        {
            if (con.tagName == TagName.CharMouth && particleWait == 0)
            {
                // The effect appears 0.69 units above the tool and takes the tool's rotation.
                clone = Instantiate((Object)ps, new Vector3(transform.position.x, transform.position.y + 0.69f, transform.position.z), transform.rotation) as GameObject;
                particleWait = 1;
                Invoke("EndParticleWait", 0.5f);
            }
            if (con.tagName == TagName.CharMouth && soundWait == 0)
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, sound.name, 1, false, false, true);
                soundWait = 1;
                Invoke("EndSoundWait", sound.length);
            }
     
        }

        void HandleWasAccepted(Container con)
        {
            if (con.tagName == TagName.MakeUpObject)
            {
                transform.eulerAngles = new Vector3(0, 0, 21);
            }
        }

        void HandleMouseDown()
        {
            transform.eulerAngles = Vector3.zero;
        }

        void EndParticleWait()
        {
            particleWait = 0;
        }

        void EndSoundWait()
        {
            soundWait = 0;
        }
    }
}
