using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the pub shop boards (scout, dockyard, the point shops): the background, a grid of ScoutCell cards built
/// from a lineup, and the info windows (item, hero, crew) that a clicked card opens.
/// </summary>
public abstract class PubShopUIBase : MonoBehaviour
{
	/// <summary>
	/// shop_type of a premium item: the shop it is sold in, numbered as ScoutMain.ShopType.
	/// </summary>
	public static class ShopType
	{
		public const int Scout = (int)ScoutMain.ShopType.Scout;
	}

	[SerializeField] protected UITexture m_bg;
	[SerializeField] protected UIGrid m_grid;
	[SerializeField] protected UIWidget m_board;
	[SerializeField] protected GameObject m_cell_prefab;

	protected List<ScoutCell> m_cells = new List<ScoutCell>();

	protected ItemInfoWindow m_item_window;
	protected ItemInfoWindow m_hero_window;
	protected CrewInfoWindow m_crew_window;

	/// <summary>
	/// The info window that the last clicked card opened.
	/// </summary>
	protected DataContainerWindowBase m_current_opening_window;

	/// <summary>
	/// File name of the board's background under the drama backgrounds: the pub's, where the gacha
	/// stands too.
	/// </summary>
	protected virtual string BG_NAME
	{
		get { return "bg_41.png"; }
	}

	/// <summary>
	/// Makes the info windows, closed until a card opens one.
	/// </summary>
	protected virtual IEnumerator Start()
	{
		m_item_window = ItemInfoWindow.Create(null, false, true);
		m_hero_window = ItemInfoWindow.Create(null, false, true);
		m_crew_window = CrewInfoWindow.Create();
		yield break;
	}

	protected IEnumerator LoadBg()
	{
		string bg_path = "Assets/Download/Textures/Drama/Bg/" + BG_NAME;
		IEnumerator itr = AssetBundleManager.WaitForLoad(bg_path, false);
		while (itr.MoveNext())
		{
			yield return null;
		}
		m_bg.mainTexture = ResourceLoader.Load(bg_path) as Texture2D;
	}

	/// <summary>
	/// A new card, kept in m_cells, whose click opens its info window (OnClicked_Cell).
	/// </summary>
	protected ScoutCell CreateCell()
	{
		GameObject go = (GameObject)SceneManager.Instantiate(m_cell_prefab);
		ScoutCell cell = go.GetComponent<ScoutCell>();
		cell.eventClicked += OnClicked_Cell;
		m_cells.Add(cell);
		return cell;
	}

	protected void AddToGrid(GameObject go)
	{
		m_grid.AddChild(go.transform);
		go.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Lays the cards out and sizes the board to the rows that count cards take.
	/// </summary>
	protected void CalcBoardSize(int count)
	{
		m_grid.Reposition();
		int per_line = Mathf.Max(1, m_grid.maxPerLine);
		int lines = (count + per_line - 1) / per_line;
		m_board.height = (int)(lines * m_grid.cellHeight);
	}

	/// <summary>
	/// Shows when the lineup is next renewed (refresh_unix_time, in seconds).
	/// </summary>
	protected void SetRefreshTime(UILabel label, long refresh_unix_time)
	{
		label.text = TimeUtil.Date2String(TimeUtil.GetDateTime(refresh_unix_time * 1000L, false), TimeUtil.DATE_TYPE.DATETIME);
	}

	protected void SetHeroInfoWindow(SvHeroData hero)
	{
		m_hero_window.SetItem(ItemDef.HERO, hero.id, 1, true);
	}

	protected abstract void OnClicked_Cell(ScoutCell cell);
}
