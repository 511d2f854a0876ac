// Stand-in for UnityEngine.AndroidJavaObject (Unity engine API): there is no Java VM here, so calls
// only log; a string call answers an empty string, an object call a new stand-in object, others the default.
// The device's own values that the login needs come from the host: its id (the device map's "deviceId",
// read by gossoGameLoginMain.SetDeviceInfo) and new random UUIDs (BundleInfo.GetUUID).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
			AndroidJNI.Log("new " + className, args);
		}

		public void Call(string methodName, params object[] args)
		{
			AndroidJNI.Log(m_ClassName + "." + methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			AndroidJNI.Log(m_ClassName + "." + methodName, args);
			if (typeof(ReturnType) == typeof(string) && (methodName == "getUUID" || methodName == "getRandomUUID"))
				return (ReturnType)(object)Guid.NewGuid().ToString();
			if (typeof(ReturnType) == typeof(string) && methodName == "get" && args.Length == 1 && "deviceId".Equals(args[0]))
				return (ReturnType)(object)SystemInfo.deviceUniqueIdentifier;
			return Answer<ReturnType>(methodName);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			AndroidJNI.Log(m_ClassName + "." + methodName, args);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			AndroidJNI.Log(m_ClassName + "." + methodName, args);
			return Answer<ReturnType>(methodName);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			AndroidJNI.Log(m_ClassName + "." + fieldName, null);
			return Answer<FieldType>(fieldName);
		}

		static T Answer<T>(string name)
		{
			if (typeof(T) == typeof(string)) return (T)(object)string.Empty;
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
			return default(T);
		}

		public IntPtr GetRawObject()
		{
			return IntPtr.Zero;
		}

		public IntPtr GetRawClass()
		{
			return IntPtr.Zero;
		}

		public void Dispose()
		{
		}
	}
}
