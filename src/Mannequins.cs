/*
 * Switches between mannequin sets and steps through the outfit groups of the set that is shown.
 * Show must run before Increase or Decrease, because it sets ActiveContainers and resets the group
 * to 0.
 */
using UnityEngine;

namespace Zalmera
{
    public class Mannequins : MonoBehaviour
    {
        public MannequinContainers[] mannequinsContainers;
        int _index;

        public int Index
        {
            get { return _index; }
        }

        public MannequinContainers ActiveContainers { get; set; }

        public void Show(int index)
        {
            _index = 0;

            for (int i = 0; i < mannequinsContainers.Length; i++)
            {
                if (i == index)
                {
                    mannequinsContainers[i].Active = true;
                    ActiveContainers = mannequinsContainers[i];
                    ActiveContainers.Show(_index);
                }
                else
                {
                    mannequinsContainers[i].Active = false;
                }
            }
        }

        public void Increase()
        {
            _index++;

            // The group count is outfitContainers.Length / 3 with integer division. With 9 entries
            // the groups run from 0 to 2, so Increase from 2 wraps to 0 and Decrease from 0 wraps
            // to 2.
            if (_index > ActiveContainers.outfitContainers.Length / 3 - 1)
            {
                _index = 0;
            }

            ActiveContainers.Show(_index);
        }

        public void Decrease()
        {
            _index--;

            if (_index < 0)
            {
                _index = ActiveContainers.outfitContainers.Length / 3 - 1;
            }

            ActiveContainers.Show(_index);
        }
    }
}
