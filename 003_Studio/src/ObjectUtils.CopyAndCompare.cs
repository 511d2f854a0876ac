using System.Collections.Generic;
using UnityEngine;

public static partial class ObjectUtils
{
	/// <summary>
	/// Copies source's GameObject under parent and returns the copy's T.
	/// </summary>
	public static T Instantiate<T>(T source, Transform parent, string name = null) where T : Component
	{
		var obj = Object.Instantiate(source.gameObject);
		SetChild(obj, parent, name);
		return obj.GetComponent<T>();
	}

	/// <summary>
	/// Same keys with equal values; two nulls are equal, a null and a dictionary are not.
	/// </summary>
	public static bool IsEqualDictionary<TKey, TValue>(Dictionary<TKey, TValue> a, Dictionary<TKey, TValue> b)
	{
		if (a == null || b == null) {
			return a == b;
		}
		if (a.Count != b.Count) {
			return false;
		}
		foreach (var pair in a) {
			TValue value;
			if (!b.TryGetValue(pair.Key, out value) || !Equals(pair.Value, value)) {
				return false;
			}
		}
		return true;
	}
}
