/*
 * Makes the object bounce on a trampoline. Once a Trambulin-tagged container accepts it, a
 * coroutine repeats a sine-shaped hop above the stored rest position. A press on the object or on
 * the trampoline stops it.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
public class Slider : MonoBehaviour {

    float speed = 4;
    PickController pc;
    bool onTramb;

    Vector3 onPos;

    AudioController ac;

	// Use this for initialization
	void Start () {
        pc = GetComponent<PickController>();
        pc.OnMouseDown += HandleOnMouseDown;
        pc.OnWasAccepted += HandleOnWasAccepted;
       
        // Both handlers run on each press in subscription order: the coroutines stop first, then
        // the trampoline link is dropped. Removing a handler that is not subscribed is harmless.
        pc.OnMouseDown += HandleMouseDownPC;
	}

    void HandleMouseDownPC()
    {
        container = null;
        if (tPc != null)
            tPc.OnMouseDown -= OnClickTrambulin;
    }

    void HandleOnMouseDown()
    {
        StopAllCoroutines();
    }

    PickController tPc;
    void HandleOnWasAccepted(Container cont)
    {
        if (cont.tagName == TagName.Trambulin)
        {
            onPos = transform.localPosition;
            StartCoroutine(YTrambulin());
            
            tPc = cont.transform.parent.GetComponent<PickController>();
            tPc.OnMouseDown += OnClickTrambulin;
            container = cont;
        }
    }

    void OnClickTrambulin()
    {
        StopAllCoroutines();
        tPc.OnMouseDown -= OnClickTrambulin;
    }

    /// <summary>
    /// Coroutines end when the object is disabled, so re-enabling restarts the bounce while a
    /// trampoline is still linked.
    /// </summary>
    void OnEnable()
    {
        if (container != null)
            StartCoroutine(YTrambulin());
    }

    Container container;
    IEnumerator YTrambulin()
    {
        print("ytrambulin");
        onTramb = true;

        Vector3 InitPos = transform.localPosition;

        var timer = 0f;
        var theTime = Time.time;
        SoundManager.Instance.Play(SoundManager.SoundType.Effect, "jumping on trampoline - loop");

        // With speed 4 a hop lasts PI/4, about 0.79 s, and peaks 2.5 units up at about 0.39 s.
        while ((Time.time - theTime) * speed < Mathf.PI)
        {
            transform.localPosition = new Vector3(InitPos.x, InitPos.y + Mathf.Sin((Time.time - theTime) * speed) * 2.5f, InitPos.z);
            yield return null;
        }

         

        pc.RigidbodyObj.isKinematic = false;
       
        transform.localPosition = onPos;
        InitPos = transform.localPosition;
        // Each hop starts a fresh coroutine, so bouncing repeats until StopAllCoroutines runs.
        StartCoroutine(YTrambulin());
    }
}
}
