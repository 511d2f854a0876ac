/*
 * Provides static helpers for league screens. They turn league ids into names, icon and background
 * sprite names and sort order, each with a fallback when the data row is missing. They test entry
 * and aggregating state from plain integers, and build localized text for level, rank, points,
 * block, time and rank status. Two builders place a hero icon under a transform and fill a UIGrid
 * with ship deck icons.
 */
using UnityEngine;

/// <summary>
/// リーグユーティリティクラス
/// </summary>
public static class LeagueUtil
{
	/// <summary>
	/// リーグIDを名前へ変換
	/// </summary>
	public static string GetLeagueName(int league_id)
	{
		// The name comes from BaseDataManager, while the icon, background and order come from the
		// ClLeagueData table. An unknown id gives an empty name.
		var data = BaseDataManager.GetLeagueData(league_id);
		if (data != null)
		{
			return data.name;
		}
		return string.Empty;
	}

	/// <summary>
	/// リーグIDをスプライト名へ変換
	/// </summary>
	public static string GetLeagueIconSprite(int league_id)
	{
		var data = DataTableManager.GetData<ClLeagueData>(league_id);
		if (data != null)
		{
			return data.icon_name;
		}

		// 無い時は初期値を返す
		return "league_icon_01";
	}

    /// <summary>
    /// リーグIDをスプライト名へ変換
    /// </summary>
    public static string GetLeagueBgSprite(int league_id)
    {
        var data = DataTableManager.GetData<ClLeagueData>(league_id);
        if (data != null)
        {
            return data.bg_name;
        }

        // 無い時は初期値を返す
        return "league_ornament_01";
    }

	/// <summary>
	/// リーグの種類からスプライト名へ変換
	/// </summary>
	public static string GetLeagueBgSpriteFixed(League.Type type)
	{
		return League.Define.FIXED_BG_SPRITE[(int)type];
	}

	/// <summary>
	/// リーグの種類からリクエストを送る時のタイプへ変換
	/// </summary>
	public static int GetRequestLeagueType(League.Type type)
	{
		// Every type other than PVP maps to the same request value.
		return type == League.Type.PVP ? 1 : 6;
	}

	/// <summary>
	/// オーダーを取得
	/// </summary>
	public static int GetLeagueOrder(int league_id)
	{
		var data = DataTableManager.GetData<ClLeagueData>(league_id);
		if (data != null)
		{
			return data.order;
		}
		// A missing league gets int.MaxValue, which compares above every real order value.
		return int.MaxValue;
	}

	/// <summary>
	/// ランキングの結果演出が必要かどうか
	/// </summary>
	public static bool IsNeedCheckRankingResult(int state)
	{
		return state == 1;
	}

	/// <summary>
	/// エントリーしているかどうか 
	/// </summary>
	public static bool IsEntry(int league_id)
	{
		// Any league id of 0 or below counts as not entered.
		return league_id > 0;
	}

	/// <summary>
	/// 集約中かどうか
	/// </summary>
	public static bool IsAggregating(SvUserLeagueData league_data)
	{
		// Missing user league data counts as not aggregating.
		if (league_data == null)
		{
			return false;
		}

		return IsAggregating(league_data.open_state);
	}

	/// <summary>
	/// 集約中かどうか 
	/// </summary>
	public static bool IsAggregating(int open_state)
	{
		// Only open_state 2 counts as aggregating.
		return open_state == 2;
	}

	/// <summary>
	/// 指定したリーグの集約中かどうか
	/// </summary>
	public static bool IsAggregating(League.Type league_type)
	{
		// タイプに適したリーグ情報を取得する
		if (league_type == League.Type.PVP)
		{
			// Every type other than PVP reads the GA user data.
			return IsAggregating(UserDataManager.LeaguePvP);
		}
		return IsAggregating(UserDataManager.LeagueGA);
	}

	/// <summary>
	/// Lv文字列生成
	/// </summary>
	public static string GetLvText(int lv)
	{
		return string.Format(Localization.Get("COMMON_PLAYER_PARAM_LEVEL"), lv);
	}

	/// <summary>
	/// ランク文字列 
	/// </summary>
	public static string GetRankText(int rank)
	{
		var text = string.Empty;
		// For example, rank 12 goes into the LEAGUE_RANK format, while 0 or -3 give the
		// out-of-rank text.
		if (rank > 0)
		{
			text = string.Format(Localization.Get("LEAGUE_RANK"), rank);
		}
		else
		{
			text = Localization.Get("LEAGUE_RANK_OUT");
		}

		return text;
	}

	/// <summary>
	/// 帰属なしの文字列
	/// </summary>
	public static string GetNotEntryText()
	{
		return Localization.Get("LEAGUE_NOT_BELONG");
	}

	/// <summary>
	/// ポイント値の整形
	/// </summary>
	public static string GetPointText(int point)
	{
		// Negative points are clamped, so -5 displays as 0.
		point = Mathf.Max(0, point);
		return string.Format(Localization.Get("LEAGUE_POINT"), point);
	}

	/// <summary>
	/// ブロック文字列の整形
	/// </summary>
	public static string GetBlockNameText(string block, bool wrap = false)
	{
		// A null or empty block gives an empty string, so callers can append the result
		// unconditionally.
		if (string.IsNullOrEmpty(block))
		{
			return string.Empty;
		}
		var language = wrap ? "LEAGUE_BLOCK_WRAP" : "LEAGUE_BLOCK";
		return string.Format(Localization.Get(language), block);
	}

	/// <summary>
	/// 時刻テキスト生成
	/// </summary>
	public static string GetTimeText(long time)
	{
		// A time of 0 or less is treated as no time recorded.
		if (time > 0)
		{
			return string.Format(Localization.Get("LEAGUE_TIME_FORMAT"), TimeUtil.GetDateTime(time, true));
		}
		return Localization.Get("LEAGUE_NO_TIME");
	}

	/// <summary>
	/// ランクステータスの文字列取得
	/// </summary>
	public static string GetRankStatusText(int rank_status)
	{
		var rank_text = Localization.Get("LEAGUE_RANK_STATUS_NONE");
		// Status 0 and any unlisted status both give the NONE text; only 1 and 2 change it.
		switch (rank_status)
		{
		case 0:
			{
				return Localization.Get("LEAGUE_RANK_STATUS_NONE");
			}
		case 1:
			{
				rank_text = Localization.Get("LEAGUE_RANK_STATUS_UP");
			}
			break;
		case 2:
			{
				rank_text = Localization.Get("LEAGUE_RANK_STATUS_DOWN");
			}
			break;
		}
		return rank_text;
    }

    /// <summary>
    /// HeroIcon生成
    /// </summary>
    public static HeroIcon CreateHeroIcon(Transform icon_root, SvLeagueRankingPlayer player)
    {
        var icon = HeroIcon.Create();
        icon.SetDepth(5);
        var outof_icon_transform = icon.transform;
        // The parent is set first, and then the local position, rotation and scale are reset so
        // the icon sits exactly at icon_root's origin.
        outof_icon_transform.parent = icon_root;
        outof_icon_transform.localPosition = Vector3.zero;
        outof_icon_transform.localRotation = Quaternion.identity;
        outof_icon_transform.localScale = Vector3.one;

        var hero_id = player.hero_id;
        // The awakened flag is computed once and used both to build the hero data and when setting
        // the icon.
        var is_awaken = HeroUtil.IsAwoken(player.hero_id);
        var data = HeroUtil.Convert2UserData(hero_id, player.hero_level, player.hero_rarity, 0, 0, is_awaken, player.hero_job_level);
        icon.SetHero(data, is_awaken, HeroUtil.GetEventSpecialPoint(hero_id), HeroUtil.GetEventSpecialExp(hero_id));

        return icon;
    }

	/// <summary>
	/// 艦のデッキアイコン生成
	/// </summary>
	public static void CreateHeroDeckOne(SvShipAllData[] party, UIGrid ui_grid)
	{
		// One icon is created per ship and added to the grid without clearing earlier children. An
		// empty party creates none but still requests a reposition.
		for (int i = 0; i < party.Length; ++i)
		{
			var ship_data = party[i];
			var deck_icon = ShipIcon.Create();
			deck_icon.SetShip(ship_data, false);
			deck_icon.SetHeroIcon();
			// The collider and button are switched off so the deck icons are display only.
			deck_icon.SetActiveCollider(false);
			deck_icon.gameObject.transform.parent = ui_grid.gameObject.transform;
			deck_icon.gameObject.transform.localScale = Vector3.one;
			deck_icon.gameObject.transform.localPosition = Vector3.zero;
			deck_icon.GetButton().enabled = false;
			deck_icon.SetDepth(5);
		}

		// Grid layout is deferred until the grid's next reposition, so every icon is in place
		// before it arranges them.
		ui_grid.repositionNow = true;
	}
}
