/*
 * Plays this record's music and its Play animation only while it sits in a Gramophone container,
 * and stops both when it is removed from one. The controller is created once in Start from
 * audioName.
 */
namespace Zalmera
{
using UnityEngine;


public class RecordAnim : MonoBehaviour
{
	private Animator anim;
	private AudioController ac;

    public string audioName;
	
	// Use this for initialization
	void Start () 
	{
        ac = SoundManager.Instance.Init(SoundManager.SoundType.Music, audioName, 1f, true, this.transform, true);
		GetComponent<PickController>().OnWasAccepted += handleWasAccepted; 
		GetComponent<PickController>().OnWasRemoved += handleWasRemoved; 
		anim = GetComponent<Animator>();
	}
	
	void handleWasAccepted(Container cnt)
	{
		if(cnt.tagName == TagName.Gramophone)
		{
            ac.Play();
			anim.SetBool("Play",true);
		}
	}
	
	void handleWasRemoved(Container cnt)
	{
		if(cnt.tagName == TagName.Gramophone)
		{
			anim.SetBool("Play",false);
            ac.Stop();
		}
	}
}
}
