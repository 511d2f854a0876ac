/*
 * Builds the guild top screen: guild name, the guild's command text, the member list, and a tabbed
 * panel showing the player's own profile, the running events or the guild activity log. Open fills
 * each part and wires the button handlers, then EventInsert may leave a wait step in m_init_proc,
 * which every Exec call runs until the guild tutorial and any insertion dialogs are over. The log
 * tab asks the server once and keeps the result in m_active_log_list. Profile, command and mission
 * edits report back through EditClosed, SetCommand and the mission window's close delegate, which
 * redraw only the parts they touch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class GuildUI_Top : GuildUIContentBase
{
	[SerializeField]
	private UILabel m_guild_name;

	[SerializeField]
	private GameObject m_command_root_leader;

	[SerializeField]
	private UILabel m_command_title;

	[SerializeField]
	private UIMarqee m_command_marqee_leader;

	[SerializeField]
	private UIMarqee m_command_marqee_normal;

	[SerializeField]
	private GameObject m_command_edit_button;

	[SerializeField]
	private GuildTopMemberList m_member_list;

	[SerializeField]
	private GameObject m_profile_root;

	[SerializeField]
	private GameObject m_event_root;

	[SerializeField]
	private GameObject m_log_root;

	[SerializeField]
	private UIToggle m_profile_toggle;

	[SerializeField]
	private UIToggle m_event_toggle;

	[SerializeField]
	private UIToggle m_log_toggle;

	[SerializeField]
	private UILabel m_profile_label;

	[SerializeField]
	private UILabel m_event_label;

	[SerializeField]
	private UILabel m_log_label;

	[SerializeField]
	private GuildMemberProfile m_my_profile;

	[SerializeField]
	private GameObject m_prof_edit_button;

	[SerializeField]
	private UILabel m_prof_edit_label;

	[SerializeField]
	private UILabel m_ranking;

	[SerializeField]
	private UILabel m_contribution;

	[SerializeField]
	private UILabel m_event_info;

	[SerializeField]
	private UILabel m_event_button_label;

	[SerializeField]
	private GameObject m_event_button;

	[SerializeField]
	private GameObject m_guild_chain_button;

	[SerializeField]
	private UILabel m_guild_chain_label;

	[SerializeField]
	private UICustomLabel m_log_info;

	[SerializeField]
	private UIScrollView m_log_scroll_view;

	[SerializeField]
	private UIEventListener m_ranking_button;

	[SerializeField]
	private UIEventListener m_mission_button;

	private const string CHAIN_BUTTON_SPRITE_NAME = "guild_raid_button";

	private const string GVG_BUTTON_SPRITE_NAME = "gvg_button";

	private SortListGuildMember m_sort_list;

	private int m_sort_condition;

	/// <summary>
	/// Used only for the activity log request in GetLogInfo.
	/// </summary>
	private ConnectBase m_Connector = new ConnectBase();

	private string m_log_info_text;

	/// <summary>
	/// Cache of the last log response; an empty list means no log has arrived yet, so GetLogInfo
	/// asks the server again.
	/// </summary>
	private List<SvGuildActiveLog> m_active_log_list = new List<SvGuildActiveLog>();

	/// <summary>
	/// Exec calls Execute on it every time; EventInsert and the two wait methods set or clear its
	/// Func, and a null Func means nothing is pending.
	/// </summary>
	private Procedure m_init_proc = new Procedure();

	protected override string BGName
	{
		get
		{
			return "bg_64.png";
		}
	}

	protected override string CharaTexName
	{
		get
		{
			// Same lookup EditClosed repeats to swap the character texture after the player edits
			// their own profile.
			SvUserHeroData svUserHeroData = UserDataManager.Heroes[Guild.GuildData.uniq_hero_id];
			return HeroUtil.GetTexturePath(svUserHeroData.hero_id, CharacterData.CHARA_TEX_SIZE.L_SIZE);
		}
	}

	public static GuildUIContentBase Create()
	{
		// GetComponent returns null if the prefab root carries no GuildUIContentBase.
		GameObject original = (GameObject)ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Guild/guild_top_part.prefab");
		GameObject gameObject = UnityEngine.Object.Instantiate(original);
		return gameObject.GetComponent<GuildUIContentBase>();
	}

	public override void Exec()
	{
		base.Exec();
		this.m_init_proc.Execute();
	}

	public override void Open()
	{
		base.Open();
		// Setting up the toggles switches the log tab on, so the screen opens on the activity log.
		this.SetProfEvent();
		this.SetGuildInfo();
		this.SetEventButton();
		this.SetChainButton();
		// The member list must be filled before SetMyProfile asks it for the player's ranking.
		this.m_member_list.SetMemberList();
		this.m_member_list.m_EditClosed = new Action<int>(this.EditClosed);
		this.m_ranking_button.onClick = new UIEventListener.VoidDelegate(this.OnRankingButton);
		this.m_mission_button.onClick = new UIEventListener.VoidDelegate(this.OnMissionButton);
		// Runs last so tutorial and insertion dialogs appear over a fully built screen.
		this.EventInsert();
	}

	private void EventInsert()
	{
		TutorialManager.RequestIngameTutorial_Guild();
		// While the guild tutorial runs no insertion dialog is shown; WaitTutorialEnd polls and
		// calls this method again once it ends.
		if (TutorialManager.IsTutorial)
		{
			this.m_init_proc.Func = new Action(this.WaitTutorialEnd);
			return;
		}
		// Only these three dialog types are checked at the guild insertion place.
		SingletonBase<DialogInsertionManager>.Instance.EvalInsertion(InsertionPlaceDef.GUILD, new InsertionDialogType[]
		{
			InsertionDialogType.GuildChainRankingReward,
			InsertionDialogType.GuildGvGTermResult,
			InsertionDialogType.GuildGvGSeasonResult
		});
		// If the manager opened a dialog, Exec keeps polling until every dialog is closed.
		if (SingletonBase<DialogInsertionManager>.Instance.IsAnyDialogActive)
		{
			this.m_init_proc.Func = new Action(this.WaitForInsertionDialog);
		}
	}

	private void WaitTutorialEnd()
	{
		if (TutorialManager.IsTutorial)
		{
			return;
		}
		// Cleared before retrying so EventInsert can install the dialog wait step or leave nothing
		// pending.
		this.m_init_proc.Func = null;
		this.EventInsert();
	}

	private void WaitForInsertionDialog()
	{
		if (SingletonBase<DialogInsertionManager>.Instance.IsAnyDialogActive)
		{
			return;
		}
		// Clearing Func ends the wait; later Exec calls do nothing extra.
		this.m_init_proc.Func = null;
	}

	public override void Close()
	{
		// The sort popup belongs to the member list and is closed before the base class closes the
		// screen.
		this.m_member_list.MemberSortButton.CloseSortList();
		base.Close();
	}

	private void SetProfEvent()
	{
		this.m_profile_label.text = Localization.Get("GUILD_WINDOW_TOP_PROFILE");
		this.m_event_label.text = Localization.Get("GUILD_WINDOW_TOP_EVENT");
		this.m_log_label.text = Localization.Get("GUILD_WINDOW_TOP_LOG");
		// Each handler acts only when its own toggle becomes on, so switching tabs plays one sound
		// and runs one open method.
		EventDelegate.Add(this.m_profile_toggle.onChange, delegate
		{
			if (this.m_profile_toggle.value)
			{
				SeManager.PlaySelect();
				this.OpenMyProfile();
			}
		});
		EventDelegate.Add(this.m_event_toggle.onChange, delegate
		{
			if (this.m_event_toggle.value)
			{
				SeManager.PlaySelect();
				this.OpenEventInfo();
			}
		});
		EventDelegate.Add(this.m_log_toggle.onChange, delegate
		{
			if (this.m_log_toggle.value)
			{
				SeManager.PlaySelect();
				this.OpenLogInfo();
			}
		});
		this.m_log_toggle.value = true;
	}

	private void OpenMyProfile()
	{
		this.m_profile_root.SetActive(true);
		this.m_event_root.SetActive(false);
		this.m_log_root.SetActive(false);
		this.SetMyProfile();
	}

	private void SetMyProfile()
	{
		this.m_my_profile.Setup(Guild.MyGuildMemberData);
		this.m_prof_edit_label.text = Localization.Get("GUILD_WINDOW_TOP_EDIT");
		UIEventListener.Get(this.m_prof_edit_button).onClick = delegate(GameObject go)
		{
			GuildMemberProfileWindow.Open(Guild.MyGuildMemberData, new Action<int>(this.EditClosed));
		};
		this.m_contribution.text = Localization.Get("GUILD_WINDOW_TOP_CONTRIBUTION");
		// Needs SetMemberList from Open to have run, since the ranking comes from the member list.
		int ranking = this.m_member_list.GetRanking(0, Guild.MyGuildMemberData);
		this.m_ranking.text = string.Format(Localization.Get("GUILD_WINDOW_TOP_CONTRIBUTION_RANKING"), ranking);
	}

	/// <summary>
	/// Any id of zero or below, including the default -1, means nothing changed and does nothing.
	/// </summary>
	public void EditClosed(int change_user_id = -1)
	{
		if (change_user_id > 0)
		{
			this.m_member_list.UpdateCellInfo(change_user_id);
			// The player's own edit may change the lead hero, so the profile panel (if shown) and
			// the large character texture are redrawn.
			if (change_user_id == UserDataManager.UserID)
			{
				if (this.m_profile_root.activeSelf)
				{
					this.SetMyProfile();
				}
				SvUserHeroData svUserHeroData = UserDataManager.Heroes[Guild.GuildData.uniq_hero_id];
				string charaTex = HeroUtil.GetTexturePath(svUserHeroData.hero_id, CharacterData.CHARA_TEX_SIZE.L_SIZE);
				this.m_ui.SetCharaTex(charaTex);
			}
			else
			{
				// For another member the player's own cell and the command section are redrawn
				// too, since the command layout depends on the player's own roll_status.
				this.m_member_list.UpdateCellInfo(UserDataManager.UserID);
				this.SetCommand();
			}
		}
	}

	private void OpenEventInfo()
	{
		this.m_profile_root.SetActive(false);
		this.m_event_root.SetActive(true);
		this.m_log_root.SetActive(false);
		this.m_event_info.text = this.GetEvent();
	}

	private void SetEventButton()
	{
		this.m_event_button_label.text = Localization.Get("GUILD_WINDOW_TOP_MOVE_EVENT");
		// The button is shown only if the travel map is open when the screen opens.
		if (this.IsOpenTravelMap())
		{
			this.m_event_button.SetActive(true);
			UIEventListener.Get(this.m_event_button).onClick = delegate(GameObject go)
			{
				// Checked again on click because the campaign may end while the screen stays open;
				// then a message appears and the button hides.
				if (this.IsOpenTravelMap())
				{
					SeManager.PlaySelect();
					SceneManager.ChangeScene("travel_map", SceneManager.Type.Object, true, true, false, true, true, true, new KeyValuePair<string, object>[0]);
				}
				else
				{
					SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("GUILD_WINDOW_TOP_EVENT_TIME_UP"));
					this.m_event_button.SetActive(false);
				}
			};
		}
		else
		{
			this.m_event_button.SetActive(false);
		}
	}

	private bool IsOpenTravelMap()
	{
		SvCampaignData d;
		// True only when the area travel campaign exists, is valid, and the user already holds the
		// first area id of the map series named by the campaign's param1.
		if (CampaignUtil.HasCampaign(out d, CampaignTypeDef.AREA_TRAVEL_OPEN, 0, 0, 0))
		{
			if (CampaignUtil.IsCampaignValid(CampaignTypeDef.AREA_TRAVEL_OPEN))
			{
				MapSeries data = DataTableManager.GetData<MapSeries>(d.param1);
				int key = data.GetIds()[0];
				if (UserDataManager.Areas.ContainsKey(key))
				{
					return true;
				}
			}
		}
		return false;
	}

	private void SetChainButton()
	{
		// Hidden first, so it stays hidden when neither GvG nor guild chain applies; GvG is tried
		// first and wins over guild chain.
		this.m_guild_chain_button.SetActive(false);
		if (this.SetGvGButton())
		{
			return;
		}
		if (this.SetGuildChainButton())
		{
			return;
		}
	}

	private bool SetGuildChainButton()
	{
		SvCampaignData d;
		if (CampaignUtil.HasCampaign(out d, CampaignTypeDef.GUILD_CHAIN, 0, 0, 0) && CampaignUtil.IsCampaignValid(CampaignTypeDef.GUILD_CHAIN))
		{
			SvGuildChainData guildChainData = BaseDataManager.GetGuildChainData(d.param1);
			// The chain button appears only if the chain data exists and the user already has its
			// quest.
			if (guildChainData != null && UserDataManager.Quests.ContainsKey(guildChainData.quest_id))
			{
				this.m_guild_chain_button.SetActive(true);
				this.m_guild_chain_label.text = Localization.Get("GUILD_WINDOW_TOP_MOVE_CHAIN");
				this.SetBtnBg("guild_raid_button");
				UIEventListener.Get(this.m_guild_chain_button).onClick = delegate(GameObject go)
				{
					SeManager.PlaySelect();
					SvQuestData baseQuestByID = QuestUtil.GetBaseQuestByID(guildChainData.quest_id);
					// If no base quest is found the click only plays the sound.
					if (baseQuestByID != null)
					{
						QuestUtil.JumpFriendShareHub(baseQuestByID.area_id, baseQuestByID.position_id);
					}
				};
				return true;
			}
		}
		return false;
	}

	private bool SetGvGButton()
	{
		// The debug flag forces the GvG button regardless of phase; otherwise phases 1 to 3 allow
		// it.
		if (Guild.s_debug_mode_gvg || this.CanGvG())
		{
			this.m_guild_chain_button.SetActive(true);
			this.m_guild_chain_label.text = Localization.Get("GUILD_WINDOW_TOP_MOVE_GVG");
			this.SetBtnBg("gvg_button");
			UIEventListener.Get(this.m_guild_chain_button).onClick = delegate(GameObject go)
			{
				SeManager.PlaySelect();
				SceneManager.ChangeScene("gvg", SceneManager.Type.Object, false, true, false, true, true, true, new KeyValuePair<string, object>[0]);
			};
			return true;
		}
		return false;
	}

	private bool CanGvG()
	{
		return Guild.GvGPhase == 1 || Guild.GvGPhase == 2 || Guild.GvGPhase == 3;
	}

	private void SetBtnBg(string bg_name)
	{
		// GetComponentsInChildren includes the button object itself; only the first UIButton found
		// with a non-empty normal sprite is changed.
		UIButton[] componentsInChildren = this.m_guild_chain_button.GetComponentsInChildren<UIButton>();
		foreach (UIButton uIButton in componentsInChildren)
		{
			if (!string.IsNullOrEmpty(uIButton.normalSprite))
			{
				uIButton.normalSprite = bg_name;
				break;
			}
		}
	}

	private string GetEvent()
	{
		string text = string.Empty;
		List<string> list = new List<string>();
		list.AddRange(this.GetMission());
		list.AddRange(this.GetCampaign());
		// Missions come first, then campaigns, with a blank line between entries: entries A and B
		// give "A\n\nB".
		foreach (string current in list)
		{
			if (text != string.Empty)
			{
				text += "\n\n";
			}
			text += current;
		}
		// With no running mission or campaign, a localized no-mission text is shown instead.
		if (text == string.Empty)
		{
			text = Localization.Get("GUILD_WINDOW_TOP_NO_MISSION");
		}
		return text;
	}

	private List<string> GetMission()
	{
		List<string> list = new List<string>();
		using (List<SvCampaignData>.Enumerator enumerator = UserDataManager.Campaign.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SvCampaignData current = enumerator.Current;
				// Only campaigns flagged as guild commands count as missions.
				if (current.is_guild_cmd == 1)
				{
					// Time left is end minus now: end 1000 and now 400 give 600 for the time-left
					// message; entries at 0 or below have ended and are skipped.
					long num = current.end - TimeManager.CurrentTime;
					if (num > 0L)
					{
						list.Add(string.Format(Localization.Get("GUILD_WINDOW_TOP_MISSION_STYLE"), current.text, CommonUtil.GetTimeLeftMessage(num)));
					}
				}
			}
		}
		return list;
	}

	private List<string> GetCampaign()
	{
		List<string> list = new List<string>();
		// Same time-left rule as GetMission, but every guild event campaign is listed without a
		// flag check.
		foreach (SvCampaignData current in Guild.EventCampaignData)
		{
			long num = current.end - TimeManager.CurrentTime;
			if (num > 0L)
			{
				list.Add(string.Format(Localization.Get("GUILD_WINDOW_TOP_MISSION_STYLE"), current.text, CommonUtil.GetTimeLeftMessage(num)));
			}
		}
		return list;
	}

	private void OpenLogInfo()
	{
		this.m_profile_root.SetActive(false);
		this.m_event_root.SetActive(false);
		this.m_log_root.SetActive(true);
		this.GetLogInfo();
	}

	private void GetLogInfo()
	{
		// Fetched only while the cache is empty; later tab switches keep the text already in the
		// label.
		if (this.m_active_log_list.Count == 0)
		{
			// Errors go to the guild error handler.
			this.m_Connector.Request(GameGuildGetActiveLogRequest.Create(Guild.GuildData.guild_id), new Action<bool, ServerWebResponse>(this.GetLogInfoCallback), false, true, new ServerWebAccessManager.ErrorMessageHandler(Guild.GuildErrorHandler), null);
		}
	}

	private void GetLogInfoCallback(bool success, ServerWebResponse res)
	{
		if (success)
		{
			StringBuilder stringBuilder = new StringBuilder();
			GameGuildGetActiveLogResponse gameGuildGetActiveLogResponse = res as GameGuildGetActiveLogResponse;
			// A response without logs leaves label and cache unchanged, so the next log tab
			// opening asks again.
			if (gameGuildGetActiveLogResponse.logs == null)
			{
				return;
			}
			this.m_active_log_list = new List<SvGuildActiveLog>(gameGuildGetActiveLogResponse.logs);
			using (List<SvGuildActiveLog>.Enumerator enumerator = this.m_active_log_list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SvGuildActiveLog current = enumerator.Current;
					// Entries are separated by single newlines, with none before the first.
					if (stringBuilder.Length > 0)
					{
						stringBuilder.Append("\n");
					}
					// Each line is the action time as date and time, then the action text, placed
					// by the localized log format.
					string text = string.Format(Localization.Get("GUILD_LOG_FORMAT"), TimeUtil.Date2String(TimeUtil.GetDateTime(current.action_time, true), TimeUtil.DATE_TYPE.DATETIME), current.action_text);
					stringBuilder.Append(text);
				}
			}
			this.m_log_info.SetTagText(stringBuilder.ToString());
			// The scroll view is reset and its scrollbars updated so they match the new text
			// length.
			this.m_log_scroll_view.ResetPosition();
			this.m_log_scroll_view.UpdateScrollbars();
		}
	}

	private void SetGuildInfo()
	{
		this.m_guild_name.text = Guild.GuildData.guild_profile.guild_name;
		this.SetCommand();
	}

	private void SetCommand()
	{
		this.m_command_title.text = Localization.Get("GUILD_WINDOW_TOP_COMMAND");
		// The leader block is shown for roll_status below 100; GuildUtil names 100 the normal
		// member role.
		this.m_command_root_leader.SetActive(Guild.MyGuildMemberData.roll_status < 100);
		UIEventListener.Get(this.m_command_edit_button).onClick = new UIEventListener.VoidDelegate(this.OnClickCommandButton);
		// The command text is written by a coroutine rather than here.
		base.StartCoroutine(this._SetCommand());
	}

	private IEnumerator _SetCommand()
	{
		// Waits one frame; the marquee is then chosen by the leader block's active state at that
		// moment.
		yield return null;
		string command_text = Guild.GuildData.guild_profile.dictate_comment;
		(this.m_command_root_leader.activeSelf ? this.m_command_marqee_leader : this.m_command_marqee_normal).SetText(command_text);
		yield break;
	}

	private void OnClickCommandButton(GameObject go)
	{
		// SetCommand is passed as the callback so the command section is redrawn after editing.
		GuildCommentEditWindow.Open(Guild.GuildData.guild_profile.dictate_comment, Guild.MyGuildMemberData.roll_status, new Action(this.SetCommand));
	}

	private void OnRankingButton(GameObject go)
	{
		RankingWindow.OpenGuildRanking(GuildRankingCountTypeDef.GUILD_POINT, 0);
	}

	private void OnMissionButton(GameObject go)
	{
		AchievementWindow achievementWindow = AchievementWindow.CreateAndOpen(1);
		achievementWindow.m_ClosedDelegate = delegate
		{
			// Finishing missions can change the player's own data, so their cell and, if shown,
			// profile panel are redrawn.
			this.m_member_list.UpdateCellInfo(UserDataManager.UserID);
			if (this.m_profile_root.activeSelf)
			{
				this.m_my_profile.Setup(Guild.MyGuildMemberData);
			}
		};
	}
}
