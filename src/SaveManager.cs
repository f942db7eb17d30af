/*
 * Copies GameManager's six counters into a SaveData, which Utils.Serialize turns into one string
 * kept in PlayerPrefs under "SaveGame". LoadGame copies them back. LoadGame is static and needs no
 * SaveManager instance, while SaveGame reads GameManager.Instance, so it works only after
 * GameManager.Awake has set it.
 */
using System.Runtime.Serialization;
using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// Keeps GameManager's six counters in PlayerPrefs.
    /// </summary>
    public class SaveManager : MonoBehaviour
    {
        public static SaveManager Instance;

        static string Key = "SaveGame";

        void Awake()
        {
            Instance = this;
        }

        public void SaveGame()
        {
            GameManager gm = GameManager.Instance;
            SaveData data = new SaveData();
            data.HeartsCollected = gm.HeartsCollected;
            data.StarsColected = gm.StarsColected;
            data.IAPCollected = gm.IAPCollected;
            data.CurrentDay = gm.CurrentDay;
            data.LastDay = gm.LastDay;
            data.LastRecivied = gm.LastRecivied;
            // PlayerPrefs.Save writes to disk now rather than at quit, so the counters survive a
            // crash.
            PlayerPrefs.SetString(Key, Utils.Serialize(data));
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Called by GameManager.Awake, whatever order the managers wake in; nothing saved keeps
        /// the counters as they are.
        /// </summary>
        public static void LoadGame(GameManager gm)
        {
            SaveData data = Utils.Deserialize<SaveData>(PlayerPrefs.GetString(Key));
            // With nothing to load, the counters keep their inspector values.
            if (data == null)
                return;
            gm.HeartsCollected = data.HeartsCollected;
            gm.StarsColected = data.StarsColected;
            gm.IAPCollected = data.IAPCollected;
            gm.CurrentDay = data.CurrentDay;
            gm.LastDay = data.LastDay;
            gm.LastRecivied = data.LastRecivied;
        }
    }

    /// <summary>
    /// Only fields with DataMember are written by a DataContract serializer. A new counter needs
    /// its own DataMember and a copy line in both SaveGame and LoadGame.
    /// </summary>
    [DataContract]
    public class SaveData
    {
        [DataMember]
        public int HeartsCollected;
        [DataMember]
        public int StarsColected;
        [DataMember]
        public int IAPCollected;
        [DataMember]
        public int CurrentDay;
        [DataMember]
        public int LastDay;
        [DataMember]
        public int LastRecivied;
    }
}
