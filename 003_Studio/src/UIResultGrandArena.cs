/*
 * Builds the Grand Arena result screen on top of the round result base. Open(ga_result) stores the
 * server result, then the base Open calls the overridden SetContents. That override totals wins
 * and losses over every round played and fills the player's name, rank change and point labels
 * from the stored result. It also shows the trophies together and starts a coroutine that counts
 * the displayed rank from its old value to its new one. IsWin reports the overall outcome once
 * SetContents has run.
 */
using UnityEngine;
using System.Collections;

//============================================================
/// <summary>
/// グラブルリゾルトの対戦部分
/// </summary>
public class UIResultGrandArena : UIResultGrandArenaRound
{

	[SerializeField] private UILabel m_label_name;
	[SerializeField] private UILabel m_label_rank_num;
	[SerializeField] private UICustomLabel m_label_rank_up;
	[SerializeField] private UICustomLabel m_label_rank_point;
	[SerializeField] private UICustomLabel m_label_deco_point;
	[SerializeField] private Color m_rankup_color = Color.green;
	[SerializeField] private Color m_rankdown_color = Color.red;
	[SerializeField] private Color m_rankequal_color = Color.white;
	/// <summary>
	/// Length of the rank count-up in frames; the coroutine runs this many plus one steps, one per
	/// rendered frame.
	/// </summary>
	[SerializeField] private int m_rank_anim_play_frame = 0;
	[SerializeField] private AnimationCurve m_rank_anim_curve = null;
	[SerializeField] private UILeagueLabelWithIcon m_league = null;
	private SvGAResultData m_ga_result = null;
	private bool m_battle_win = false;

	//============================================================
	public bool IsWin { get { return this.m_battle_win; } }

	public void Open(SvGAResultData ga_result)
	{
		// This must be stored before the base Open runs, because Open calls SetContents, which
		// reads m_ga_result at once.
		this.m_ga_result = ga_result;
		this.Open();
	}

	protected override void SetContents()
	{
		var round = GameWork.s_btl_start_data.round;
		var winner_list = GameWork.s_btl_start_data.ga_win;

		int win, lose;
		this.CalcWinAndLoseCount(round, winner_list, out win, out lose);

		// A tie counts as not winning: 2 wins and 2 losses gives false.
		this.m_battle_win = (win > lose);

		this.SetPlayerInfo();
		this.SetTitle(this.m_battle_win);
		this.SetRoundText(win, lose);
		// A wait of 0 with forced animation makes every trophy up to the current round animate
		// together, unlike the base round screen.
		this.SetTrophy(round, winner_list, 0.0f, true);
		this.StartCoroutine(this.PlayRankUpAnimation(this.m_ga_result.my_rank_before, this.m_ga_result.my_rank));
	}

	//============================================================
	private void SetPlayerInfo()
	{
		var before_rank = this.m_ga_result.my_rank_before;
		var current_rank = this.m_ga_result.my_rank;

		var before_rp = this.m_ga_result.my_rank_point_before;
		var current_rp = this.m_ga_result.my_rank_point;

		var before_pp = this.m_ga_result.my_peridot_point_before;
		var current_pp = this.m_ga_result.my_peridot_point;

		// The rank label first shows the old rank, and PlayRankUpAnimation then moves it to the
		// new one.
		var rank_display_text = LeagueUtil.GetRankText(before_rank);

		string rank_diff_string = string.Empty;
		Color rank_diff_color = Color.white;

		// ランクが0以下の場合はランキングインを表示
		if (before_rank > 0)
		{
			// Lower rank numbers rank higher, so a before rank of 10 and a current rank of 7 takes
			// the "up" branch with a difference of 3.
			var diff_rank = Mathf.Abs(before_rank - current_rank);

			if (before_rank == current_rank)
			{
				rank_diff_string = Localization.Get("RESULT_PVP_RANK_EQUAL");
				rank_diff_color = this.m_rankequal_color;
			}
			else if (before_rank > current_rank)
			{
				rank_diff_string = string.Format(Localization.Get("RESULT_PVP_RANK_UP"), diff_rank);
				rank_diff_color = this.m_rankup_color;
			}
			else
			{
				rank_diff_string = string.Format(Localization.Get("RESULT_PVP_RANK_DOWN"), diff_rank);
				rank_diff_color = this.m_rankdown_color;
			}
		}
		else
		{
			rank_diff_string = string.Format("({0})", Localization.Get("RESULT_PVP_RANK_IN"));
			rank_diff_color = this.m_rankup_color;
		}

		this.m_label_name.text = UserDataManager.Param.name;
		this.m_label_rank_num.text = rank_display_text;
		this.m_label_rank_up.SetTagText(rank_diff_string);
		this.m_label_rank_up.color = rank_diff_color;
		this.m_label_rank_point.SetTagText(UIResultPvP.CreatePointText(before_rp, current_rp));
		this.m_label_deco_point.SetTagText(UIResultPvP.CreatePointText(before_pp, current_pp));
		this.m_league.SetLeagueData(League.Type.GA, UserDataManager.LeagueGA);
	}

	private IEnumerator PlayRankUpAnimation(int from, int to)
	{
		int frame = 0;

		// 未ランキングは9999999
		if (from < 1)
		{
			from = 9999999;
		}

		while (frame <= this.m_rank_anim_play_frame)
		{
			// Mathf.Lerp clamps its t to 0..1, and CeilToInt rounds toward the larger number. With
			// from 120, to 100, 10 frames and a linear curve, frame 5 shows 110 and frame 10 shows
			// 100.
			float ratio 		  = (float)frame / this.m_rank_anim_play_frame;
			float anim_curve_time = this.m_rank_anim_curve.Evaluate(ratio);
			int count 			  = Mathf.CeilToInt(Mathf.Lerp(from, to, anim_curve_time));

			this.m_label_rank_num.text = LeagueUtil.GetRankText(count);
			++frame;
			yield return null;
		}
	}
}
