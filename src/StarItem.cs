/*
 * StarGo flies the star to the menu's stars image while shrinking it, then adds one star to the
 * saved total, refreshes the count and destroys the object.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera {

    public class StarItem : MonoBehaviour {

        IEnumerator GoBar() {
            float count = 0;
            Vector3 pos = gameObject.transform.position;
            Vector3 target = MenuCanvas.Instance.StarsImage.transform.position;
            while (count < 1)
            {
                // At twice per second the flight takes about half a second; Lerp clamps count
                // above 1, so the last frame lands on the target at zero scale.
                count += Time.deltaTime * 2;
                transform.position = Vector3.Lerp(pos, target, count);
                transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, count);
                yield return null;
            }
            GameManager.Instance.StarsColected++;
            SaveManager.Instance.SaveGame();
            MenuCanvas.Instance.UpdateStarsAmmount();
            Destroy(gameObject);
        }

        public void StarGo() {
            StartCoroutine(GoBar());
        }

    }

}
