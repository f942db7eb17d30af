/*
 * Toggles an animated object between open and closed on each press. Opening plays AnimatinName1
 * and closing plays AnimatinName2, each with an optional sound. A linked ToggleAnimation in other
 * toggles in step.
 */
using UnityEngine;

namespace Zalmera
{
	public class ToggleAnimation : MonoBehaviour {


			private PickController pc;

			public Animator Anim;

			public string AnimatinName1;

			public string AnimatinName2;

			public bool closed = true;

			public ToggleAnimation other = null;

            public AudioClip sound1;
            public AudioClip sound2;

			// Use this for initialization
			void Start () {

					pc = GetComponent<PickController>();
					// Without an assigned Animator, the one on this object is used.
					if (Anim == null)
					{
							Anim = GetComponent<Animator>();
					}

					pc.OnMouseDown += HandleMouseDown;
			}

			public void HandleMouseDown()
			{
					State();
					if (other != null)
					{
							// State is called rather than HandleMouseDown, so the partner does not
							// toggle this one back.
							other.State();
					}
			}

			/// <summary>
			/// Starting closed, the first press plays AnimatinName1 and the second plays
			/// AnimatinName2; other code can read closed.
			/// </summary>
			public void State()
			{
					if (closed == true)
					{
							closed = false;
							Anim.Play(AnimatinName1);
                            if (sound1 != null)
                                SoundManager.Instance.Play(SoundManager.SoundType.Effect, sound1.name);
					}
					else
					{
							closed = true;
							Anim.Play(AnimatinName2);
                            if (sound2 != null)
                                SoundManager.Instance.Play(SoundManager.SoundType.Effect, sound2.name);
					}
			}
	}
}
