// Stand-in of the Unity engine: Input, the pointer the host sets (Host.SetPointer).
namespace UnityEngine
{
	/// <summary>One pointer: its screen position and button 0; presses and releases show for one frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition { get { return Host.Pointer; } }

		public static bool GetMouseButton(int button) { return button == 0 && Host.PointerDown; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && Host.DownEdge; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && Host.UpEdge; }
	}
}
