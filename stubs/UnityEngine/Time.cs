// Stand-in of the Unity engine: Time, the host's frame clock.
namespace UnityEngine
{
	/// <summary>Seconds since Host.Reset, advanced by Host.FrameTime each frame.</summary>
	public static class Time
	{
		public static float time { get { return (float)Host.Now; } }

		public static float deltaTime { get { return Host.FrameTime; } }
	}
}
