/*
 * Looks up a component of type T on a GameObject, its parents or its children as chosen by Fill.
 * It stores the result through the ref argument and returns whether one was found, logging a
 * warning when not.
 */
using UnityEngine;

public static class Help {


    public enum Fill { 
        Default,
        Parent,
        Child
    }

    public static bool FillComponent<T>(this GameObject ob, ref T obj, Fill fill = Fill.Default)
    {
        // A null GameObject returns false and leaves obj unchanged.
        if(ob == null)
        {
            return false;
        }
        switch (fill)
        {
            case Fill.Default:
                obj = ob.GetComponent<T>();
                break;
            case Fill.Parent:
                obj = ob.GetComponentInParent<T>();
                break;
            case Fill.Child:
                obj = ob.GetComponentInChildren<T>();
                break;
        }

        if(obj == null)
        {
            var str = typeof(T);
            Debug.LogWarning("Make shure " + str.Name + " is attached to " + ob.name + "!");
            return false;
        }
        return true;
    }
}
