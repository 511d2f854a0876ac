using UnityEngine;

/// <summary>
/// A box of spoken text: the text is typed in a letter at a time (or shown at once), and the box
/// can be shown or hidden with its label.
/// </summary>
public class TalkBox : MonoBehaviour
{
	/// <summary>Letters typed in a second.</summary>
	public float m_type_speed = 30.0f;

	public UILabel m_label;

	private string m_text = string.Empty;
	private float m_typed;

	/// <summary>True while the text is still being typed in.</summary>
	public bool IsTyping
	{
		get { return m_typed < m_text.Length; }
	}

	protected virtual void Awake()
	{
		if (m_label == null)
		{
			m_label = GetComponentInChildren<UILabel>();
		}
	}

	protected virtual void Update()
	{
		if (!IsTyping)
		{
			return;
		}
		m_typed = Mathf.Min(m_typed + m_type_speed * Time.deltaTime, m_text.Length);
		m_label.text = m_text.Substring(0, (int)m_typed);
	}

	/// <summary>Shows text: typed in a letter at a time, or all at once.</summary>
	public void SetText(string text, bool typing)
	{
		m_text = text ?? string.Empty;
		m_typed = typing ? 0 : m_text.Length;
		m_label.text = typing ? string.Empty : m_text;
	}

	public void SetEnable(bool enable)
	{
		if (m_label != null)
		{
			m_label.enabled = enable;
		}
		enabled = enable;
	}
}
