using UnityEngine;

/// <summary>
/// Making a UI object from a prefab the caller has already loaded (the tutorial's pointing arrow).
/// </summary>
public partial class UIManager
{
	/// <summary>
	/// As Create(path, ...): a copy of the prefab under the anchor of the layer, named after the
	/// prefab unless a name is given.
	/// </summary>
	public static GameObject Create(Object prefab, PANEL_TYPE layer, UIAnchor.Side side, string name)
	{
		if (prefab == null) return null;
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go == null) return null;
		go.name = (name != null) ? name : prefab.name;
		Transform parent = GetAnchorTransform(layer, side);
		if (parent != null) {
			SetParent(go.transform, parent);
		} else {
			SceneManager.AddChild(go);
		}
		Manage(go, true);
		return go;
	}
}
