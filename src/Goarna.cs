/*
 * Plays a voice clip when this object is put into a character's hand, choosing a male or female
 * clip from the character it was last dropped on. The mouse-up collision handler records that
 * character and subscribes to its visibility, and any visibility change stops the clip. Acceptance
 * rotates the object per hand and restarts the clip, while removal and discard stop it and drop
 * the character subscription.
 */
namespace Zalmera
{
using UnityEngine;
    
public class Goarna : MonoBehaviour
{

    #region PRIVATE
    AudioController ac;
    CharController character;
    #endregion

    #region PUBLIC
    PickController pc;
    public AudioClip maleVoice;
    public AudioClip femaleVoice;
    AudioClip selectedSound;
    #endregion

    // Use this for initialization
    void Start()
    {
       pc = GetComponent<PickController>();
        pc.OnWasAccepted += HandleWasAccepted;
        pc.OnWasRemoved += HandleWasRemoved;
        pc.OnMouseUpCollHit += HandleMouseUpColHit;
        pc.OnWasDescarded += HandleWasDescarded;
    }

    void HandleWasAccepted(Container cnt)
    {
            // The left hand tilts it -45 degrees; the right hand tilts it 45 degrees and mirrors
            // it along x.
            if (cnt.tagName == TagName.CharHandL)
            {
                transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -45));
            }
            if (cnt.tagName == TagName.CharHandR)
            {
                transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 45));
                transform.localScale = new Vector3(-1, 1, 1);
            }
            // Any earlier clip is stopped before a new controller is built from selectedSound's
            // name, which only HandleMouseUpColHit assigns.
            if (cnt.GetComponentInParent<CharController>() != null)
            {
                if (ac != null)
                {
                    ac.Stop();
                }
                ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, selectedSound.name, 1f);
                ac.Play();
            }
    }

  
    void HandleMouseUpColHit(Container con)
    {
        if (con.GetComponentInParent<CharController>() != null)
        {
            // The previous character's visibility subscription is taken off before the new one is
            // added; removal or discard takes off the last.
            if (character != null)
                character.visibilityObject.GetComponent<Visibiliti>().OnVisibility -= HandleVisibility;
            character = con.GetComponentInParent<CharController>();
            character.visibilityObject.GetComponent<Visibiliti>().OnVisibility += HandleVisibility;

            // DAD, BOY and TEENBOY get maleVoice; every other type gets femaleVoice.
            if (character.CharType == CharController.CharacterType.DAD || character.CharType == CharController.CharacterType.BOY || character.CharType == CharController.CharacterType.TEENBOY)
            {
                selectedSound = maleVoice;
            }
            else selectedSound = femaleVoice;
        }
    }

    /// <summary>
    /// The visibility value is ignored: any change stops the playing clip.
    /// </summary>
    void HandleVisibility(bool visibile)
    {
        if (ac != null)
        {
            ac.Stop();
        }
    }

    void HandleWasRemoved(Container cont)
    {
        if (character != null)
        {
            character.visibilityObject.GetComponent<Visibiliti>().OnVisibility -= HandleVisibility;
            character = null;
        }

        if (ac != null)
        {
            ac.Stop();
        }
        // Removal also resets the hand rotation and mirroring; discard, below, leaves the
        // transform as it is.
        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        transform.localScale = new Vector3(1, 1, 1);
    }

    void HandleWasDescarded(Container cont)
    {
        if (ac != null)
        {
            ac.Stop();
        }

        // Uses Unity's implicit bool test, which is false both for null and for a destroyed
        // CharController.
        if (character)
        {
            character.visibilityObject.GetComponent<Visibiliti>().OnVisibility -= HandleVisibility;
            character = null;
        }

    }
}
}
