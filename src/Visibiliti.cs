/*
 * Becoming visible is reported at once through OnVisibility. Becoming invisible is reported one
 * second later, and that report is cancelled if the renderer reappears first, so brief moments off
 * screen go unreported.
 */
using UnityEngine;

public class Visibiliti : MonoBehaviour {

    public System.Action<bool> OnVisibility;

    void Invisible()
    {
        if (OnVisibility != null)
        {
            OnVisibility(false);
        }
    }

    void OnBecameVisible()
    {
        CancelInvoke("Invisible");

        if (OnVisibility != null)
        {
            OnVisibility(true);
        }
    }
    void OnBecameInvisible()
    {
        Invoke("Invisible", 1);
    }
}
