/*
 * Wraps the AudioSource that RequireComponent keeps on the same object: the clip, volume and loop
 * properties read and write it straight through, and Play and Stop drive it.
 */
using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// One sound on its own object, made silent by SoundManager.Init; Play starts it after Delay
    /// seconds.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class AudioController : MonoBehaviour
    {
        public float Delay;

        AudioSource source;

        AudioSource Source
        {
            get
            {
                // Looked up on first use and cached, so any property or method works even when
                // another script calls it before this object's own Awake.
                if (source == null)
                    source = GetComponent<AudioSource>();
                return source;
            }
        }

        public AudioClip SoundClip
        {
            get { return Source.clip; }
            set { Source.clip = value; }
        }

        public float Volume
        {
            get { return Source.volume; }
            set { Source.volume = value; }
        }

        public bool Loop
        {
            get { return Source.loop; }
            set { Source.loop = value; }
        }

        public bool IsPlaying
        {
            get { return Source.isPlaying; }
        }

        public void Play()
        {
            // Delay is in seconds; a Delay of zero starts the clip at once.
            Source.PlayDelayed(Delay);
        }

        public void Stop()
        {
            Source.Stop();
        }
    }
}
