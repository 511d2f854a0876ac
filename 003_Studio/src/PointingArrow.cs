/*
 * Places a tutorial arrow sprite next to one of four kinds of target (a UI widget, a FocusCircle,
 * a GameObject, or a 3D object projected into the UI) and turns it to match the chosen side.
 * Create instantiates the prefab on the UI_MAIN layer and sets its panel just under the drama
 * layer. Each SetTarget then reparents through SetParent, which resets local scale and position,
 * before placing the arrow relative to the new parent.
 */
using UnityEngine;

public class PointingArrow : MonoBehaviour
{
	/* private & protected field
	-------------------------------------------------------------*/
	private UISprite arrow;
	[HideInInspector]
	public UIPanel panel;
	/* MonoBehaviour method
	-------------------------------------------------------------*/
	void Awake()
	{
		// The sprite may sit on a child, while the panel must be on this object; Create reads
		// panel straight after instantiation.
		this.arrow = GetComponentInChildren<UISprite>();
		this.panel = GetComponent<UIPanel>();
	}
	void OnDestroy()
	{
		UIManager.DestroyUIObject(gameObject);
	}
	/* public method
	-------------------------------------------------------------*/
	/// <summary>
	/// 指定したWidgetが指し示した方向の辺の中心に矢印を移動し、常に外側を向くように調整します.
	/// </summary>
	public void SetTarget( UIWidget widget, UIAnchor.Side put_position, Vector3 offset )
	{
		// Reparenting to the widget's own parent puts the arrow in the same local space as
		// widget.transform.localPosition, so the sums below add up.
		SetParent(widget.transform.parent, widget.gameObject.layer);

		// NGUI orders localCorners bottom-left, top-left, top-right, bottom-right, and each case
		// averages the two corners of one edge. For a centred 100x40 widget, Left gives
		// ((-50,-20)+(-50,20))/2 = (-50,0); the rotations match SetArrowRotation.
		Vector3[] corners = widget.localCorners;
		switch (put_position) {
		case UIAnchor.Side.Left:
			transform.localPosition = widget.transform.localPosition + ((corners[0] + corners[1]) * 0.5f) + offset;
			transform.localRotation = Quaternion.Euler (0, 0, 90);
				break;
		case UIAnchor.Side.Bottom:
			transform.localPosition = widget.transform.localPosition + ((corners [0] + corners [3]) * 0.5f) + offset;
			transform.localRotation = Quaternion.Euler (0, 0, 180);
			break;
		case UIAnchor.Side.Top:
			transform.localPosition = widget.transform.localPosition + ((corners [1] + corners [2]) * 0.5f) + offset;
			transform.localRotation = Quaternion.Euler (0, 0, 0);
				break;
		case UIAnchor.Side.Right:
			transform.localPosition = widget.transform.localPosition + ((corners[2] + corners[3]) * 0.5f) + offset;
			transform.localRotation = Quaternion.Euler (0, 0, -90);
			break;
		}
	}
	
	public void SetTarget( FocusCircle circle, UIAnchor.Side put_position )
	{
		// VecがLeft,Topのときにずれるので微調整
		Vector3 offset = Vector3.zero;

		// Each unit vector points away from the circle on the chosen side, and the -20 below turns
		// it into a 20-unit pull back toward the circle: Left gives (20,0,0), Top (0,-20,0),
		// Bottom (0,20,0), Right (-20,0,0).
		switch (put_position) {
		case UIAnchor.Side.Left:	offset = Vector3.left;			break;
		case UIAnchor.Side.Bottom:	offset = Vector3.up * -1;		break;
		case UIAnchor.Side.Top:		offset = Vector3.up;			break;
		case UIAnchor.Side.Right:	offset = Vector3.left * -1;		break;
		}

		this.SetTarget(circle.circle, put_position, offset * -20);
	}

	/// <summary>
	/// 任意のGameObjectに矢印を追従させます.
	/// </summary>
	public void SetTarget(GameObject go, Vector3 offset)
	{
		SetParent( go.transform.parent, go.layer );
		// The offset is in go's local space, so it scales and rotates with the target; the world
		// position is set only after the reparent.
		transform.transform.position = go.transform.TransformPoint( offset );
	}
	/* アイコンを3Dからとるバージョン */
	public void SetTarget_3D(GameObject go, Vector3 offset)
	{
		Transform main = UIManager.GetLayerTransform (PANEL_TYPE.UI_MAIN);
		// Always parents under the UI_MAIN layer transform with layer 25, whatever the target's
		// own layer is.
		SetParent (main, 25);

		// The world point goes to screen space through the scene camera and back out through the
		// UI camera at depth 1, so the arrow lands over the object on screen.
		Vector3 pos = Camera.main.WorldToScreenPoint( go.transform.position + offset );
		pos.z = 1;
		Vector3 worldPos = UIManager.MainCamera.ScreenToWorldPoint (pos);
		transform.position = worldPos;
	}
	private void SetParent(Transform parent, int layer)
	{
		NGUITools.SetLayer( gameObject, layer );
		transform.parent = parent;
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;
		this.arrow.ParentHasChanged();	// Layerをいじると更新されないので
	}

	public void SetArrowRotation( UIAnchor.Side side )
	{
		switch (side) {
		case UIAnchor.Side.Left:		transform.localRotation = Quaternion.Euler (0, 0, 90);		break;
		case UIAnchor.Side.Top:			transform.localRotation = Quaternion.Euler (0, 0, 0);		break;
		case UIAnchor.Side.Bottom:		transform.localRotation = Quaternion.Euler (0, 0, 180);		break;
		case UIAnchor.Side.Right:		transform.localRotation = Quaternion.Euler (0, 0, -90);		break;
		}
	}

	/* static method
	-------------------------------------------------------------*/
	public static PointingArrow Create()
	{
		var prefab = ResourceLoader.Load(
			"Assets/Resources/Prefabs/Interfaces/Tutorial/tutorial_arrow_icon.prefab" );
		
		GameObject go = UIManager.Create( prefab, PANEL_TYPE.UI_MAIN, UIAnchor.Side.Center, null );
		var arrow = go.GetComponent<PointingArrow>();
		
		// One below UI_DRAMA's depth, so drama panels draw over the arrow; the depth is set only
		// here, at creation.
		arrow.panel.depth = UIManager.GetLayerDepth(PANEL_TYPE.UI_DRAMA) -1;
		return arrow;
	}

}
