/*
 * Removes its whole game object when its PickController reports a mouse release.
 */
using UnityEngine;

namespace Zalmera
{
    public class DestroyOnClick : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            GetComponent<PickController>().OnMouseUp += handleOnMouseUp;
        }

        void handleOnMouseUp()
        {
            Destroy(gameObject);
        }
    }
}
