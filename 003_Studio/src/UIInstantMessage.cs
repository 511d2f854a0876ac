using System.Collections.Generic;
using Studio;
using UnityEngine;

/// <summary>
/// The short message that shows over every screen for a moment (a warning, or a notice in the
/// accept colour). Messages added while one shows wait their turn, one after another.
/// </summary>
public class UIInstantMessage : SingletonBase<UIInstantMessage>
{
	public UILabel m_label;
	public float m_show_time = 2f;

	private Queue<string> m_queue = new Queue<string>();
	private float m_timer = 0f;

	/// <summary>
	/// The text shown now; empty while nothing shows.
	/// </summary>
	public string Current { get; private set; } = "";

	/// <summary>
	/// A warning in the label's own colour.
	/// </summary>
	public void Add(string message)
	{
		m_queue.Enqueue(message);
		if (Current.Length == 0) {
			ShowNext();
		}
	}

	/// <summary>
	/// A message written in the colour of the type (NGUI colour code).
	/// </summary>
	public void Add(string message, ColorType color)
	{
		Add(string.Format("[{0}]{1}[-]", ((int)color).ToString("x6"), message));
	}

	private void ShowNext()
	{
		Current = (m_queue.Count > 0) ? m_queue.Dequeue() : "";
		m_timer = m_show_time;
		if (m_label != null) {
			m_label.text = Current;
			m_label.gameObject.SetActive(Current.Length > 0);
		}
	}

	private void Update()
	{
		if (Current.Length == 0) {
			return;
		}
		m_timer -= Time.deltaTime;
		if (m_timer <= 0f) {
			ShowNext();
		}
	}
}
