// Stand-in for UnityEngine.Debug (Unity engine API): logs to the console and to Application.logMessageReceived; Break only notes that the editor would pause.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
			Application.RaiseLog(Convert.ToString(message), LogType.Log);
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("Warning: " + message);
			Application.RaiseLog(Convert.ToString(message), LogType.Warning);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
			Application.RaiseLog(Convert.ToString(message), LogType.Error);
		}

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine("Exception: " + exception);
			Application.RaiseLog(Convert.ToString(exception), LogType.Exception);
		}

		public static void Break()
		{
			Console.Error.WriteLine("Debug.Break");
		}
	}
}
