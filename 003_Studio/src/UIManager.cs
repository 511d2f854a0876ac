using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Holds the UI of the running scene: one layer per PANEL_TYPE under this object, anchors inside
/// each layer, and the list of managed UI objects that Clear destroys at every scene change.
/// Objects made between BeginGroup and EndGroup also belong to that group, for ClearGroup.
/// </summary>
public partial class UIManager : SingletonBase<UIManager>
{
	// 1 レイヤーあたりの UIPanel depth の幅
	const int LAYER_DEPTH_RANGE = 100;

	[SerializeField]
	Camera m_camera;

	static List<GameObject> s_managed = new List<GameObject>();
	static Dictionary<string, List<GameObject>> s_groups = new Dictionary<string, List<GameObject>>();
	static string s_group = null;
	static int s_lock_touch = 0;
	static int[] s_layer_count = new int[(int)PANEL_TYPE.UI_MAIN + 1];

	public static Camera MainCamera
	{
		get { return (Instance != null) ? Instance.m_camera : null; }
	}

	protected override void OnSingletonAwake()
	{
		if (m_camera == null) {
			m_camera = GetComponentInChildren<Camera>();
		}
	}

	protected override void OnSingletonDestroy()
	{
		Clear();
	}

	/// <summary>
	/// UI_SYSTEM is drawn over UI_DRAMA, over UI_DIALOG, over UI_MAIN.
	/// </summary>
	public static int GetLayerDepth(PANEL_TYPE layer)
	{
		return ((int)PANEL_TYPE.UI_MAIN - (int)layer + 1) * LAYER_DEPTH_RANGE;
	}

	public static Transform GetLayerTransform(PANEL_TYPE layer)
	{
		Transform root = Instance.transform;
		Transform t = root.Find(layer.ToString());
		if (t == null) {
			GameObject go = new GameObject(layer.ToString());
			SetParent(go.transform, root);
			go.AddComponent<UIPanel>().depth = GetLayerDepth(layer);
			t = go.transform;
		}
		return t;
	}

	public static Transform GetAnchorTransform(PANEL_TYPE layer, UIAnchor.Side side = UIAnchor.Side.Center)
	{
		Transform layer_t = GetLayerTransform(layer);
		Transform t = layer_t.Find(side.ToString());
		if (t == null) {
			GameObject go = new GameObject(side.ToString());
			SetParent(go.transform, layer_t);
			go.AddComponent<UIAnchor>().side = side;
			t = go.transform;
		}
		return t;
	}

	public static void SetParent(Transform child, Transform parent)
	{
		child.parent = parent;
		child.localPosition = Vector3.zero;
		child.localRotation = Quaternion.identity;
		child.localScale = Vector3.one;
	}

	public static void BeginGroup(string name)
	{
		s_group = name;
	}

	public static void EndGroup()
	{
		s_group = null;
	}

	public static void ClearGroup(string name)
	{
		List<GameObject> list;
		if (!s_groups.TryGetValue(name, out list)) {
			return;
		}
		s_groups.Remove(name);
		foreach (GameObject go in list) {
			s_managed.Remove(go);
			if (go != null) {
				Object.Destroy(go);
			}
		}
	}

	/// <summary>
	/// Makes the prefab under the anchor of the layer; the object is named after the prefab file
	/// unless a name is given.
	/// </summary>
	public static GameObject Create(string path, PANEL_TYPE layer = PANEL_TYPE.UI_MAIN, UIAnchor.Side side = UIAnchor.Side.Center, string name = null)
	{
		return Create(path, GetAnchorTransform(layer, side), name);
	}

	/// <summary>
	/// Makes a prefab that the caller holds (a serialized prefab) under the anchor of the layer.
	/// </summary>
	public static GameObject Create(GameObject prefab, PANEL_TYPE layer = PANEL_TYPE.UI_MAIN, UIAnchor.Side side = UIAnchor.Side.Center)
	{
		GameObject go = (prefab != null) ? Object.Instantiate(prefab) as GameObject : null;
		if (go == null) {
			return null;
		}
		go.name = prefab.name;
		SetParent(go.transform, GetAnchorTransform(layer, side));
		Manage(go, true);
		return go;
	}

	/// <summary>
	/// Without a parent the object goes under the current scene.
	/// </summary>
	public static GameObject Create(string path, Transform parent, string name = null)
	{
		GameObject go = ResourceLoader.Instantiate(path) as GameObject;
		if (go == null) {
			return null;
		}
		go.name = (name != null) ? name : Path.GetFileNameWithoutExtension(path);
		if (parent != null) {
			SetParent(go.transform, parent);
		} else {
			SceneManager.AddChild(go);
		}
		Manage(go, true);
		return go;
	}

	/// <summary>
	/// Registers the object and gives its UIPanel (with children, those below it too) a depth
	/// over the objects already managed in its layer.
	/// </summary>
	public static void Manage(GameObject go, bool children = false)
	{
		if (go == null || s_managed.Contains(go)) {
			return;
		}
		s_managed.Add(go);
		if (s_group != null) {
			List<GameObject> list;
			if (!s_groups.TryGetValue(s_group, out list)) {
				list = new List<GameObject>();
				s_groups.Add(s_group, list);
			}
			list.Add(go);
		}

		PANEL_TYPE layer = FindLayer(go.transform);
		int depth = GetLayerDepth(layer) + (++s_layer_count[(int)layer]);
		UIPanel[] panels = children ? go.GetComponentsInChildren<UIPanel>(true) : go.GetComponents<UIPanel>();
		foreach (UIPanel panel in panels) {
			panel.depth += depth;
		}
	}

	public static void Unmanage(GameObject go)
	{
		s_managed.Remove(go);
		foreach (List<GameObject> list in s_groups.Values) {
			list.Remove(go);
		}
	}

	public static void Unmanage(string name)
	{
		Unmanage(GetUIObject(name));
	}

	public static GameObject GetUIObject(string name)
	{
		return s_managed.Find(go => go != null && go.name == name);
	}

	public static void DestroyUIObject(GameObject go)
	{
		Unmanage(go);
		if (go != null) {
			Object.Destroy(go);
		}
	}

	/// <summary>
	/// Destroys every managed object; the scene change calls it.
	/// </summary>
	public void Clear()
	{
		foreach (GameObject go in s_managed) {
			if (go != null) {
				Object.Destroy(go);
			}
		}
		s_managed.Clear();
		s_groups.Clear();
		s_group = null;
		for (int i = 0; i < s_layer_count.Length; i++) {
			s_layer_count[i] = 0;
		}
	}

	public static void LockTouch()
	{
		s_lock_touch++;
		ApplyTouch();
	}

	public static void UnlockTouch()
	{
		if (s_lock_touch > 0) {
			s_lock_touch--;
		}
		ApplyTouch();
	}

	public static void ForceUnlockTouch()
	{
		s_lock_touch = 0;
		ApplyTouch();
	}

	static void ApplyTouch()
	{
		Camera cam = MainCamera;
		UICamera ui_camera = (cam != null) ? cam.GetComponent<UICamera>() : null;
		if (ui_camera != null) {
			ui_camera.enabled = (s_lock_touch == 0);
		}
	}

	static PANEL_TYPE FindLayer(Transform t)
	{
		for (; t != null; t = t.parent) {
			if (t.parent != null && Instance != null && t.parent == Instance.transform) {
				for (PANEL_TYPE layer = PANEL_TYPE.UI_SYSTEM; layer <= PANEL_TYPE.UI_MAIN; layer++) {
					if (t.name == layer.ToString()) {
						return layer;
					}
				}
			}
		}
		return PANEL_TYPE.UI_MAIN;
	}
}
