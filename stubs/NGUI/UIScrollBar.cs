// Stand-in for NGUI's UIScrollBar (NGUI widget kit): a slider with a bar size (the visible share of the content).
using UnityEngine;

public class UIScrollBar : UISlider
{
	[SerializeField] protected float mSize = 1f;

	public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
}
