/*
 * Holds the game-wide events as public delegate fields on one lazily made instance. Scripts
 * subscribe with +=, and each Trigger method passes its event and argument to Raise, which calls
 * the subscribers one by one. OnClickGiftBox and OnShowHeartsMenu have no Trigger method here.
 */
using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// Game-wide events. A plain class made on first use, so scripts may subscribe in Awake.
    /// </summary>
    public class EventsManager
    {
        static EventsManager instance;

        public static EventsManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new EventsManager();
                return instance;
            }
        }

        public System.Action<Scene.Type> OnLoadScene;
        public System.Action OnClickGiftBox;
        public System.Action OnShowHeartsMenu;
        public System.Action<PickController> OnCurrentPickedObj;
        public System.Action<PickController> OnCurrentReleasedObj;
        public System.Action<bool> OnCharacterDragState;
        public System.Action<GameObject> OnItemLockStateChanged;

        public void TriggerLoadScene(Scene.Type type)
        {
            Raise(OnLoadScene, type);
        }

        public void TriggerCurrentPickedObj(PickController pc)
        {
            Raise(OnCurrentPickedObj, pc);
        }

        public void TriggerCurrentReleasedObj(PickController pc)
        {
            Raise(OnCurrentReleasedObj, pc);
        }

        public void TriggerCharacterDragState(bool isDragged)
        {
            Raise(OnCharacterDragState, isDragged);
        }

        public void TriggerOnItemLockStateChanged(GameObject obj)
        {
            Raise(OnItemLockStateChanged, obj);
        }

        /// <summary>
        /// This instance outlives a scene reload, and some scripts never unsubscribe: handlers of
        /// destroyed objects are skipped.
        /// </summary>
        static void Raise<T>(System.Action<T> handlers, T arg)
        {
            if (handlers == null)
                return;
            // GetInvocationList splits the multicast delegate into its subscribers, so one can be
            // skipped while the rest still run.
            foreach (System.Action<T> handler in handlers.GetInvocationList())
            {
                // A static handler has a null Target and a handler on a plain C# object has a
                // non-Unity Target; both always run. A destroyed Unity object compares equal to
                // null only through Unity's overloaded == operator, so the cast to
                // UnityEngine.Object is needed: without it the check would compare plain
                // references, and handlers on destroyed objects would still be called.
                if (!(handler.Target is UnityEngine.Object) || (UnityEngine.Object)handler.Target != null)
                    handler(arg);
            }
        }
    }
}
