/*
 * Runs the post-season sequence for PvP or GA leagues. Check_PvP or Check_GA gate on feature
 * flags, tutorials and a pending-result flag, then request the league result from the server. On
 * success, Start chains the UI steps: a rank-change animation if the league changed, otherwise an
 * end dialog when there is a reward. The present box follows, then the new-season start dialog and
 * the reward overview window. A CommonArg instance carries the type, result and rank direction
 * through every callback. IsDone is reset by each check and set true only when the start dialog is
 * cancelled or the overview window closes.
 */
using System;
using UnityEngine;

/// <summary>
/// PvP/GAのランキング結果確認
/// </summary>
public class LeagueRankingResult
{
	/// <summary>
	/// Holds the per-run state shared by the callbacks. result stays null until the server
	/// responds, so members that read it may only be used after that.
	/// </summary>
	private class CommonArg
	{
		public League.Type league_type;
		public LeagueRankingResultDirection.State rank_state;
		public SvLeagueResult result;

		public int RequestLeagueType
		{
			get
			{
				return LeagueUtil.GetRequestLeagueType(league_type);
			}
		}

		public int LastRank
		{
			get
			{
				return result.before.rank;
			}
		}

		public string LeagueEndDialog_Title
		{
			get
			{
				return string.Format(Localization.Get("LEAGUE_END_DIALOG_TITLE"), LeagueTypeName);
			}
		}

		public string LeagueEndDialog_Context
		{
			get
			{
				return string.Format(Localization.Get("LEAGUE_END_DIALOG_CONTEXT"), LeagueTypeName, LastRank);
			}
		}

		public string LeagueStartDialog_Title
		{
			get
			{
				return string.Format(Localization.Get("LEAGUE_START_DIALOG_TITLE"), LeagueTypeName);
			}
		}

		public string LeagueStartDialog_Context
		{
			get
			{
				// Fills in the new season's start and end times.
				return string.Format(Localization.Get("LEAGUE_START_DIALOG_CONTEXT"), LeagueTypeName, TimeUtil.GetDateTime(result.start, true), TimeUtil.GetDateTime(result.end, true));
			}
		}

		/// <summary>
		/// ランクが変化しているかチェック
		/// </summary>
		public bool IsChangedRank()
		{
			// 登録がない = 参加してない
			var before = result.before;
			// A lower league_id after the season counts as a rise: league 3 to 2 sets RankUP, and
			// 2 to 3 sets RankDown. rank_state is written here as a side effect, and the direction
			// window relies on it.
			var after = result.after;
			if (before == null) return false;  // 本来はここには来ない
			// IDが同じならランクは同じ
			if (before.league_id == after.league_id) return false;

			// ランク判定
			rank_state = (before.league_id > after.league_id) ?
				LeagueRankingResultDirection.State.RankUP : LeagueRankingResultDirection.State.RankDown;

			// ランク変化あり
			return true;
		}

		/// <summary>
		/// 報酬を取得したかチェック
		/// </summary>
		public bool IsGotReward()
		{
			// Returns true only when some reward item has a category above zero. A null reward,
			// null items or all zero categories give false; categories 0, 0, 3 give true at the
			// third item.
			if (result.reward == null) return false;
			if (result.reward.items != null)
			{
				for( int i=0; i<result.reward.items.Length; ++i ){
					if (result.reward.items[i].category > 0)
					{
						return true;
					}
				}
			}
			
			return false;
		}

		private string LeagueTypeName
		{
			get
			{
				// Any type other than PvP is named as GA.
				return (league_type == League.Type.PvP) ? Localization.Get("LEAGUE_PVP") : Localization.Get("LEAGUE_GA");
			}
		}
	}

	/// <summary>
	/// リーグ行進可能フラグ
	/// </summary>
	public static bool IsDone { get; private set; }

	/// <summary>
	/// PvPランキング結果をチェックする
	/// チュートリアル・GameFunctionが無効ならスキップさせる
	/// </summary>
	/// <returns>TRUE=OpenLeagueRankDirectionで弾く / FALSE=通る</returns>
	public static bool Check_PvP()
	{
		// Reset on every check so that callers waiting on IsDone do not see an earlier run's
		// completion.
		IsDone = false;

		// チュートリアルが終わってない・無効だったら弾く
		if (!TutorialManager.IsIntroDone) return false;

		// PvPが無効なら弾く
		if (!GameFunction.IsEnabled(GameFunction.EnableType.PVP)) return false;

		// LEAGUE_PVPが無効なら弾く(500番)
		if (!GameFunction.IsEnabled(GameFunction.EnableType.LEAGUE_PVP)) return false;

		// TutorialManager.IsIngameTutorialDone( TutorialIngameDef.MAP_PvP ) は対戦選択画面でチェックされる
		if (!TutorialManager.IsIngameTutorialDone( TutorialIngameDef.MAP_PvP )) return false;

		var league_type = League.Type.PvP;
		// The request is sent only when the user is entered in a league and a result check is
		// pending. A true return tells the caller the sequence has started.
		var is_dialog = ExistResult(league_type);
		// ダイアログフラグを満たしてた場合はAPI発射
		if (is_dialog)
		{
			// 共通部を作る
			var arg = CreateCommonArgData(league_type);

			// 取得後はOpenLeagueRankDirection
			GetLeagueResult(arg);
		}
		return is_dialog;
	}

	/// <summary>
	/// GAランキング結果をチェックする
	/// チュートリアル・GameFunctionが無効ならスキップさせる
	/// </summary>
	/// <returns>TRUE=OpenLeagueRankDirectionで弾く / FALSE=通る</returns>
	public static bool Check_GA()
	{
		// The GA gate checks its flags and the defense-setting tutorial, but not the intro
		// tutorial that the PvP check requires.
		IsDone = false;
		// GAが無効なら弾く.
		if (!GameFunction.IsEnabled(GameFunction.EnableType.GA)) return false;

		// LEAGUE_GAが無効なら弾く(501番).
		if (!GameFunction.IsEnabled(GameFunction.EnableType.LEAGUE_GA)) return false;

		// チュートリアル「防衛設定」を見るまでは弾く.
		if (!TutorialManager.IsIngameTutorialDone(TutorialIngameDef.SIM_GADefenseSetting)) return false;

		var league_type = League.Type.GA;
		var is_dialog = ExistResult(league_type);
		// ダイアログフラグを満たしてた場合はAPI発射
		if (is_dialog)
		{
			IsDone = false;
			// 共通部を作る
			var arg = CreateCommonArgData(league_type);

			// 取得後はOpenLeagueRankDirection
			GetLeagueResult(arg);
		}
		return is_dialog;
	}

	/// <summary>
	/// リーグ結果があるかチェック
	/// </summary>
	private static bool ExistResult(League.Type league_type)
	{
		// ユーザーリーグ情報を取得.
		// 内部でlist_id不一致の場合はnullを返す設定がされているため、
		// そこでnullが返ってきている場合は対象IDの処理を弾くチェックが入っている。
		// 基本的にnullは来ないと思われるが、伝令漏れが有り得る可能性があるため。
		// また、current_league_idが存在しない場合はリーグに参加出来ていない状態である。
		var userLeagueData = (league_type == League.Type.PvP) ? UserDataManager.LeaguePvP : UserDataManager.LeagueGA;
		// True when the stored league data exists, its league_id counts as an entry, and its
		// check_result says a result still needs checking.
		return userLeagueData != null && LeagueUtil.IsEntry(userLeagueData.league_id) && LeagueUtil.IsNeedCheckRankingResult(userLeagueData.check_result);
	}

	/// <summary>
	/// result部以外はリーグランキングシステム自体の構造に関わるところもあるので再取得しておく
	/// </summary>
	private static CommonArg CreateCommonArgData(League.Type league_type)
	{
		CommonArg arg = new CommonArg();
		arg.league_type = league_type; // リーグ
		// RankUP is only a default. IsChangedRank overwrites it when the league changed, and when
		// it did not, no direction window reads it.
		arg.rank_state = LeagueRankingResultDirection.State.RankUP; // 今は

		return arg;
	}

	/// <summary>
	/// ランキング結果を取得
	/// </summary>
	private static void GetLeagueResult(CommonArg arg)
	{
		var connect = new ConnectBase();
		// The request is asynchronous, so the check methods return before any dialog appears. On
		// failure the callback does nothing more and IsDone stays false.
		connect.Request( GameGetLeagueResultRequest.Create( arg.RequestLeagueType ),
			(bool success, ServerWebResponse resp) =>
			{
				if( success )
				{
					var response = (GameGetLeagueResultResponse)resp;
					// Stored on the shared arg so that every later step can read before, after and
					// reward.
					arg.result = response.result;

					// チェック結果を更新.
					if( arg.league_type == League.Type.PvP )
						UserDataManager.LeaguePvP.check_result = 0;
					else 
						UserDataManager.LeagueGA.check_result = 0;

					Start(arg);
				}
			} );
	}

	/// <summary>
	/// 演出開始
	/// </summary>
	private static void Start(CommonArg arg)
	{
		// ランクが変わったか
		var is_change = arg.IsChangedRank();
		// A changed league plays the direction animation, whose buttons lead on to the present box
		// or the start dialog. An unchanged league goes to the reward check.
		if (is_change)
		{
			OpenLeagueRankDirection(arg);
		}
		else
		{
			CheckGotReward(arg);
		}
	}

	/// <summary>
	/// ランクが変化しているかチェック
	/// </summary>
	private static bool IsChangedRank(CommonArg arg)
	{
		// Performs the same check as CommonArg.IsChangedRank and writes rank_state into arg.
		var before = arg.result.before;
		var after = arg.result.after;
		if (before == null) return false;
		// IDが同じならランクは同じ
		if (before.league_id == after.league_id) return false;

		// ランク判定
		arg.rank_state = (before.league_id > after.league_id) ?
			LeagueRankingResultDirection.State.RankUP : LeagueRankingResultDirection.State.RankDown;

		return true;
	}

	/// <summary>
	/// 演出の再生
	/// </summary>
	private static void OpenLeagueRankDirection(CommonArg arg)
	{
		// IsGotReward decides whether the direction window's present-box button is enabled.
		var direction = LeagueRankingResultDirection.Create(arg.league_type, arg.rank_state, arg.result, arg.IsGotReward());
		// 演出終了→報酬未取得なら開始ダイアログ
		direction.eventClosed += () =>
		{
			// Both exits of the animation reach the start dialog; the present-box path gets there
			// only after the present box window closes.
			OpenStartLeagueDialog(arg);
		};
		// 演出終了→報酬取得開始→ウィンドウ開く→終わったら終了ダイアログ
		direction.eventPresentBox += () =>
		{
			OpenPresentBoxWindow(arg);
		};
		// アニメーション開始
		direction.Start();
	}

	/// <summary>
	/// 終了ダイアログチェック
	/// </summary>
	private static void CheckGotReward(CommonArg arg)
	{
		// Reached only when the league did not change.
		var got_reward = arg.IsGotReward();
		if (got_reward)
		{
			OpenEndLeagueDialog(arg);
		}
		else
		{
			OpenStartLeagueDialog(arg);
		}
	}

	/// <summary>
	/// 終了ダイアログ
	/// </summary>
	private static void OpenEndLeagueDialog(CommonArg arg)
	{
		// OK is labelled to take the reward. Any other reply skips the present box but still shows
		// the start dialog.
		var dialog_data = new UIDialogData(arg.LeagueEndDialog_Title, arg.LeagueEndDialog_Context, DialogBase.Type.Confirm, Localization.Get("LEAGUE_RESULT_BTN_REWARD"), null);
		Action<WindowResponse.Reply> reply_action = reply =>
		{
			// はいなら報酬ウィンドウ.
			if (reply == WindowResponse.Reply.OK)
			{
				OpenPresentBoxWindow(arg);
			}
			else
			{
				OpenStartLeagueDialog(arg);
			}
		};

		DialogMessage.Open(dialog_data, null, reply_action);
	}

	/// <summary>
	/// 報酬受け取りウィンドウ
	/// </summary>
	private static void OpenPresentBoxWindow(CommonArg arg)
	{
		// However the present box is used, closing it continues to the start dialog.
		var window = PresentBoxWindow.CreateAndOpen();
		window.ClosedDelegate += () =>
		{
			OpenStartLeagueDialog(arg);
		};
	}

	/// <summary>
	/// 開始ダイアログ
	/// </summary>
	private static void OpenStartLeagueDialog(CommonArg arg)
	{
		// OK opens the reward overview window; any other reply marks the sequence done at once.
		var dialog_data = new UIDialogData(arg.LeagueStartDialog_Title, arg.LeagueStartDialog_Context, DialogBase.Type.Confirm, Localization.Get("LEAGUE_START_DIALOG_BUTTON"), null);
		Action<WindowResponse.Reply> reply_action = reply =>
		{
			// はいなら報酬紹介ウィンドウ.
			if (reply == WindowResponse.Reply.OK)
			{
				OpenLeagueRankingReward(arg);
			}
			// キャンセルなら処理終わり
			else
			{
				IsDone = true;
			}
		};

		DialogMessage.Open(dialog_data, null, reply_action);
	}

	/// <summary>
	/// 報酬紹介ウィンドウ
	/// </summary>
	private static void OpenLeagueRankingReward(CommonArg arg)
	{
		// Opens the ranking window only as a reward overview, with ranking mode, the battle button
		// and league switching disabled.
		var param = new LeagueRankingWindow.StartParam();
		param.RankingMode = false;
		param.BattleButtonActive = false;
		param.LeagueChangeButtonEnable = false;

		var window = LeagueRankingWindow.Create(arg.league_type, param, PANEL_TYPE.UI_DIALOG);

		// フレンドボタンが押された時の処理.
		window.eventVisitFriend += () =>
		{
			// A friend visit from here stops DialogInsertionManager's insertion and does not set
			// IsDone.
			DialogInsertionManager.Instance.StopInsertion();
		};

		// ウィンドウを閉じたときの処理.
		window.eventClose += () =>
		{
			// Closing the overview is the normal end of the sequence.
			IsDone = true;
		};
	}
}
