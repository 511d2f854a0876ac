using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The players who wait for the guild's answer to their join request, one GuildPendingMemberCell
/// each; the leader and sub-leaders accept or reject them from the cells.
/// </summary>
public class GuildPendingMemberList : MonoBehaviour
{
	[SerializeField]
	private GameObject m_cell_prefab;

	[SerializeField]
	private UIGrid m_grid;

	/// <summary>
	/// Cells by the index they were given; a cell taken out leaves its slot null, so the indices
	/// the other cells hold stay right.
	/// </summary>
	private List<GuildPendingMemberCell> m_cells = new List<GuildPendingMemberCell>();

	private ConnectBase m_Connector = new ConnectBase();

	public void GetPendingMemberList()
	{
		m_Connector.Request(GameGuildGetJoinRequestListRequest.Create(Guild.GuildData.guild_id), (success, response) =>
		{
			if (this == null || !success)
			{
				return;
			}
			CreateCells(((GameGuildGetJoinRequestListResponse)response).members ?? new SvGuildMember[0]);
		}, false, true, Guild.GuildErrorHandler);
	}

	public void SetActive(bool is_active)
	{
		gameObject.SetActive(is_active);
	}

	/// <summary>
	/// True when the guild has no room for one more member.
	/// </summary>
	public bool IsFullMember()
	{
		SvGuildData data = Guild.GuildData;
		return data.guild_member.Length >= data.guild_header.max_member_num;
	}

	public void DeletePendingMemberCell(int index)
	{
		GuildPendingMemberCell cell = m_cells[index];
		if (cell == null)
		{
			return;
		}
		m_cells[index] = null;
		cell.Dispose();
		Destroy(cell.gameObject);
		m_grid.repositionNow = true;
	}

	private void CreateCells(SvGuildMember[] members)
	{
		for (int i = 0; i < m_cells.Count; i++)
		{
			DeletePendingMemberCell(i);
		}
		m_cells.Clear();
		for (int i = 0; i < members.Length; i++)
		{
			GameObject go = (GameObject)Instantiate(m_cell_prefab);
			go.transform.parent = m_grid.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			GuildPendingMemberCell cell = go.GetComponent<GuildPendingMemberCell>();
			cell.SetPendingMemberCell(members[i], Guild.MyGuildMemberData, this, i);
			m_cells.Add(cell);
		}
		m_grid.repositionNow = true;
	}
}
