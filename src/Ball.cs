/*
 * Drives a throwable, bouncing ball through the events of its PickController. Placing it in a
 * container freezes its body, and if the container is a character hand, the ball snaps to the
 * container's position. Releasing it outside a container throws it with a force taken from the
 * last drag movement. Each ground hit replays a bounce sound, whose volume halves while the
 * previous bounce is still sounding; mouse down resets that volume and the hit count.
 */
namespace Zalmera
{
using System;
using UnityEngine;

public class Ball : MonoBehaviour 
{
    #region PRIVATE
    private PickController pc;
    private int hitTimes;
    private Vector3 initPosition;
    private float timer;
    private bool checkXvelocity;
    private bool inHand;
    private Vector3 contPos;
    private AudioController ac;
    #endregion

    #region PUBLIC
	public AudioClip BounceSound;
    #endregion

    void Start () 
	{
       pc = GetComponent<PickController>();

        pc.OnHitGround += HandleOnHitGround;
        pc.OnMouseDown += HandleOnMouseDown;
        pc.OnMouseUp += HandleOnMouseUp;
        pc.OnMouseDrag += HandleOnMouseDrag;
        pc.OnWasAccepted += HandleOnWasAccepted;
        pc.OnWasRemoved += HandleOnWasRemoved;
       

         // The bounce controller is created once here and reused by every hit. When BounceSound is
         // unassigned, the text "no sound" is passed as the clip name instead.
         ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, BounceSound ? BounceSound.name : "no sound", 1, false, this.transform, true);
	}

    private void HandleOnWasAccepted(Container cont)
    {
        pc.hasForce = false;
        pc.RigidbodyObj.isKinematic = true;

        inHand = true;

        contPos = cont.transform.position;

        // Only hand containers get the delayed snap. Invoke runs MoveToPosition 0.1 seconds later
        // with the position captured now, so the ball does not follow a container that moves in
        // between.
        if (cont.tagName == TagName.CharHandL || cont.tagName == TagName.CharHandR)
        {
            Invoke("MoveToPosition", 0.1f);
        }
    }

    private void MoveToPosition()
    {
        this.transform.position = contPos;
    }

    private void HandleOnWasRemoved(Container cont)
    {
        inHand = false;
    }

    private void HandleOnHitGround(Collision2D coll)
    {
        // Hitting an object whose name contains Wall copies that object's sprite sorting order
        // onto the first child's renderer, or 0 if it has no renderer, so the ball draws in that
        // wall's layer.
        if (coll.transform.name.Contains("Wall"))
        {
             if (coll.transform.GetComponent<SpriteRenderer>() != null)
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = coll.transform.GetComponent<SpriteRenderer>().sortingOrder;
            }
            else
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 0;
            }
        }
        if (pc.RigidbodyObj.velocity.x < 1 || pc.RigidbodyObj.velocity.x > -1)
        {
            hitTimes++;

            // Overlapping bounces fade: while the sound is still playing, volume goes 1, 0.5, 0.25
            // on successive hits. A hit after the sound finishes starts again at 1.
            if (ac.IsPlaying)
            {
                ac.Volume = ac.Volume / 2;
            }
            else
            {
                ac.Volume = 1f;
            }
            ac.Play();

            // The eleventh counted hit makes the body kinematic, which ends physical motion until
            // a throw sets it back.
            if (hitTimes > 10)
            {
                pc.RigidbodyObj.isKinematic = true;
            }
        }
        else
        {
            checkXvelocity = true;
        }
    }

    void Update()
    {
        // Polled each frame: once the flag is set, an exactly zero horizontal velocity clears it
        // through StopBounce.
        if (checkXvelocity)
        {
            if (pc.RigidbodyObj.velocity.x == 0)
            {
                StopBounce();
            }
        }
    }

    void StopBounce()
    {
        checkXvelocity = false;
    }

    private void HandleOnMouseDown()
    {
        // Picking up restores full volume and clears the hit count, so the next throw gets eleven
        // bounces again.
        ac.Volume = 1f;
        hitTimes = 0;
        pc.hasForce = false;
        pc.RigidbodyObj.isKinematic = true;
    }

    private void HandleOnMouseDrag()
    {
      // Overwritten on every drag event, so it holds the latest drag sample rather than the press
      // position. The throw force at release therefore comes from the movement since that sample.
      initPosition = InputManager.Instance.GetMousePosition;

      pc.hasForce = false;
      pc.RigidbodyObj.isKinematic = true;
    }

    private void HandleOnMouseUp()
    {
        // When the ball is released onto a container parent, it stays kinematic and no throw
        // happens.
        if (transform.parent != null && transform.parent.GetComponent<Container>() != null)
        {
            pc.hasForce = false;
            pc.RigidbodyObj.isKinematic = true;

            return;
        }

        pc.hasForce = false;
        pc.RigidbodyObj.isKinematic = true;

        // These are absolute per-axis distances. Each axis then adds a force of distance times
        // 1000 toward the side the pointer moved; for example, a 0.02 leftward move gives a force
        // of 20 along -x.
        float dif = Mathf.Abs(initPosition.x - InputManager.Instance.GetMousePosition.x);
        float dify = Mathf.Abs(initPosition.y - InputManager.Instance.GetMousePosition.y);

          if (initPosition.x > InputManager.Instance.GetMousePosition.x)
          {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "throw ball", 1f);
            pc.hasForce = true;
            pc.RigidbodyObj.isKinematic = false;
            pc.RigidbodyObj.AddForce(-Vector2.right * dif * 1000f);
          }
          else
          {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "throw ball", 1f);
            pc.hasForce = true;
            pc.RigidbodyObj.isKinematic = false;
            pc.RigidbodyObj.AddForce(Vector2.right * dif * 1000f);
          }

        

          // The vertical axis repeats the same pattern, so the throw sound is requested once per
          // axis.
          if (initPosition.y > InputManager.Instance.GetMousePosition.y)
          {
              SoundManager.Instance.Play(SoundManager.SoundType.Effect, "throw ball", 1f);
              pc.hasForce = true;
              pc.RigidbodyObj.isKinematic = false;
              pc.RigidbodyObj.AddForce(-Vector2.up * dify * 1000f);
          }
          else
          {
              SoundManager.Instance.Play(SoundManager.SoundType.Effect, "throw ball", 1f);
              pc.hasForce = true;
              pc.RigidbodyObj.isKinematic = false;
              pc.RigidbodyObj.AddForce(Vector2.up * dify * 1000f);
          }

        // With no movement at all, both forces were zero. The ball is then flagged forceless and
        // refrozen only when its controller reports onFreezeLayer.
        if (initPosition.y == InputManager.Instance.GetMousePosition.y)
        {
            if (initPosition.x == InputManager.Instance.GetMousePosition.x)
            {
                pc.hasForce = false;

                if (pc.onFreezeLayer)
                {
                    pc.RigidbodyObj.isKinematic = true;
                }
            }
        }
    }
}
}
