using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Passes one colour down to the widgets under this object: each child shows its own colour
/// multiplied by the inherited one, so a greyed or faded icon greys all its parts.
/// </summary>
public class NGUIColorInheritance : MonoBehaviour
{
	[SerializeField] private Color m_color = new Color(1f, 1f, 1f, 1f);

	private Dictionary<UIWidget, Color> m_children = null;

	public Color color
	{
		get { return m_color; }
		set { m_color = value; ForceUpdateColor(); }
	}

	void Awake()
	{
		Collect();
	}

	private void Collect()
	{
		if (m_children != null) return;
		m_children = new Dictionary<UIWidget, Color>();
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true)) {
			m_children[w] = w.color;
		}
	}

	/// <summary>
	/// Pushes the inherited colour onto every child again, after a child changed its own colours.
	/// </summary>
	public void ForceUpdateColor()
	{
		Collect();
		foreach (UIWidget w in new List<UIWidget>(m_children.Keys)) {
			UpdateChild(w);
		}
	}

	/// <summary>
	/// Pushes the inherited colour onto one child; a widget not seen before keeps its present
	/// colour as its own.
	/// </summary>
	public void UpdateChild(UIWidget widget)
	{
		if (widget == null) return;
		Collect();
		Color own;
		if (!m_children.TryGetValue(widget, out own)) {
			own = widget.color;
			m_children[widget] = own;
		}
		widget.color = new Color(own.r * m_color.r, own.g * m_color.g, own.b * m_color.b, own.a * m_color.a);
	}

	/// <summary>
	/// Takes the widgets under a transform added later as children.
	/// </summary>
	public void AddChild(Transform child)
	{
		foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>(true)) {
			UpdateChild(w);
		}
	}
}
