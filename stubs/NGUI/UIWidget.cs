// Stand-in for NGUI's UIWidget (NGUI widget kit): keeps size, depth, colour and pivot; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public Color color { get { return mColor; } set { mColor = value; } }

	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

	public virtual int width { get { return mWidth; } set { mWidth = value; } }

	public virtual int height { get { return mHeight; } set { mHeight = value; } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	/// <summary>The draw call that renders the widget: none, as nothing is drawn.</summary>
	public UIDrawCall drawCall;

	public UIPanel panel { get { return NGUITools.FindInParents<UIPanel>(gameObject); } }

	public virtual Texture mainTexture { get { return material != null ? material.mainTexture : null; } set { } }

	public virtual Material material { get; set; }

	public virtual Shader shader { get { return material != null ? material.shader : null; } set { } }

	public virtual bool hasVertices { get { return false; } }

	public void SetDimensions(int w, int h) { width = w; height = h; }

	/// <summary>Offset of the pivot from the bottom-left corner, in 0..1 of the size.</summary>
	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

	/// <summary>Bottom-left, top-left, top-right, bottom-right, around the pivot.</summary>
	public Vector3[] localCorners
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * mWidth, y0 = -po.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			for (int i = 0; i < 4; ++i) c[i] = transform.TransformPoint(c[i]);
			return c;
		}
	}

	public Bounds CalculateBounds()
	{
		Vector3[] c = localCorners;
		return new Bounds((c[0] + c[2]) * 0.5f, c[2] - c[0]);
	}

	public virtual void MakePixelPerfect() { }

	public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) { }
}
