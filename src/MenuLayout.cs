using UnityEngine;
using System.Collections.Generic;

namespace Zalmera
{
    /// <summary>
    /// One side menu list (characters, clothes or games). It is shown and hidden by activating its
    /// object, so whatever is parked in its slots is hidden with it.
    /// </summary>
    public class MenuLayout : MonoBehaviour
    {
        public enum LayoutType
        {
            CharactersLayout, ClothesLayout, GamesLayout
        }

        public LayoutType type;
        /// <summary>
        /// The menu's area on screen: an item released over it is parked here.
        /// </summary>
        public Collider2D area;
        /// <summary>
        /// Parking places, each with its own StarsBar among its children for a locked figure.
        /// </summary>
        public List<Transform> slots = new List<Transform>();
        /// <summary>
        /// Parent of the items added directly, such as the games icons.
        /// </summary>
        public Transform content;
        public List<GameObject> layoutItems = new List<GameObject>();

        public bool IsVisible
        {
            get { return gameObject.activeSelf; }
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void AddPrefabDirectly(GameObject go, bool resetScale)
        {
            go.transform.SetParent(content);
            if (resetScale)
                go.transform.localScale = Vector3.one;
            layoutItems.Add(go);
        }

        /// <summary>
        /// The slot that already holds the item, or else the first slot that holds none.
        /// </summary>
        public Transform SlotFor(GameObject go)
        {
            if (slots.Contains(go.transform.parent))
                return go.transform.parent;
            foreach (Transform slot in slots)
            {
                bool taken = false;
                foreach (GameObject item in layoutItems)
                    if (item.transform.parent == slot)
                        taken = true;
                if (!taken)
                    return slot;
            }
            return null;
        }
    }
}
