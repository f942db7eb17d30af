/*
 * Shows a purchase popup for one locked item by scaling it to one, and hides it by scaling it to
 * zero. TryToUnlock stores the pending item, image and price, and UnlockLastItem later unlocks
 * that stored item; BuyThis hides the popup and opens the MaturityTest quiz instead of unlocking
 * directly.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
    public class CharacterUnlocker : MonoBehaviour
    {
        public static CharacterUnlocker Instance;

        /// <summary>
        /// Set only by TryToUnlock and cleared by Close, so UnlockLastItem after Close does
        /// nothing.
        /// </summary>
        GameObject locked;

        public RawImage raw;
        public Text Price;


        void Awake()
        {
            Instance = this;

            transform.localScale = Vector3.zero;
        }
        
        public void UnlockLastItem()
        {
            if (locked != null)
            {
                MenuLockItem.SetLockState(locked, false);
            }
        }
        public void UnlockAllChars()
        {
            foreach (MenuLockItem item in GameManager.Instance.lockedItems)
            {
                // Only locked items that also carry a CharController are unlocked; other locked
                // items stay locked.
                if (item.GetComponent<CharController>() && item.IsLocked)
                {
                    item.SetLockState(false);
                }
            }
        }

        public void Close()
        {
            transform.localScale = Vector3.zero;
            locked = null;
        }

        public void BuyThis()
        {
            MaturityTest.Instance.BeginTest();
            transform.localScale = Vector3.zero;
        }

        public void TryToUnlock(GameObject lo, Texture txt,float price)
        {
            transform.localScale = Vector3.one;
            raw.texture = txt;
            locked = lo;

            // The price gets a dollar sign appended to its default float text; for example, 2
            // shows as "2$".
            Price.text = price + "$";
        }
    }
}
