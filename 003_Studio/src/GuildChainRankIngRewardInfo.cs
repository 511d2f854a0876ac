/*
 * Shows the guild chain ranking result once, using the reward info that Guild caches, after the
 * intro tutorial is done and the guild feature is enabled. A rank above 0 opens a dialog whose
 * text depends on whether reward items exist. The cached info is then cleared, so later checks
 * return false until new data arrives. IsDone tells callers whether the check has finished.
 */
using System;

public class GuildChainRankingRewardInfo
{
	private static ConnectBase m_Connector = new ConnectBase();

	public static bool IsDone{ get; private set; }

	/// <summary>
	/// Returns true only when a dialog was opened. The early returns leave IsDone at its previous
	/// value; otherwise it ends true in both branches.
	/// </summary>
	public static bool Check()
	{
		if( ! TutorialManager.IsIntroDone )
		{
			return false;
		}
		
		if ( ! GameFunction.IsEnabled( GameFunction.EnableType.GUILD ) )
		{
			return false;
		}
			
		IsDone = false;
		bool needCheck = NeedCheck();
		if (needCheck)
			OpenRewardDialog();
		else
			IsDone = true;

		return needCheck;
	}

	private static bool NeedCheck()
	{
		if( Guild.GuildChainRewardData != null && Guild.GuildChainRewardData.rank > 0 )
		{
			return true;
		}

		return false;
	}

	// 報酬ダイアログ
	private static void OpenRewardDialog()
	{
		IsDone = true;

		// 順位
		int rank = Guild.GuildChainRewardData.rank;
		// ボーナス
		SvItemData[] bonus = null;
		if( Guild.GuildChainRewardData.reward != null && Guild.GuildChainRewardData.reward.items != null && Guild.GuildChainRewardData.reward.items.Length > 0 )
		{
			bonus = Guild.GuildChainRewardData.reward.items;
		}

		if( bonus != null )
		{
			UIDialogData dialog_data = new UIDialogData (	"RANKING_GUILD_CHAIN_END_DIALOG_TITLE",
			                                              string.Format(Localization.Get("RANKING_GUILD_CHAIN_END_DIALOG_CONTEXT"), rank ),
			                                              DialogBase.Type.Confirm,
			                                              "RANKING_GUILD_CHAIN_END_DIALOG_BUTTON", string.Empty );
			
			DialogMessage.Open( dialog_data, null, delegate( WindowResponse.Reply reply )
			{
				// With reward items, confirming opens the present box window.
				if( reply == WindowResponse.Reply.YES )
				{
					PresentBoxWindow.CreateAndOpen();
				}
			}, true,UIAnchor.Side.Center,PANEL_TYPE.UI_DIALOG, true );
		}
		else
		{
			// 報酬はアイテムと要素数が違うと処理が大変になるので、違う文言のダイアログ
			UIDialogData dialog_data = new UIDialogData (	"RANKING_GUILD_CHAIN_END_DIALOG_TITLE",
			                                              string.Format(Localization.Get("RANKING_GUILD_CHAIN_END_DIALOG_CONTEXT_NON_REWARD"), rank ),
			                                              DialogBase.Type.Confirm,
			                                              "RANKING_GUILD_CHAIN_END_DIALOG_BUTTON_NON_REWARD", string.Empty );
			
			// Without items the dialog has no reply callback.
			DialogMessage.Open( dialog_data, null, null, true,UIAnchor.Side.Center,PANEL_TYPE.UI_DIALOG, true );
		}
		
		Guild.ClearGuildChainRewardData();
	}
}
