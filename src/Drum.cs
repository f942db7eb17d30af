/*
 * Plays a looping drum track with particles once the drum and all its sticks are placed in
 * containers, and adjusts sprite, scale and collider for the holding character. The drum's own
 * acceptance checks the sticks here, while each DrumStick checks the drum and its partner, so
 * whichever piece arrives last starts the sound.
 */
namespace Zalmera
{
using UnityEngine;

public class Drum : MonoBehaviour 
{
	public DrumStick[] sticks;
	public bool accepted;
	public Sprite[] sprites;
	public SpriteRenderer drum;
    public string soundName = string.Empty;

    AudioController ac;
    ParticleSystem ps;

	// Use this for initialization
	void Start () 
	{
		GetComponent<PickController>().OnWasAccepted += handleWasAccepted; 
		GetComponent<PickController>().OnWasRemoved += handleWasRemoved; 

        ps = GetComponentInChildren<ParticleSystem>(true);
        ps.gameObject.SetActive(false);

        // Creates a music-type controller set to loop; playSound and stopSound toggle it together
        // with the particle object.
        ac = SoundManager.Instance.Init(SoundManager.SoundType.Music, soundName, 1f);
        ac.Loop = true;
	}

    void resizeDrum(CharController.CharacterType type)
    {
        // Only TEENGIRL holders get the smaller 0.7 scale and the shifted particles and collider;
        // handleWasRemoved restores fixed values.
        if(type == CharController.CharacterType.TEENGIRL)
        {
            ps.transform.localPosition = new Vector3(0f, -1.5f, 0f);

            var box = GetComponent<BoxCollider2D>();
            box.offset = new Vector2(box.offset.x, -1.55f);
            box.size = new Vector2(box.size.x, 2.6f);

            transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        }
    }
	
	void handleWasAccepted(Container cnt)
	{
        drum.sprite = sprites[1];
        resizeDrum(cnt.transform.parent.GetComponent<CharController>().CharType);

		// An empty sticks array leaves the flag true, so the sound starts on acceptance alone.
		bool allSticksAccepted = true;
		accepted = true;
		foreach (DrumStick stick in sticks) 
		{
			if(!stick.accepted) allSticksAccepted = false;
		}
		if(allSticksAccepted) 
		{
			playSound();
		}
		else 
		{
			stopSound();
		}
	}
	
	void handleWasRemoved(Container cnt)
	{
        transform.localScale = new Vector3(1,1,1);
        ps.transform.localPosition = new Vector3(0f, 0f, 0f);

        drum.sprite = sprites[0];
		accepted = false;
		stopSound();

        var box = GetComponent<BoxCollider2D>();
        box.offset = new Vector2(box.offset.x, -0.74f);
        box.size = new Vector2(box.size.x, 1.23f);

	}

    public void playSound()
    {
        ps.gameObject.SetActive(true);
        ac.Play();
    }

    public void stopSound()
    {
        ps.gameObject.SetActive(false);
        ac.Stop();
    }
}
}
