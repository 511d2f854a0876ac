/*
 * Handles map and HUD input for the guild-battle screen and remembers the last window it opened,
 * so CloseAllWindow can close it. A location click does nothing for a player without a guild and
 * opens defense settings for a location held by the player's guild. For any other location it
 * either shows a message or starts sortie selection for a chain battle. HUD buttons open help, the
 * battle log, chat, ranking or guild screens, or change the scene.
 */
using UnityEngine;

public class GvgUIFacade : IGvGMapObserver {
	private IClosable current_window = null;

	public void NotifyClick_Location(GvGSymbol location) {
		if (UserDataManager.UserGuildData.guild_id == 0) {
			// ギルド未所属
			return;
		}
		if (UserDataManager.UserGuildData.guild_id == location.LocationData.guild_id) {
			// ディフェンス設定
			current_window = GvGDefenseSettingWindow.Open(location.LocationData.location_id, null).m_window;
		}
		else {
			// In phase 1 only a message is shown, and no battle starts.
			if (((GvGMain)SceneObject.Instance).GvGData.PhaseId == 1) {
				SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("GVG_LOCATION_PROVISION_PHASE"));
			}
			else {
				// 応戦
				int sortie_num = (int)BaseDataManager.GetDefineData(DefineDataType.GUILD_GVG_SORTIE_MAX);
				// A define value of zero or less falls back to 5 sortie slots.
				if( sortie_num <= 0) {
					sortie_num = 5;
				}
				// The chain-battle flag and the location are stored in the shared start data
				// before sortie selection opens, and StartGvGBattle is passed as its callback.
				GameWork.s_map_start_data.m_is_gvg_chain_battle = true;
				GameWork.s_map_start_data.m_gvg_location = location.LocationData.location_id;
				BtlStart.SortieSelect(sortie_num, BtlStart.StartGvGBattle);
			}
		}
	}

	public void CloseAllWindow() {
		// Only the window stored last is closed. The scene change and the guild button never store
		// a window.
		if (this.current_window != null) {
			this.current_window.Close();
		}
	}

	public void OnHUDAction(GvGHUD.Action action) {
		if (action == GvGHUD.Action.HelpButton) {
			UIManager.BeginGroup("help");
			GameObject go = UIManager.Create(("Assets/Resources/Prefabs/Interfaces/Common/help_detail.prefab"),PANEL_TYPE.UI_DIALOG,UIAnchor.Side.Center);
			UIManager.EndGroup();
			GvGHelp help = go.GetComponent<GvGHelp>();
			// The help window is created inside the "help" UI group, and closing it clears that
			// group.
			help.eventClose = () =>{
				UIManager.ClearGroup("help");
			};
			this.current_window = help;
		}
		else if (action == GvGHUD.Action.AgitoButton) {
			SceneManager.ChangeScene("sim", SceneManager.Type.Object, true, true, true, true, true, true);
		}
		else if (action == GvGHUD.Action.LogButton) {
			// 戦闘ログ
			var log = GvGLogWindow.CreateAndOpenFullwindow();
			log.SetupBattleActionLog(-1, false);
			this.current_window = log;
		}
		else if (action == GvGHUD.Action.ChatButton) {
			this.current_window = SingletonBase<ChatViewController>.Instance.OpenChatLogWindow(ChatCategory.Alliance);
		}
		else if (action == GvGHUD.Action.RankingButton) {
			this.current_window = RankingWindow.OpenGuildRanking(GuildRankingCountTypeDef.GUILD_GVG_POINT, 0);
		}
		else if (action == GvGHUD.Action.GuildButton) {
			Guild.Check();
		}
	}
}
