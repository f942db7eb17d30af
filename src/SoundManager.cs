using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// The game's clips, found by name. A name with no clip, such as the "no sound" placeholders,
    /// logs a warning and plays nothing.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        public enum SoundType { Effect, Music }

        public static SoundManager Instance;

        public List<AudioClip> clips = new List<AudioClip>();

        Dictionary<string, AudioController> lastPlayed = new Dictionary<string, AudioController>();

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Plays the clip on its own object under parent, removed once a clip that does not loop
        /// has ended. unique skips the call while the last sound of that name still plays; is3D
        /// makes it a positional sound. randomPitch changes nothing: every caller passes false.
        /// </summary>
        public void Play(SoundType type, string name, float volume = 1f, bool loop = false, bool randomPitch = false, bool unique = false, float delay = 0f, Transform parent = null, bool is3D = false)
        {
            AudioController last;
            if (unique && lastPlayed.TryGetValue(name, out last) && last != null && last.IsPlaying)
                return;
            AudioClip clip = FindClip(name);
            if (clip == null)
                return;
            AudioController ac = Make(type, clip, volume, loop, parent, is3D);
            ac.Delay = delay;
            ac.Play();
            lastPlayed[name] = ac;
            if (!loop)
                Destroy(ac.gameObject, delay + clip.length);
        }

        /// <summary>
        /// A silent controller for the clip on its own object under parent, kept for the caller
        /// to Play and Stop; with an unknown name it has no clip and never plays.
        /// </summary>
        public AudioController Init(SoundType type, string name, float volume = 1f, bool loop = false, Transform parent = null, bool is3D = false)
        {
            return Make(type, FindClip(name), volume, loop, parent, is3D);
        }

        AudioClip FindClip(string name)
        {
            foreach (AudioClip clip in clips)
                if (clip != null && clip.name == name)
                    return clip;
            Debug.LogWarning("SoundManager: no clip named \"" + name + "\"");
            return null;
        }

        AudioController Make(SoundType type, AudioClip clip, float volume, bool loop, Transform parent, bool is3D)
        {
            GameObject go = new GameObject(type + " " + (clip != null ? clip.name : "none"));
            go.transform.SetParent(parent, false);
            AudioController ac = go.AddComponent<AudioController>();
            ac.SoundClip = clip;
            ac.Volume = volume;
            ac.Loop = loop;
            go.GetComponent<AudioSource>().spatialBlend = is3D ? 1f : 0f;
            return ac;
        }
    }
}
