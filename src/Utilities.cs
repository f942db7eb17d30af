/*
 * Static helpers for scene scripts: mouse position from the main camera, a recursive child
 * component search, 2D raycasts from a point, comma splitting, linear range remapping, Base64
 * binary serialization and an exclusive range test. The raycasts that take no position argument
 * use the mouse world position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;   // using to convert byte array to object
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using UnityEngine;

namespace Zalmera {
    public static class Utilities {

        #region Mouse

        /// <summary>
        /// ScreenToWorldPoint gives a Vector3; returning it as a Vector2 drops z.
        /// </summary>
        public static Vector2 MousePosition {
            get {
                return Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
        }
        public static Vector2 MousePositionViewport
        {
            get
            {
                return Camera.main.ScreenToViewportPoint(Input.mousePosition);
            }
        }

        #endregion

        #region Components
        /// <summary>
        /// Searches depth first, adding each child's descendants before the child itself, and never
        /// checks the transform passed in. For a root with child B that holds grandchild C, the
        /// order is C, then B.
        /// </summary>
        public static List<T> GetChildsComponents<T>(Transform transformForSearch) where T:Component
        {
            List<T> componentsList = new List<T>();
            foreach (Transform obj in transformForSearch)
            {
                componentsList.AddRange(GetChildsComponents<T>(obj));
                T comp = obj.gameObject.GetComponent<T>();
                if (comp != null)
                {
                    componentsList.Add(comp);
                }
            }
            return componentsList;
        }
        #endregion

        #region RaycastHits
        /// <summary>
        /// A zero direction makes these casts test only the colliders that contain the point,
        /// rather than scanning along a line.
        /// </summary>
        public static RaycastHit2D Ray2D(LayerMask layer) {
            return Physics2D.Raycast(MousePosition, Vector2.zero, Mathf.Infinity, layer);
        }
        public static RaycastHit2D Ray2DCustom(LayerMask layer, Vector3 position)
        {
            return Physics2D.Raycast(position, Vector2.zero, Mathf.Infinity, layer);
        }
        /// <summary>
        /// Casts straight down from position with no distance limit and returns the first hit on
        /// the layer.
        /// </summary>
        public static RaycastHit2D Ray2DCustomDown(LayerMask layer, Vector3 position)
        {
            return Physics2D.Raycast(position, -Vector2.up, Mathf.Infinity, layer);
        }
        public static RaycastHit2D[] Ray2DAll(LayerMask layer)
        {
            return Physics2D.RaycastAll(MousePosition, Vector2.zero, Mathf.Infinity, layer);
        }
        public static RaycastHit2D[] Ray2DAllCustom(LayerMask layer, Vector3 position)
        {
            return Physics2D.RaycastAll(position, Vector2.zero, Mathf.Infinity, layer);
        }
        #endregion

        #region String
        public static string[] SplitStringComma(string text) {
            return text.Split(',');
        }
        /// <summary>
        /// Does the same split as SplitStringComma but returns a list; "a,,b" gives three entries,
        /// the middle one empty.
        /// </summary>
        public static List<string> SplitStringToList(string text) {
            List<string> stringsList = new List<string>();
            string[] splitStrings = text.Split(',');
            foreach (string str in splitStrings)
            {
                stringsList.Add(str);
            }
            return stringsList;
        }
        #endregion

        #region Interval Conversion
        /// <summary>
        /// Conversion between ranges
        /// </summary>
        public static float RemapInterval(float value, float fromMin, float fromMax, float toMin, float toMax)
        {
            // Maps linearly: the value 5 mapped from 0–10 to 0–100 gives 50, and values outside
            // the source range extrapolate, so 15 gives 150.
            return toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin);
        }
        #endregion

        #region Serializers

        public static string SerializeObject<T>(T objectToSerialize)
        {

            var bf = new BinaryFormatter();
            var ms = new MemoryStream();
            try
            {
                bf.Serialize(ms, objectToSerialize);
                ms.Position = 0;

                // ToArray copies the whole buffer whatever the position, and Base64 turns the
                // bytes into a string that DeserializeObject reverses.
                return Convert.ToBase64String(ms.ToArray());
            }
            finally
            {
                ms.Close();
            }


        }

        /// <summary>
        /// Decodes the Base64 from SerializeObject and casts the result to T; text that is not
        /// valid Base64 throws FormatException before any stream is made.
        /// </summary>
        public static T DeserializeObject<T>(string str)
        {

            var bf = new BinaryFormatter();
            var data = Convert.FromBase64String(str);
            var ms = new MemoryStream(data);
            try
            {
                return (T)bf.Deserialize(ms);
            }
            finally
            {
                ms.Close();
            }

        }
        #endregion

        #region Values

        /// <summary>
        /// In Between
        /// </summary>
        public static bool IsInRange(float val, float minLimit, float maxLimit)
        {
            // Both bounds are exclusive: IsInRange(60, 60, 100) is false, while 61 gives true.
            if (val > minLimit && val < maxLimit)
            {
                return true;
            }
            else {
                return false;
            }
        }

        #endregion
    }

}
