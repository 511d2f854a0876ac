// Stand-in for UnityEngine.AndroidJavaObject (Unity engine API): there is no Java VM here, so calls
// only log and return default values.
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
			return default(ReturnType);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			AndroidJNI.Log(m_ClassName + "." + methodName, args);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			AndroidJNI.Log(m_ClassName + "." + methodName, args);
			return default(ReturnType);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			AndroidJNI.Log(m_ClassName + "." + fieldName, null);
			return default(FieldType);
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
