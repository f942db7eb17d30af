/*
 * A wrapped gift that unwraps when held nearly still during a drag. Awake hooks the
 * PickController's down, drag and up callbacks. Down resets the stillness timer, and Dragg adds
 * time while the pointer stays within 0.1 of its previous position, wobbling the box; after more
 * than 1.4 s it swaps in the original. Swap releases the pick, enables the original at this
 * position with physics on, and disables input for one frame before this object is deactivated.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


namespace Zalmera
{

    public class WrappedGift : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned before Swap runs, since Swap activates and moves it without a null
        /// check.
        /// </summary>
        [HideInInspector]
        public GameObject original;

        PickController pc;

        /// <summary>
        /// Seconds the pointer has stayed within 0.1 of its last position; any larger move resets
        /// it to zero.
        /// </summary>
        float NonMove;

        float lastTime;

        Vector3 last;

        float Angle;
        bool right;

        public AudioClip clip;

        IEnumerator wait_frame()
        {
            yield return null;
            // Input stays disabled for exactly one frame after Swap, and this object is
            // deactivated at the same moment it is re-enabled.
            InputManager.Instance.Disable = false;
            gameObject.SetActive(false);
        }

        public void Swap()
        {
            // Ends the current drag before the original takes over.
            pc.MouseUp();
            InputManager.Instance.Disable = true;
            StartCoroutine(wait_frame());
            original.SetActive(true);
            original.transform.position = transform.position;
            PickController originalPc = original.GetComponent<PickController>();
            // Turning kinematic off hands the original back to physics at the gift's position.
            originalPc.RigidbodyObj.isKinematic = false;
            originalPc.SetSpritesSortingOrders();
        }

        void Dragg()
        {
            // Drags that arrive after the wrapper has been deactivated are ignored.
            if (!gameObject.activeInHierarchy)
                return;
            if (Vector2.Distance(last, InputManager.Instance.GetMousePosition) < 0.1f)
            {
                // Adds the time since the previous drag call; at 60 frames per second, a still
                // pointer passes 1.4 s after roughly 85 calls.
                NonMove += Time.time - lastTime;

                Angle = UnityEngine.Random.Range(-2f, 2f);
                // The random wobble of up to 2 degrees per frame snaps back to upright once the
                // tilt leaves the 9-degree band either way (eulerAngles reads 351 for -9).
                if (transform.eulerAngles.z < 9f || transform.eulerAngles.z > 351f)
                    transform.Rotate(0, 0, Angle);
                else
                    transform.localRotation = Quaternion.identity;

            }
            else
                NonMove = 0f;

            if (NonMove > 1.4f)
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "unwrap_gift");
                Swap();
                // Clears any wobble left from the shaking, so the wrapper is upright.
                transform.localRotation = Quaternion.identity;
            }
            lastTime = Time.time;
            last = InputManager.Instance.GetMousePosition;
        }

        void Down()
        {
            NonMove = 0f;
            last = InputManager.Instance.GetMousePosition;
            lastTime = Time.time;
        }

        void Up()
        {
            // Releasing the pointer clears any wobble, but NonMove keeps its value until the next
            // Down.
            transform.localRotation = Quaternion.identity;
        }

        void Awake()
        {
            Help.FillComponent<PickController>(gameObject, ref pc, Help.Fill.Default);
            pc.OnMouseDrag += Dragg;
            pc.OnMouseDown += Down;
            pc.OnMouseUp += Up;
        }
    }
}
