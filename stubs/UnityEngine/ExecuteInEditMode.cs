// Stand-in for UnityEngine.ExecuteInEditMode (Unity engine API): editor hint, a marker only.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
