// Stand-in for NGUI's UIScrollView (NGUI widget kit): moves its panel's content and keeps the drag amount; nothing is touched on screen, so it is never dragged.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public bool disableDragIfFits = false;
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;

	UIPanel mPanel;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	/// <summary>Bounds of the content in the panel's space.</summary>
	public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	public bool isDragging { get { return false; } }

	bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }

	bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

	/// <summary>Whether the content is taller than the clip region.</summary>
	public bool shouldMoveVertically { get { return bounds.size.y > panel.height; } }

	/// <summary>Moves the content and the clip region together, so the view scrolls.</summary>
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		Vector2 co = panel.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		panel.clipOffset = co;
		UpdateScrollbars();
	}

	/// <summary>Moves the content back inside the clip region (or the clip region inside the content, when that is larger); true if it moved. Always at once: there is no spring.</summary>
	public bool RestrictWithinBounds(bool instant)
	{
		Bounds b = bounds;
		Vector4 clip = panel.baseClipRegion;
		Vector2 offset = panel.clipOffset;
		float cx = clip.x + offset.x, cy = clip.y + offset.y;
		Vector3 constraint = Vector3.zero;
		constraint.x = canMoveHorizontally ? ConstrainAxis(b.min.x, b.max.x, cx - clip.z * 0.5f, cx + clip.z * 0.5f) : 0f;
		constraint.y = canMoveVertically ? ConstrainAxis(b.min.y, b.max.y, cy - clip.w * 0.5f, cy + clip.w * 0.5f) : 0f;
		if (constraint.x == 0f && constraint.y == 0f) return false;
		MoveRelative(constraint);
		return true;
	}

	/// <summary>The move that brings the content inside the view, or the view inside the content when that is larger.</summary>
	static float ConstrainAxis(float contentMin, float contentMax, float viewMin, float viewMax)
	{
		float diff = (contentMax - contentMin) - (viewMax - viewMin);
		if (diff > 0f)
		{
			viewMin -= diff;
			viewMax += diff;
		}
		float offset = 0f;
		if (contentMin < viewMin) offset += viewMin - contentMin;
		if (contentMax > viewMax) offset -= contentMax - viewMax;
		return offset;
	}

	/// <summary>Scrolls to the place given by 0..1 amounts (0,0 the top-left edge of the content).</summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;

		Vector4 clip = panel.baseClipRegion;
		Vector2 offset = panel.clipOffset;
		clip.x += offset.x;
		clip.y += offset.y;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float left = b.min.x + hx, right = b.max.x - hx;
		float bottom = b.min.y + hy, top = b.max.y - hy;
		float ox = Mathf.Lerp(left, right, x);
		float oy = Mathf.Lerp(top, bottom, y);

		if (!updateScrollbars)
		{
			Vector3 pos = transform.localPosition;
			if (canMoveHorizontally) pos.x += clip.x - ox;
			if (canMoveVertically) pos.y += clip.y - oy;
			transform.localPosition = pos;
		}
		if (canMoveHorizontally) clip.x = ox;
		if (canMoveVertically) clip.y = oy;

		Vector4 cr = panel.baseClipRegion;
		panel.clipOffset = new Vector2(clip.x - cr.x, clip.y - cr.y);
		if (updateScrollbars) UpdateScrollbars();
	}

	/// <summary>Scrolls back to the content's pivot edge.</summary>
	public void ResetPosition()
	{
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, false);
		SetDragAmount(pv.x, 1f - pv.y, true);
	}

	/// <summary>Sets the scroll bars' value and size from the content and the clip region.</summary>
	public void UpdateScrollbars()
	{
		Bounds b = bounds;
		Vector4 clip = panel.baseClipRegion;
		Vector2 offset = panel.clipOffset;
		if (horizontalScrollBar != null) UpdateScrollbar(horizontalScrollBar, b.min.x, b.max.x, clip.x + offset.x - clip.z * 0.5f, clip.x + offset.x + clip.z * 0.5f, false);
		if (verticalScrollBar != null) UpdateScrollbar(verticalScrollBar, b.min.y, b.max.y, clip.y + offset.y - clip.w * 0.5f, clip.y + offset.y + clip.w * 0.5f, true);
	}

	static void UpdateScrollbar(UIProgressBar bar, float contentMin, float contentMax, float viewMin, float viewMax, bool inverted)
	{
		float contentSize = contentMax - contentMin;
		float viewSize = viewMax - viewMin;
		float hidden = contentSize - viewSize;
		if (bar is UIScrollBar sb) sb.barSize = contentSize > 0f ? Mathf.Clamp01(viewSize / contentSize) : 1f;
		if (hidden > 0f) bar.value = inverted ? (contentMax - viewMax) / hidden : (viewMin - contentMin) / hidden;
	}
}
