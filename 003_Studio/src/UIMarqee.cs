using UnityEngine;

/// <summary>
/// A line of text that runs across its frame from right to left (a marquee) and starts again from
/// the right once it has gone out on the left.
/// </summary>
public class UIMarqee : MonoBehaviour
{
	[SerializeField]
	private UILabel m_label;

	/// <summary>The width of the frame that the text runs through.</summary>
	[SerializeField]
	private int m_width = 400;

	/// <summary>How far the text runs in a second.</summary>
	[SerializeField]
	private float m_speed = 60.0f;

	/// <summary>
	/// Shows text, starting at the right edge of the frame.
	/// </summary>
	public void SetText( string text )
	{
		m_label.text = text;
		Restart();
	}

	private void Restart()
	{
		Vector3 pos = m_label.transform.localPosition;
		pos.x = m_width * 0.5f;
		m_label.transform.localPosition = pos;
	}

	private void Update()
	{
		if ( m_label == null || string.IsNullOrEmpty( m_label.text ) )
		{
			return;
		}
		Vector3 pos = m_label.transform.localPosition;
		pos.x -= m_speed * Time.deltaTime;
		m_label.transform.localPosition = pos;
		if ( pos.x < -m_width * 0.5f - m_label.width )
		{
			Restart();
		}
	}
}
