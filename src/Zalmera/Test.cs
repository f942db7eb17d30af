/*
 * Hides its own GameObject while a movable object is picked, shows it again on any release, and
 * offers one-step changes to the saved heart, star and IAP counters. The subscriptions live on
 * EventsManager, so Dropped still reaches the object after Picked has deactivated it.
 */
using UnityEngine;
using Zalmera;

namespace Zalmera {
public class Test : MonoBehaviour {

	void Picked (PickController pc) {
        if (!pc.disableMove) {
            gameObject.SetActive(false);
        }
    }

    void Dropped(PickController pc) {
        gameObject.SetActive(true);
    }

    void Start()
    {
        EventsManager.Instance.OnCurrentPickedObj += Picked;
        EventsManager.Instance.OnCurrentReleasedObj += Dropped;
    }

    /// <summary>
    /// Each adjuster changes one counter by one and saves. The star and IAP ones also call
    /// UpdateStarsAmmount; the heart ones do not.
    /// </summary>
    public void AddHeart() {
        GameManager.Instance.HeartsCollected ++;
        SaveManager.Instance.SaveGame();
    }
    public void AddStar()
    {
        GameManager.Instance.StarsColected++;
        SaveManager.Instance.SaveGame();
        MenuCanvas.Instance.UpdateStarsAmmount();
    }
    public void AddIap()
    {
        GameManager.Instance.IAPCollected++;
        SaveManager.Instance.SaveGame();
        MenuCanvas.Instance.UpdateStarsAmmount();
    }
    public void DecreaseHeart()
    {
        GameManager.Instance.HeartsCollected--;
        SaveManager.Instance.SaveGame();
    }
    public void DecreaseStar()
    {
        GameManager.Instance.StarsColected--;
        SaveManager.Instance.SaveGame();
        MenuCanvas.Instance.UpdateStarsAmmount();
    }
    public void DecreaseIap()
    {
        GameManager.Instance.IAPCollected--;
        SaveManager.Instance.SaveGame();
        MenuCanvas.Instance.UpdateStarsAmmount();
    }

}

}
