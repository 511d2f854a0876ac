using UnityEngine;

/// <summary>
/// A list row that opens (stretches) on a tap to show more and closes again. Rows hang one under
/// another: each row is placed at the previous row's m_next_anchor (SetAnchor), and its own
/// m_next_anchor moves from its closed to its opened place, so the rows under an opened row move
/// down.
/// </summary>
public class OpenAjustCell : MonoBehaviour
{
	/// <summary>Where the next row hangs.</summary>
	public Transform m_next_anchor;

	/// <summary>The part shown only while the row is open.</summary>
	[SerializeField] protected GameObject m_open_object;
	/// <summary>The places of m_next_anchor while the row is closed and while it is open.</summary>
	[SerializeField] protected Transform m_close_anchor;
	[SerializeField] protected Transform m_open_anchor;

	public bool IsOpen { get; private set; }

	public virtual void Awake()
	{
		SetOpenState(false);
	}

	public virtual void OnDestroy()
	{
	}

	protected virtual void Update()
	{
	}

	public virtual void Open()
	{
		SetOpenState(true);
	}

	public virtual void Close()
	{
		SetOpenState(false);
	}

	/// <summary>A tap on the row opens it, or closes it when open.</summary>
	public void OnClick()
	{
		if (IsOpen)
		{
			Close();
		}
		else
		{
			Open();
		}
	}

	/// <summary>Places the row at the previous row's anchor; the first row (null) keeps its place.</summary>
	public void SetAnchor(Transform parent)
	{
		if (parent != null)
		{
			transform.position = parent.position;
		}
	}

	private void SetOpenState(bool is_open)
	{
		IsOpen = is_open;
		if (m_open_object != null)
		{
			m_open_object.SetActive(is_open);
		}
		Transform place = is_open ? m_open_anchor : m_close_anchor;
		if (m_next_anchor != null && place != null)
		{
			m_next_anchor.position = place.position;
		}
	}
}
