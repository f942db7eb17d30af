using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// Holds the saved counters and the registries of the house's slots, spawners, room buttons,
    /// lockable items and hearts.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager Instance;

        public int HeartsCollected;
        public int StarsColected;
        public int IAPCollected;
        public int CurrentDay;
        public int LastDay;
        public int LastRecivied;

        public List<Container> allContainers = new List<Container>();
        public List<ObjectSpawner> allObjectSpawners = new List<ObjectSpawner>();
        public List<ButtonGoToScene> buttons = new List<ButtonGoToScene>();
        public List<MenuLockItem> lockedItems = new List<MenuLockItem>();
        public List<HeartItem> hearts = new List<HeartItem>();

        /// <summary>
        /// Loads the saved counters here, so they are back before any Start reads them.
        /// </summary>
        void Awake()
        {
            Instance = this;
            SaveManager.LoadGame(this);
        }

        /// <summary>
        /// Registers a heart; tapping it sends it flying to the gift bar.
        /// </summary>
        public void AddHeart(HeartItem heart)
        {
            hearts.Add(heart);
            heart.GetComponent<PickController>().OnMouseUp += heart.StarGo;
        }

        public void AddLockItem(MenuLockItem item)
        {
            lockedItems.Add(item);
        }

        /// <summary>
        /// Reloads the active scene, so every item is back where the house started; the counters
        /// stay, since they are saved and loaded again by the new GameManager.
        /// </summary>
        public void Reset()
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }
}
