/*
 * Stores whether a menu item is locked in PlayerPrefs under its GameObject name, 0 for locked and
 * 1 for unlocked, and offers static helpers that read or spend the three currency counters on
 * GameManager. Awake takes the inspector value as the default, writes the key only if it is absent
 * and reads it back. Start adds the item to GameManager's lockedItems, the list that
 * ResetToDefault and the static SetLockState walk. Lock changes are saved at once, then
 * onStateChanged and EventsManager are notified.
 */
using Zalmera;
using UnityEngine;

namespace Zalmera {

    public class MenuLockItem : MonoBehaviour 
    {
        public enum CurrencyType : byte {
            Stars = 0,
            Hearts = 1,
            Iap = 2,
        }

        public CurrencyType currency;
        public bool IsLocked;
        public int Price;

        /// <summary>
        /// Succeeds when the balance is at least Ammount, and only on success with Substract set
        /// does it deduct and save. With 5 hearts, asking for 3 returns true and leaves 2; asking
        /// for 6 returns false and changes nothing.
        /// </summary>
        public static bool CheckIfCurrencyIsEnough(CurrencyType type, int Ammount, bool Substract)
        {
            switch (type)
            {
                case CurrencyType.Hearts:
                    if (GameManager.Instance.HeartsCollected >= Ammount)
                    {
                        if (Substract)
                        {
                            GameManager.Instance.HeartsCollected -= Ammount;
                            SaveManager.Instance.SaveGame();
                        }
                        return true;
                    }
                    else {
                        return false;
                    }
                case CurrencyType.Iap:
                    if (GameManager.Instance.IAPCollected >= Ammount)
                    {
                        if (Substract)
                        {
                            GameManager.Instance.IAPCollected -= Ammount;
                            SaveManager.Instance.SaveGame();
                        }
                        return true;
                    }
                    else {
                        return false;
                    }
                case CurrencyType.Stars:
                    if (GameManager.Instance.StarsColected >= Ammount)
                    {
                        if (Substract)
                        {
                            GameManager.Instance.StarsColected -= Ammount;
                            SaveManager.Instance.SaveGame();
                        }
                        return true;
                    }
                    else {
                        return false;
                    }
                default:
                    return false;
            }
        }

        public static int GetCurrency(CurrencyType type)
        {
            switch (type)
            {
                case CurrencyType.Hearts:
                    return GameManager.Instance.HeartsCollected;
                case CurrencyType.Iap:
                    return GameManager.Instance.IAPCollected;
                case CurrencyType.Stars:
                    return GameManager.Instance.StarsColected;
                default:
                    // Values outside the three named members, which a byte cast can produce, read
                    // as zero.
                    return 0;
            }
        }

        public void UpdateStatus()
        {
            // With no key, IsLocked keeps its current value; any stored value other than 0 counts
            // as unlocked.
            if (PlayerPrefs.HasKey(gameObject.name))
            {
                int intValue = PlayerPrefs.GetInt(gameObject.name);
                if (intValue == 0)
                {
                    IsLocked = true;
                }
                else
                {
                    IsLocked = false;
                }
            }
        }

        public void ResetToDefault() {
            // Although it is an instance method, it resets every registered item, not only this
            // one, and writes and saves each item's Awake default.
            foreach(var items in GameManager.Instance.lockedItems) {
                items.IsLocked = items.Default;
                if (items.IsLocked)
                {
                    PlayerPrefs.SetInt(items.gameObject.name, 0);
                }
                else {
                    PlayerPrefs.SetInt(items.gameObject.name, 1);
                }
                PlayerPrefs.Save();
            }
        }

        void Awake()
        {
            // Default must be taken before UpdateStatus, which may replace IsLocked with the saved
            // state.
            Default = IsLocked;
            // Writing only a missing key keeps saved progress across launches; on a first run the
            // read-back just returns the inspector value.
            if (!PlayerPrefs.HasKey(gameObject.name))
            {
                if (IsLocked == true)
                {
                    PlayerPrefs.SetInt(gameObject.name, 0);
                }
                else
                {
                    PlayerPrefs.SetInt(gameObject.name, 1);
                }
                PlayerPrefs.Save();
            }

            UpdateStatus();
        }
        void Start()
        {
            // Items join lockedItems here, so the list-based methods cannot reach an item before
            // its Start runs.
            GameManager.Instance.AddLockItem(this);
        }
        public System.Action<bool> onStateChanged;
        /// <summary>
        /// Listeners fire after the value is saved: first the local onStateChanged, then the global
        /// EventsManager event.
        /// </summary>
        public void SetLockState(bool LockItem)
        {
            IsLocked = LockItem;
            if (IsLocked == true)
            {
                PlayerPrefs.SetInt(gameObject.name, 0);
            }
            else
            {
                PlayerPrefs.SetInt(gameObject.name, 1);
            }
            PlayerPrefs.Save();

            if (onStateChanged != null) {
                onStateChanged(LockItem);
            }
            EventsManager.Instance.TriggerOnItemLockStateChanged(this.gameObject);
        }

        /// <summary>
        /// Matches registered items by GameObject name and stops at the first match; if nothing
        /// matches, nothing is saved and no event fires. The global event receives obj itself, not
        /// the matched item's GameObject.
        /// </summary>
        public static void SetLockState(GameObject obj, bool LockItem) {
            for (int i = 0; i < GameManager.Instance.lockedItems.Count; i++)
            {
                if (GameManager.Instance.lockedItems[i].name == obj.name)
                {
                    GameManager.Instance.lockedItems[i].IsLocked = LockItem;
                    if (GameManager.Instance.lockedItems[i].IsLocked == true)
                    {
                        PlayerPrefs.SetInt(GameManager.Instance.lockedItems[i].gameObject.name, 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt(GameManager.Instance.lockedItems[i].gameObject.name, 1);
                    }
                    PlayerPrefs.Save();

                    if (GameManager.Instance.lockedItems[i].onStateChanged != null) {
                        GameManager.Instance.lockedItems[i].onStateChanged(LockItem);
                    }

                    EventsManager.Instance.TriggerOnItemLockStateChanged(obj);
                    break;
                }
            }
        }

        /// <summary>
        /// The inspector value of IsLocked captured in Awake; ResetToDefault restores it.
        /// </summary>
        private bool Default;
        public float SecondaryPrice = 1.9f;
    }

}
