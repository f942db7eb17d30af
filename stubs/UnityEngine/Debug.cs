// Stand-in of the Unity engine: Debug, the log (standard output; errors and exceptions to standard error).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogWarning(object message) { Console.WriteLine(message); }

		public static void LogError(object message) { Console.Error.WriteLine(message); }

		/// <summary>Logged as Unity does and collected in Host.Exceptions.</summary>
		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine(exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
			Host.Exceptions.Add(exception);
		}
	}
}
