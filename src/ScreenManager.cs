using System.Collections;
using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// Moves the main camera between the rooms and plays the background music.
    /// </summary>
    public class ScreenManager : MonoBehaviour
    {
        public static ScreenManager Instance;

        public Scene.Type SelectedScene;

        /// <summary>
        /// Name of the looping background music clip in SoundManager.
        /// </summary>
        public string musicName;

        AudioController music;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Enters Main one frame in, once every Start has subscribed to OnLoadScene.
        /// </summary>
        IEnumerator Start()
        {
            music = SoundManager.Instance.Init(SoundManager.SoundType.Music, musicName, 1f, true, transform);
            music.Play();
            yield return null;
            GoToScene(Scene.Type.Main);
        }

        /// <summary>
        /// Centres the camera on the room of that type, keeping its z, and announces the change.
        /// </summary>
        public void GoToScene(Scene.Type type)
        {
            Transform cam = Camera.main.transform;
            foreach (Scene room in FindObjectsOfType<Scene>())
            {
                if (room.type == type)
                    cam.position = new Vector3(room.transform.position.x, room.transform.position.y, cam.position.z);
            }
            SelectedScene = type;
            EventsManager.Instance.TriggerLoadScene(type);
        }

        public void PauseMusic(bool pause)
        {
            AudioSource source = music.GetComponent<AudioSource>();
            if (pause)
                source.Pause();
            else
                source.UnPause();
        }
    }
}
