using System;
using UnityEngine;

/// <summary>
/// Tutorial ring prefab that marks the object to tap, over a UI object or over a 3D object on
/// screen. A tap on the ring goes to eventTouched with the marked object. Create() is the way to
/// get one, as for PointingArrow.
/// </summary>
public class FocusCircle : MonoBehaviour
{
	/* public field
	-------------------------------------------------------------*/
	/// <summary>
	/// The ring; a PointingArrow can be set on it.
	/// </summary>
	[HideInInspector]
	public UIWidget circle;
	[HideInInspector]
	public UIPanel panel;
	/// <summary>
	/// Called with the marked object when the ring is tapped.
	/// </summary>
	public Action<GameObject> eventTouched;

	/* private & protected field
	-------------------------------------------------------------*/
	private GameObject m_target;

	/* MonoBehaviour method
	-------------------------------------------------------------*/
	void Awake()
	{
		this.circle = GetComponentInChildren<UIWidget>();
		this.panel = GetComponent<UIPanel>();
		UIEventListener.Get(this.circle.gameObject).onClick = OnClickCircle;
	}
	void OnDestroy()
	{
		UIManager.DestroyUIObject(gameObject);
	}
	/* public method
	-------------------------------------------------------------*/
	/// <summary>
	/// Puts the ring, width x height, over a UI object (offset in the object's local space).
	/// </summary>
	public void SetTarget(GameObject target, int width, int height, Vector3 offset, Action<GameObject> on_tap)
	{
		SetParent(target.transform.parent, target.layer);
		transform.position = target.transform.TransformPoint(offset);
		SetSize(width, height, width, height);
		m_target = target;
		eventTouched = on_tap;
	}
	/// <summary>
	/// Puts the ring, width x height, over a 3D object on screen (offset in world space); a tap
	/// within touch_width x touch_height counts.
	/// </summary>
	public void SetTarget_3D(GameObject target, int width, int height, Vector3 offset, int touch_width, int touch_height, Action<GameObject> on_tap)
	{
		Transform main = UIManager.GetLayerTransform(PANEL_TYPE.UI_MAIN);
		SetParent(main, main.gameObject.layer);

		// Projected through the scene camera and back through the UI camera, as PointingArrow does.
		Vector3 pos = Camera.main.WorldToScreenPoint(target.transform.position + offset);
		pos.z = 1;
		transform.position = UIManager.MainCamera.ScreenToWorldPoint(pos);
		SetSize(width, height, touch_width, touch_height);
		m_target = target;
		eventTouched = on_tap;
	}
	/* private method
	-------------------------------------------------------------*/
	private void SetParent(Transform parent, int layer)
	{
		NGUITools.SetLayer(gameObject, layer);
		transform.parent = parent;
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;
		this.circle.ParentHasChanged();
	}
	private void SetSize(int width, int height, int touch_width, int touch_height)
	{
		this.circle.width = width;
		this.circle.height = height;
		BoxCollider box = this.circle.GetComponent<BoxCollider>();
		if (box != null)
		{
			box.size = new Vector3(touch_width, touch_height, 0);
		}
	}
	private void OnClickCircle(GameObject go)
	{
		if (eventTouched != null)
		{
			eventTouched(m_target);
		}
	}
	/* static method
	-------------------------------------------------------------*/
	public static FocusCircle Create()
	{
		GameObject go = UIManager.Create( "Assets/Resources/Prefabs/Interfaces/Tutorial/tutorial_focus_circle.prefab", PANEL_TYPE.UI_MAIN, UIAnchor.Side.Center, null );
		var focus = go.GetComponent<FocusCircle>();

		// One below the drama layer, as the arrow.
		focus.panel.depth = UIManager.GetLayerDepth(PANEL_TYPE.UI_DRAMA) -1;
		return focus;
	}
}
