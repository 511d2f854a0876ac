// Stand-in for Fabric.Crashlytics.Crashlytics (Fabric crash reporting): nothing is sent, every call is logged.
using System;
using System.Diagnostics;

namespace Fabric.Crashlytics
{
	public static class Crashlytics
	{
		/// <summary>
		/// Unlike Crashlytics, which keeps the pair for the next crash report, this only prints it.
		/// </summary>
		public static void SetKeyValue(string key, string value)
		{
			Console.WriteLine("[Crashlytics] " + key + " = " + value);
		}

		public static void Log(string message)
		{
			Console.WriteLine("[Crashlytics] " + message);
		}

		public static void SetUserIdentifier(string identifier)
		{
			Console.WriteLine("[Crashlytics] user " + identifier);
		}

		public static void RecordCustomException(string name, string reason, StackTrace stackTrace)
		{
			Console.WriteLine("[Crashlytics] " + name + ": " + reason + Environment.NewLine + stackTrace);
		}

		public static void RecordCustomException(string name, string reason, string stackTraceString)
		{
			Console.WriteLine("[Crashlytics] " + name + ": " + reason + Environment.NewLine + stackTraceString);
		}
	}
}
