/*
 * Shows a row of star icons for a MenuLockItem's price and lights as many as the balance covers.
 * SetLock must run first to build one star per unit of Price. StarsChanged is subscribed at Start
 * to StarsAmmountChanged, and it then refreshes the lit stars, the effect and the lock icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Zalmera {
    public class StarsBar : MonoBehaviour {
        List<GameObject> stars;
        public GameObject Effect;
        public GameObject StarObject;
        public Image LockRenderer;
        public Sprite Locked,Unlocked;
        MenuLockItem itm;

        bool Once;

        public void SetLock(MenuLockItem item) {
            // Children are gathered and then destroyed. Destroy takes effect at the end of the
            // frame, so the old stars remain beside the new ones until then.
            List<Transform> kids = new List<Transform>();
            for (int i = 0; i < transform.childCount; i++)
            {
                kids.Add(transform.GetChild(i));
            }
            for (int i = 0; i < kids.Count; i++)
            {
                Destroy(kids[i].gameObject);
            }
            stars = new List<GameObject>();
            itm = item;
            for (int i = 0; i < itm.Price; i++)
            {
                GameObject star = Instantiate(StarObject);
                star.transform.SetParent(transform);
                star.transform.localScale = Vector3.one;
                stars.Add(star);
            }
        }

        public void StarsChanged()
        {
            // Unity's overloaded equality makes a destroyed component compare equal to null, so a
            // call after destruction unsubscribes and returns.
            if (this == null || gameObject == null) {
                MenuCanvas.Instance.StarsAmmountChanged -= StarsChanged;
                return;
            }

            if (!itm) {
                return;
            }
            int ammount = MenuLockItem.GetCurrency(itm.currency);
            for (int i = 0; i < stars.Count; i++)
            {
                stars[i].transform.GetChild(0).gameObject.SetActive(false);
            }

            // The lit count is capped at Price. With Price 5, a balance of 3 lights three stars
            // under the locked icon, while a balance of 8 lights all five, turns on the effect and
            // shows the enlarged unlocked icon.
            if (ammount >= itm.Price)
            {
                Effect.SetActive(true);
                ammount = itm.Price;
                LockRenderer.sprite = Unlocked;
                LockRenderer.rectTransform.localScale = Vector3.one * 1.4f;
            }
            else {
                Effect.SetActive(false);
                LockRenderer.sprite = Locked;
                LockRenderer.rectTransform.localScale = Vector3.one;
            }

            for (int i = 0; i < ammount; i++)
            {
                stars[i].transform.GetChild(0).gameObject.SetActive(true);
            }
        }
        void Start()
        {
            MenuCanvas.Instance.StarsAmmountChanged += StarsChanged;
        }
    }

}
