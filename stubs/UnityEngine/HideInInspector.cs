// Stand-in for UnityEngine.HideInInspector (Unity engine API): editor hint, a marker only.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
