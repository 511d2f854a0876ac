using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the point shop boards on the scout prefab (the decoration point shop and the grand arena
/// shop, which ScoutMain runs in place of the scout): the shop's lineup as cards, each bought through
/// its info window for the shop's points.
/// </summary>
public abstract class PointShopUIBase : PubShopUIBase
{
	ConnectBase m_connector = new ConnectBase();

	/// <summary>The lineup entry of each card not yet bought.</summary>
	Dictionary<ScoutCell, SvUserPubShopItem> m_lineup = new Dictionary<ScoutCell, SvUserPubShopItem>();

	/// <summary>The shop whose lineup is asked for.</summary>
	protected abstract ScoutMain.ShopType Shop { get; }

	/// <summary>The points that the prices are in.</summary>
	protected abstract Scout.ReqResource Resource { get; }

	protected abstract Scout.IScoutItem NewItem(SvUserPubShopItem item);

	/// <summary>Buys the card that the window holds; finished is told whether it was bought.</summary>
	protected abstract void Purchase(DataContainerWindowBase window, Action<bool> finished);

	protected override IEnumerator Start()
	{
		yield return StartCoroutine(LoadBg());
		yield return StartCoroutine(base.Start());

		m_connector.Request(GameGetPointShopLineupRequest.Create((int)Shop), (success, response) =>
		{
			// Unity's == makes a board destroyed before the reply equal to null.
			if (success && this != null)
			{
				SetList(((GameGetPointShopLineupResponse)response).items);
			}
		});
	}

	void SetList(SvUserPubShopItem[] lineup)
	{
		foreach (var l in lineup)
		{
			var cell = CreateCell();
			AddToGrid(cell.gameObject);
			// A lineup_id of -1 marks a card already bought.
			if (l.lineup_id == -1)
			{
				cell.BuildCell_Purchased();
			}
			else
			{
				cell.BuildCell(NewItem(l));
				m_lineup[cell] = l;
			}
		}
		CalcBoardSize(m_cells.Count);
	}

	protected override void OnClicked_Cell(ScoutCell cell)
	{
		SvUserPubShopItem item;
		if (!m_lineup.TryGetValue(cell, out item))
		{
			return;
		}
		m_item_window.SetItem(item.item_type, item.item_id, item.item_num, true);
		DataContainerWindowBase.SetButtonText_Scout(m_item_window, cell.Category, Resource, item.price);
		m_item_window.eventWindowResponse = (reply, window) => Purchase(window, success =>
		{
			// The points left colour the prices of the other cards.
			foreach (var c in m_cells)
			{
				if (c.data != null)
				{
					c.ResetPrice();
				}
			}
		});
		m_item_window.Data = cell;
		m_current_opening_window = m_item_window;
		m_item_window.Open();
	}
}
