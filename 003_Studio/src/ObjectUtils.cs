/*
 * Creates or loads objects and attaches them under a parent through SetChild, which keeps local
 * placement, applies an optional name and copies the parent's layer.
 */
using UnityEngine;

public static partial class ObjectUtils
{
	public static GameObject Instantiate(Transform parent, string name = null)
	{
		var obj = new GameObject();
		SetChild(obj, parent, name);
		return obj;
	}

	public static T Instantiate<T>(string path, Transform parent, string name = null) where T : Component
	{
		var source = ResourceLoader.Load(path) as GameObject;
		return Instantiate(source.GetComponent<T>(), parent, name);
	}

	public static void SetChild(GameObject go, Transform parent, string name = null)
	{
		var t         = go.transform;
		var position  = t.localPosition;
		var scale     = t.localScale;
		// Local position and scale are read before reparenting and written back after it, because
		// setting parent keeps world values.
		t.parent      = parent;
		t.localPosition = position;
		t.localScale    = scale;
		if (!string.IsNullOrEmpty(name)) {
			go.name = name;
		}
		NGUITools.SetLayer(go, parent.gameObject.layer);
	}
}
