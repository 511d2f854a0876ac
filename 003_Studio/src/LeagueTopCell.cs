/*
 * Shows one league summary panel, PVP or the other arena, on the battle select screen. Awake
 * blanks every label and hides every info part. Set then turns on the entered-league part or the
 * not-entered part, depending on the menu's open state and league id, and fills the league's name,
 * icon, points, block, rank, capacity and rank-up or rank-down counts. Finally it passes the
 * inverse of the aggregating state to every lock component.
 */
using UnityEngine;

/// <summary>
/// トップ画面ごとの切り替えを行うクラス 
/// </summary>
public class LeagueTopCell : MonoBehaviour
{
	/// <summary>
	/// キャプションテキスト
	/// </summary>
	public UILabel m_caption;

	/// <summary>
	/// リーグアイコン
	/// </summary>
	public UISprite m_league_icon;

	/// <summary>
	/// リーグ名
	/// </summary>
	public UILabel m_league_name;

	/// <summary>
	/// ブロック名
	/// </summary>
	public UILabel m_block_name;

	/// <summary>
	/// ブロック名のサフィックス
	/// </summary>
	public GameObject m_block_suffix;

	/// <summary>
	/// ランクテキスト
	/// </summary>
	public UILabel m_rank;

	/// <summary>
	/// 定員数
	/// </summary>
	public UILabel m_capacity;

	/// <summary>
	/// ポイント
	/// </summary>
	public UILabel m_point;

	/// <summary>
	/// ランクステータス
	/// </summary>
	public UILabel m_rank_status;

	/// <summary>
	/// ランクアップルート
	/// </summary>
	public GameObject m_rank_up_root;

	/// <summary>
	/// ランクダウンルート
	/// </summary>
	public GameObject m_rank_down_root;

	/// <summary>
	/// ランクアップテキスト 
	/// </summary>
	public UILabel m_rank_up;

	/// <summary>
	/// ランクダウンテキスト 
	/// </summary>
	public UILabel m_rank_down;

	/// <summary>
	/// 情報ルート
	/// </summary>
	public GameObject[] m_info_parts;

	/// <summary>
	/// ボタンの集約状態に対するロックコンポーネント 
	/// </summary>
	public UIButtonLock_League[] m_league_locks;

	/// <summary>
	/// ルートの種類
	/// </summary>
	private enum PartsType
	{
		/// <summary>
		/// These values index m_info_parts, so the parts array must be ordered ENTRY first, then
		/// NOT_ENTRY.
		/// </summary>
		ENTRY,
		NOT_ENTRY,
		MAX,
	}

	private void Awake()
	{
		// Blanking the labels at startup keeps prefab placeholder text from showing before Set
		// runs, or at all when Set returns early.
		m_caption.text = string.Empty;
		m_league_name.text = string.Empty;
		m_block_name.text = string.Empty;
		m_rank.text = string.Empty;
		m_capacity.text = string.Empty;
		m_point.text = string.Empty;
		m_rank_status.text = string.Empty;
		m_rank_up.text = string.Empty;
		m_rank_down.text = string.Empty;

		for (var i = 0; i < m_info_parts.Length; ++i)
		{
			m_info_parts[i].SetActive(false);
		}
	}

	/// <summary>
	/// 情報を設定
	/// </summary>
	public void Set(SvLeagueMenu menu, int deco_point)
	{
		// A null menu or null league leaves the cleared Awake state, including an empty caption
		// and every info part hidden.
		if (menu == null)
		{
			return;
		}

		if (menu.league == null)
		{
			return;
		}

		// キャプションは開いているかに関わらずセット 
		m_caption.text = menu.caption;

		// 集約中かどうか
		var is_aggregate = LeagueUtil.IsAggregating(menu.open_state);

		// 集約中はリーグ情報の処理をしない
		if (!is_aggregate && LeagueUtil.IsEntry(menu.league.league_id))
		{
			// エントリー済みのリーグ情報を配置 
			m_info_parts[(int)PartsType.ENTRY].SetActive(true);

			// リーグアイコンの設定
			m_league_icon.spriteName = LeagueUtil.GetLeagueIconSprite(menu.league.league_id);

			// リーグ名
			m_league_name.text = LeagueUtil.GetLeagueName(menu.league.league_id);

			// ポイント情報
			m_point.text = LeagueUtil.GetPointText(deco_point);

			// ブロック名
			var block_text = menu.league.block_name;
			m_block_name.text = block_text;
			// The block suffix shows only when there is a block name, so an empty block leaves no
			// dangling suffix.
			m_block_suffix.gameObject.SetActive(!string.IsNullOrEmpty(block_text));

			// ランク
			var rank_text = (menu.league.rank <= 0) ? Localization.Get("LEAGUE_RANK_OUT") : menu.league.rank.ToString();
			m_rank.text = rank_text;

			// 定員
			m_capacity.text = string.Format(Localization.Get("LEAGUE_SELECT_CAPACITY"), menu.league.capacity);

			// ランクステータス
			var rank_status_text = LeagueUtil.GetRankStatusText(menu.league.rank_status);
			m_rank_status.text = rank_status_text;

			// ランクアップ
			var rank_up = menu.rank_up_num;
			m_rank_up.text = string.Format(Localization.Get("LEAGUE_SELECT_RANK_UP_NUM"), rank_up);
			// Each root shows only for a count above 0. The text is still set when the count is 0.
			m_rank_up_root.gameObject.SetActive(rank_up > 0);

			// ランクダウン
			var rank_down = menu.rank_down_num;
			m_rank_down.text = string.Format(Localization.Get("LEAGUE_SELECT_RANK_DOWN_NUM"), rank_down);
			m_rank_down_root.gameObject.SetActive(rank_down > 0);
		}
		else
		{
			m_info_parts[(int)PartsType.NOT_ENTRY].SetActive(true);
		}

		// システム開放ロックコンポーネントの設定
		var lock_flg = !is_aggregate;
		for (var i = 0; i < m_league_locks.Length; ++i)
		{
			m_league_locks[i].LockAggregate(lock_flg);
		}
	}
}
