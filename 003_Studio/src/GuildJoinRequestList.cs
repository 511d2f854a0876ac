using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The join requests that the player has sent and that still wait, one GuildJoinRequestCell each.
/// The list is asked of the server once and kept until ClearSearchResult.
/// </summary>
public class GuildJoinRequestList : MonoBehaviour
{
	[SerializeField]
	private GameObject m_cell_prefab;

	[SerializeField]
	private UIGrid m_grid;

	[SerializeField]
	private GameObject m_info;

	private SvGuildSearchResult[] m_search_result;

	private List<GameObject> m_cells = new List<GameObject>();

	private ConnectBase m_Connector = new ConnectBase();

	public bool HasSearchResult
	{
		get { return m_search_result != null && m_search_result.Length > 0; }
	}

	/// <summary>
	/// Fills the list (from the server when it holds none) and then calls on_end, also when the
	/// request fails.
	/// </summary>
	public void GetJoinRequestList(Action on_end)
	{
		if (m_search_result != null)
		{
			on_end?.Invoke();
			return;
		}
		m_Connector.Request(GameGuildGetSentJoinRequestListRequest.Create(), (success, response) =>
		{
			if (this == null)
			{
				return;
			}
			if (success)
			{
				m_search_result = ((GameGuildGetSentJoinRequestListResponse)response).guild_data ?? new SvGuildSearchResult[0];
				CreateCells();
			}
			on_end?.Invoke();
		}, false, true, Guild.GuildErrorHandler);
	}

	public void ClearSearchResult()
	{
		m_search_result = null;
	}

	public void SetInfoActive(bool is_active)
	{
		m_info.SetActive(is_active);
	}

	/// <summary>
	/// Takes a cancelled request's row out of the list.
	/// </summary>
	public void DeleteRequestCell(GameObject cell)
	{
		int index = m_cells.IndexOf(cell);
		if (index < 0)
		{
			return;
		}
		m_cells.RemoveAt(index);
		List<SvGuildSearchResult> results = new List<SvGuildSearchResult>(m_search_result);
		results.RemoveAt(index);
		m_search_result = results.ToArray();
		Destroy(cell);
		m_grid.repositionNow = true;
	}

	/// <summary>
	/// Closes the join window that holds the list (the player's guild standing has changed).
	/// </summary>
	public void CloseJoinWindow()
	{
		GuildJoinWindow window = NGUITools.FindInParents<GuildJoinWindow>(gameObject);
		if (window != null)
		{
			window.Close();
		}
		Guild.Check();
	}

	private void CreateCells()
	{
		foreach (GameObject cell in m_cells)
		{
			Destroy(cell);
		}
		m_cells.Clear();
		foreach (SvGuildSearchResult result in m_search_result)
		{
			GameObject cell = (GameObject)Instantiate(m_cell_prefab);
			cell.transform.parent = m_grid.transform;
			cell.transform.localPosition = Vector3.zero;
			cell.transform.localScale = Vector3.one;
			cell.GetComponent<GuildJoinRequestCell>().SetJoinRequestCell(this, result);
			m_cells.Add(cell);
		}
		m_grid.repositionNow = true;
	}
}
