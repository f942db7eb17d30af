using UnityEngine;
using System.Collections.Generic;

namespace Zalmera
{
    /// <summary>
    /// Hands out the rewards one by one, each wrapped in a gift that unwraps into it. How many were
    /// given is kept in PlayerPrefs, so given rewards stay out in later games.
    /// </summary>
    public class BubbleManager : MonoBehaviour
    {
        public GameObject Particles;
        /// <summary>
        /// Prefab of the gift, carrying a WrappedGift and its PickController.
        /// </summary>
        public GameObject Gift;
        /// <summary>
        /// The scene's rewards in the order they are given.
        /// </summary>
        public List<GameObject> Rewards = new List<GameObject>();

        static readonly string GivenKey = "GiftsGiven";

        /// <summary>
        /// Hides the rewards not given yet.
        /// </summary>
        public void Begin()
        {
            for (int i = PlayerPrefs.GetInt(GivenKey, 0); i < Rewards.Count; i++)
                Rewards[i].SetActive(false);
        }

        public void Generate()
        {
            GetOneGift(Giftbar.Instance.transform);
        }

        /// <summary>
        /// Brings the next reward out at from, wrapped; it stays hidden until the gift is unwrapped.
        /// Once all are given nothing more comes.
        /// </summary>
        public void GetOneGift(Transform from)
        {
            int given = PlayerPrefs.GetInt(GivenKey, 0);
            if (given >= Rewards.Count)
                return;
            GameObject gift = Instantiate(Gift, from.position, Quaternion.identity);
            gift.GetComponent<WrappedGift>().original = Rewards[given];
            PlayerPrefs.SetInt(GivenKey, given + 1);
            PlayerPrefs.Save();
        }
    }
}
