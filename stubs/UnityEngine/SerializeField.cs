// Stand-in for UnityEngine.SerializeField (Unity engine API): marks a private field as saved with the object; a marker only.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
