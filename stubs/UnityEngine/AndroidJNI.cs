// Stand-in for UnityEngine.AndroidJNI (Unity engine API): there is no Java VM here, so calls only log
// and hand back null references.
using System;

namespace UnityEngine
{
	public static class AndroidJNI
	{
		internal static void Log(string what, object[] args)
		{
			Console.WriteLine("[AndroidJNI] " + what + "(" + (args == null ? "" : string.Join(", ", args)) + ")");
		}

		public static IntPtr FindClass(string name)
		{
			Log("FindClass", new object[] { name });
			return IntPtr.Zero;
		}

		public static IntPtr GetStaticMethodID(IntPtr clazz, string name, string sig)
		{
			Log("GetStaticMethodID", new object[] { name, sig });
			return IntPtr.Zero;
		}

		public static void CallStaticVoidMethod(IntPtr clazz, IntPtr methodID, jvalue[] args)
		{
			Log("CallStaticVoidMethod", null);
		}

		public static IntPtr NewStringUTF(string bytes)
		{
			return IntPtr.Zero;
		}

		public static IntPtr NewObjectArray(int size, IntPtr clazz, IntPtr obj)
		{
			return IntPtr.Zero;
		}

		public static void SetObjectArrayElement(IntPtr array, int index, IntPtr obj)
		{
		}
	}
}
