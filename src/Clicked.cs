/*
 * Relays the PickController's mouse-down to an Inspector-set UnityEvent; Awake fetches the
 * PickController and subscribes Click.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Zalmera
{
    public class Clicked : MonoBehaviour
    {
        PickController pc;

        public UnityEvent onClick;

        void Click()
        {
            // The subscription stays in place while the component is disabled, so this check is
            // what mutes it.
            if (!enabled)
                return;
            if (onClick != null)
                onClick.Invoke();
        }

        void Awake()
        {
            Help.FillComponent<PickController>(gameObject, ref pc, Help.Fill.Default);
            pc.OnMouseDown += Click;
        }
    }
}
