// Stand-in for NGUI's UIPanel (NGUI widget kit): keeps depth, alpha and its clip region; nothing is drawn.
using UnityEngine;

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	public OnClippingMoved onClipMove;

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	/// <summary>Clip region: x, y its centre, z, w its width and height.</summary>
	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }

	/// <summary>How far the clip region has been moved by scrolling.</summary>
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset == value) return;
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	public float width { get { return mClipRange.z; } }

	public float height { get { return mClipRange.w; } }

	/// <summary>Clip corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
	public Vector3[] worldCorners
	{
		get
		{
			float cx = mClipRange.x + mClipOffset.x, cy = mClipRange.y + mClipOffset.y;
			float x0 = cx - 0.5f * mClipRange.z, y0 = cy - 0.5f * mClipRange.w;
			float x1 = x0 + mClipRange.z, y1 = y0 + mClipRange.w;
			Transform t = transform;
			return new Vector3[] { t.TransformPoint(new Vector3(x0, y0)), t.TransformPoint(new Vector3(x0, y1)), t.TransformPoint(new Vector3(x1, y1)), t.TransformPoint(new Vector3(x1, y0)) };
		}
	}

	/// <summary>Midpoints of the left, top, right and bottom sides, relative to the given transform (world space if null).</summary>
	public Vector3[] GetSides(Transform relativeTo)
	{
		Vector3[] c = worldCorners;
		Vector3[] s = new Vector3[] { (c[0] + c[1]) * 0.5f, (c[1] + c[2]) * 0.5f, (c[2] + c[3]) * 0.5f, (c[3] + c[0]) * 0.5f };
		if (relativeTo != null)
			for (int i = 0; i < 4; ++i) s[i] = relativeTo.InverseTransformPoint(s[i]);
		return s;
	}

	/// <summary>Whether the widget's rectangle overlaps the clip region.</summary>
	public bool IsVisible(UIWidget w)
	{
		Vector3[] c = worldCorners, wc = w.worldCorners;
		return wc[2].x >= c[0].x && wc[0].x <= c[2].x && wc[2].y >= c[0].y && wc[0].y <= c[2].y;
	}

	public void Invalidate(bool includeChildren) { }
}
