using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// A room of the house; rooms sit side by side and the camera shows one at a time.
    /// </summary>
    public class Scene : MonoBehaviour
    {
        public enum Type { Main, PropsRoom, Auditorium }

        public Type type;
    }
}
