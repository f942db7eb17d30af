/*
 * Holds one mannequin set's hat and outfit containers and shows one group of three of each at a
 * time. Show hides all of them, then enables entries 3i to 3i+2 of both arrays for group i. For
 * example, index 1 enables hat and outfit entries 3, 4 and 5.
 */
using UnityEngine;

namespace Zalmera
{
    public class MannequinContainers : MonoBehaviour
    {
        public MannequinContainer[] outfitContainers;
        public Container[] hatContainers;

        /// <summary>
        /// Shows or hides the whole set through the game object's own active flag.
        /// </summary>
        public bool Active
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }

        public void Show(int index)
        {
            foreach (Container c in hatContainers)
            {
                c.gameObject.SetActive(false);
            }

            foreach (MannequinContainer mc in outfitContainers)
            {
                mc.Active = false;
            }

            // Only groups 0 to 2 are handled; any other index leaves every container hidden. Each
            // array needs at least 3 × (index + 1) entries.
            if (index == 0)
            {
                hatContainers[0].gameObject.SetActive(true);
                hatContainers[1].gameObject.SetActive(true);
                hatContainers[2].gameObject.SetActive(true);

                outfitContainers[0].Active = true;
                outfitContainers[1].Active = true;
                outfitContainers[2].Active = true;
            }
            else if (index == 1)
            {
                hatContainers[3].gameObject.SetActive(true);
                hatContainers[4].gameObject.SetActive(true);
                hatContainers[5].gameObject.SetActive(true);

                outfitContainers[3].Active = true;
                outfitContainers[4].Active = true;
                outfitContainers[5].Active = true;
            }
            else if (index == 2)
            {
                hatContainers[6].gameObject.SetActive(true);
                hatContainers[7].gameObject.SetActive(true);
                hatContainers[8].gameObject.SetActive(true);

                outfitContainers[6].Active = true;
                outfitContainers[7].Active = true;
                outfitContainers[8].Active = true;
            }
        }
    }
}
