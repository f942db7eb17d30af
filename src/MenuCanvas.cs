using UnityEngine;
using UnityEngine.UI;
using Billing;

namespace Zalmera
{
    /// <summary>
    /// The side menu: its layouts, where figures are parked, the stars balance, and the unlocking
    /// of locked figures parked in the characters layout.
    /// </summary>
    public class MenuCanvas : MonoBehaviour
    {
        public static MenuCanvas Instance;

        public MenuLayout[] layouts;
        public Image StarsImage;
        public Text StarsText;

        public System.Action StarsAmmountChanged;
        public System.Action<GameObject> MovedOnMenu;

        GameObject buying;

        public bool IsVisible
        {
            get { return IsAnyLayoutVisible(); }
        }

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            EventsManager.Instance.OnCurrentPickedObj += Picked;
            EventsManager.Instance.OnCurrentReleasedObj += Released;
            UpdateStarsAmmount();
        }

        public MenuLayout GetLayout(MenuLayout.LayoutType type)
        {
            foreach (MenuLayout layout in layouts)
                if (layout.type == type)
                    return layout;
            return null;
        }

        public bool IsAnyLayoutVisible()
        {
            foreach (MenuLayout layout in layouts)
                if (layout.IsVisible)
                    return true;
            return false;
        }

        /// <summary>
        /// Closes the open layouts; returns whether one was open.
        /// </summary>
        public bool Restore()
        {
            bool closed = false;
            foreach (MenuLayout layout in layouts)
                if (layout.IsVisible)
                {
                    layout.Hide();
                    closed = true;
                }
            return closed;
        }

        /// <summary>
        /// Opens the layout, closing any other; pressed again it closes.
        /// </summary>
        void Toggle(MenuLayout.LayoutType type)
        {
            bool show = !GetLayout(type).IsVisible;
            Restore();
            if (show)
                GetLayout(type).Show();
        }

        /// <summary>
        /// The bars of a hidden layout miss the balance changes, so opening it refreshes them.
        /// </summary>
        public void PressedCharacters()
        {
            Toggle(MenuLayout.LayoutType.CharactersLayout);
            LockChanged(false);
        }

        public void PressedClothes()
        {
            Toggle(MenuLayout.LayoutType.ClothesLayout);
        }

        public void PressedGames()
        {
            Toggle(MenuLayout.LayoutType.GamesLayout);
        }

        public void PressedHome()
        {
            ScreenManager.Instance.GoToScene(Scene.Type.Main);
        }

        public void UpdateStarsAmmount()
        {
            StarsText.text = GameManager.Instance.StarsColected.ToString();
            Giftbar.Instance.UpdateHearts();
            if (StarsAmmountChanged != null)
                StarsAmmountChanged();
        }

        /// <summary>
        /// Parks a figure under a slot of the layout (CharController.GoToMenu), raised by offset,
        /// at scale one when resetScale is set.
        /// </summary>
        public void AddItemToLayout(GameObject go, MenuLayout.LayoutType type, bool resetScale, float offset)
        {
            MenuLayout layout = GetLayout(type);
            CharController character = go.GetComponent<CharController>();
            character.menuPosition = layout.SlotFor(go);
            character.GoToMenu();
            go.transform.localPosition = new Vector3(0, offset, 0);
            if (resetScale)
                go.transform.localScale = Vector3.one;
            if (!layout.layoutItems.Contains(go))
                layout.layoutItems.Add(go);
            ShowLock(go);
            if (MovedOnMenu != null)
                MovedOnMenu(go);
        }

        /// <summary>
        /// Takes the item off the layout; one still under a slot goes to the scene root where it is.
        /// </summary>
        public void RemoveFromLayout(GameObject go, MenuLayout.LayoutType type)
        {
            MenuLayout layout = GetLayout(type);
            layout.layoutItems.Remove(go);
            if (layout.slots.Contains(go.transform.parent))
                go.transform.parent = null;
        }

        /// <summary>
        /// Parks the item when the pointer is over that layout while it is shown.
        /// </summary>
        public bool AddIfOverUI(GameObject go, MenuLayout.LayoutType type, float offset)
        {
            MenuLayout layout = GetLayout(type);
            if (!layout.IsVisible || !layout.area.OverlapPoint(InputManager.Instance.GetMousePosition))
                return false;
            AddItemToLayout(go, type, true, offset);
            return true;
        }

        bool IsParked(GameObject go)
        {
            MenuLayout layout = GetLayout(MenuLayout.LayoutType.CharactersLayout);
            return layout != null && layout.layoutItems.Contains(go);
        }

        /// <summary>
        /// A locked parked figure shows its price on its slot's stars bar and cannot be dragged
        /// out; the bar is hidden and the figure freed once it is unlocked.
        /// </summary>
        void ShowLock(GameObject go)
        {
            MenuLockItem item = go.GetComponent<MenuLockItem>();
            item.onStateChanged -= LockChanged;
            item.onStateChanged += LockChanged;
            go.GetComponent<PickController>().disableMove = item.IsLocked;
            StarsBar bar = go.transform.parent.GetComponentInChildren<StarsBar>(true);
            bar.gameObject.SetActive(item.IsLocked);
            if (item.IsLocked)
            {
                bar.SetLock(item);
                bar.StarsChanged();
            }
        }

        void LockChanged(bool locked)
        {
            foreach (GameObject go in GetLayout(MenuLayout.LayoutType.CharactersLayout).layoutItems)
                ShowLock(go);
        }

        /// <summary>
        /// A free figure picked from the menu leaves it and takes its visibility object back.
        /// </summary>
        void Picked(PickController pc)
        {
            if (IsParked(pc.gameObject) && !pc.GetComponent<MenuLockItem>().IsLocked)
                pc.GetComponent<CharController>().ResetVis();
        }

        /// <summary>
        /// A tap on a locked parked figure spends its price, or, when the balance is short, offers
        /// it for purchase.
        /// </summary>
        void Released(PickController pc)
        {
            if (!IsParked(pc.gameObject))
                return;
            MenuLockItem item = pc.GetComponent<MenuLockItem>();
            if (!item.IsLocked)
                return;
            if (MenuLockItem.CheckIfCurrencyIsEnough(item.currency, item.Price, true))
            {
                item.SetLockState(false);
                UpdateStarsAmmount();
                return;
            }
            buying = pc.gameObject;
            CharacterUnlocker.Instance.TryToUnlock(buying, pc.MainSprite.sprite.texture, item.SecondaryPrice);
            MaturityTest.Instance.TestCompleted -= TestCompleted;
            MaturityTest.Instance.TestCompleted += TestCompleted;
        }

        /// <summary>
        /// Only a grown-up who solved the sum reaches the store, and only a paid purchase unlocks.
        /// </summary>
        void TestCompleted(bool right)
        {
            if (right)
                Store.Buy(buying.name, Bought);
        }

        void Bought(bool paid)
        {
            if (paid)
                CharacterUnlocker.Instance.UnlockLastItem();
        }
    }
}
