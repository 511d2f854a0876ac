using System;
using UnityEngine;

/// <summary>
/// The friend window's search tab: shows the player's own friend code, sends the code typed in to
/// the window (eventSearch) and holds the cell of the player found.
/// </summary>
public class FriendSearch : MonoBehaviour
{
	public event Action<int> eventSearch;

	[SerializeField] private UILabel m_my_friend_code_label;
	[SerializeField] private UIInput m_input;
	[SerializeField] private UIButton m_search_button;
	[SerializeField] private Transform m_result_root;
	[SerializeField] private GameObject m_not_found;

	private void Awake()
	{
		if (m_search_button != null)
		{
			UIEventListener.Get(m_search_button.gameObject).onClick = (go) => Search();
		}
	}

	public void SetMyFriendCode(int friend_code)
	{
		if (m_my_friend_code_label != null) m_my_friend_code_label.text = friend_code.ToString();
	}

	/// <summary>Sends the typed code; a code that is no positive number is not sent.</summary>
	public void Search()
	{
		int friend_code;
		if (!int.TryParse(m_input.value.Trim(), out friend_code) || friend_code <= 0)
		{
			return;
		}
		if (eventSearch != null)
		{
			eventSearch(friend_code);
		}
	}

	public void AddCell(Transform cell)
	{
		cell.parent = m_result_root;
		cell.localPosition = Vector3.zero;
		cell.localScale = Vector3.one;
	}

	public void SetSearchResult(bool is_found)
	{
		if (m_not_found != null) m_not_found.SetActive(!is_found);
	}
}
