// Stand-in of the Unity engine: Screen, the window size (1280 x 720).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; internal set; } = 1280;

		public static int height { get; internal set; } = 720;
	}
}
