// Stand-in for UnityEngine.Object (Unity engine API): plain object tree, nothing is drawn.
// A destroyed object compares equal to null and converts to false, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		int m_id = System.Threading.Interlocked.Increment(ref s_nextId);
		internal bool m_destroyed;
		string m_name;

		public virtual string name
		{
			get { return m_name ?? ""; }
			set { m_name = value; }
		}

		// A copy with a new identity, for Instantiate.
		internal Object CloneShallow()
		{
			Object o = (Object)MemberwiseClone();
			o.m_id = System.Threading.Interlocked.Increment(ref s_nextId);
			o.m_destroyed = false;
			return o;
		}

		public int GetInstanceID()
		{
			return m_id;
		}

		public override int GetHashCode()
		{
			return m_id;
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null) {
				return false;
			}
			return this == o;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.m_destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) {
				return an && bn;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>Destroys the object at the end of the frame (or after t seconds).</summary>
		/// <summary>Keeps the object's root through a level load that is not additive.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) {
				go.transform.root.gameObject.m_dontDestroyOnLoad = true;
			}
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (IsNull(obj)) {
				return;
			}
			Host.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false)
		{
			if (IsNull(obj)) {
				return;
			}
			Host.DestroyNow(obj);
		}

		[Obsolete("use Object.Destroy instead.")]
		public static void DestroyObject(Object obj, float t = 0f)
		{
			Destroy(obj, t);
		}

		public static Object Instantiate(Object original)
		{
			return Host.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Host.Clone(original, null, null);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.LiveComponents().OfType<T>().ToArray();
		}
	}
}
