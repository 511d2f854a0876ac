// Stand-in for UnityEngine.jvalue (Unity engine API): a JNI argument value.
using System;
using System.Runtime.InteropServices;

#pragma warning disable CS8981 // Unity's own lower-case name

namespace UnityEngine
{
	[StructLayout(LayoutKind.Explicit)]
	public struct jvalue
	{
		[FieldOffset(0)] public int i;
		[FieldOffset(0)] public IntPtr l;
	}
}
