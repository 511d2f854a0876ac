/*
 * Drives a three-tab window with daily missions, weekly missions and achievements for one place
 * id. CreateAndOpen builds the tab window prefab and attaches this component. Load wires the tabs
 * and the open and close delegates, and Open stores the place id and opens the window, which
 * triggers OnOpen. OnOpen sends three requests whose replies keep only entries for that place,
 * update the tab badges and fill the selected tab. Cells call back into the three reward methods,
 * which share one connector and do nothing while a request is in flight. OnClose aborts pending
 * work, may clear a sim badge and destroys the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AchievementWindow : MonoBehaviour
{
	/// <summary>
	/// Order matches the toggle indices 0, 1 and 2 that the code passes as literals.
	/// </summary>
	private enum TabType
	{
		DailyMission,
		WeeklyMission,
		Achivement
	}

	/// <summary>
	/// Shared by every request; the reward methods check IsConnecting to refuse a second claim
	/// while one is running.
	/// </summary>
	private ConnectBase m_Connector = new ConnectBase();

	private AchievementTabWindow m_window;

	private SvAchievement[] m_achievement;

	private SvDailyMission[] m_dailymission;

	/// <summary>
	/// Filters every reply and chooses which sim badge OnClose clears.
	/// </summary>
	private int place_id;

	/// <summary>
	/// Keyed by achievement_id, filled by CreateAchievementCell and read by UpdateAchievementCell.
	/// A duplicate id overwrites the earlier cell's entry.
	/// </summary>
	private Dictionary<int, AchievementCell> m_achievement_cells = new Dictionary<int, AchievementCell>();

	public Action m_ClosedDelegate;

	/// <summary>
	/// Gates OnClickAchievement until the achievement reply has arrived; OnClose resets it.
	/// </summary>
	private bool m_gotAchivementData;

	private SvDailyMission[] m_weeklymission;

	/// <summary>
	/// Set even when the weekly request fails, so the weekly tab can still be cleared and rebuilt
	/// from whatever list is held.
	/// </summary>
	private bool m_gotWeeklyMissionData;

	/// <summary>
	/// Load must run before Open, because Load registers OnOpen on the tab window's OpenedDelegate,
	/// and OnOpen is what fetches the data.
	/// </summary>
	public static AchievementWindow CreateAndOpen(int place_id)
	{
		AchievementTabWindow achievementTabWindow = (AchievementTabWindow)FullWindowBase.CreateContentAndFullWindow("Assets/Resources/Prefabs/Interfaces/Sim/achievement_tab_list.prefab", PANEL_TYPE.UI_DIALOG);
		achievementTabWindow.SetDelegate();
		AchievementWindow achievementWindow = achievementTabWindow.gameObject.AddComponent<AchievementWindow>();
		achievementWindow.Load();
		achievementWindow.SetActive(is_active: true);
		achievementWindow.Open(place_id);
		return achievementWindow;
	}

	/// <summary>
	/// Tabs 0, 1 and 2 are daily, weekly and achievement. The second SelectToggle leaves the weekly
	/// tab selected, which is why the weekly reply checks for index 1.
	/// </summary>
	public void Load()
	{
		m_window = GetComponent<AchievementTabWindow>();
		AchievementTabWindow achievementTabWindow = m_window;
		achievementTabWindow.OpenedDelegate = (Action)Delegate.Combine(achievementTabWindow.OpenedDelegate, new Action(OnOpen));
		AchievementTabWindow achievementTabWindow2 = m_window;
		achievementTabWindow2.ClosedDelegate = (Action)Delegate.Combine(achievementTabWindow2.ClosedDelegate, new Action(OnClose));
		m_window.SetDisableDragIfFits(enable: true);
		m_window.SetTabLayout(ScrollListWithTabWindow.TabLayout.Three);
		m_window.SelectToggle(0);
		m_window.SetToggleText(0, Localization.Get("DAILY_EVENT_CAPTION"));
		m_window.SetToggleText(2, Localization.Get("ACHIVEMENT_CAPTION"));
		m_window.SetToggleChangeEvent(0, OnClickDailyMission);
		m_window.SetToggleChangeEvent(2, OnClickAchievement);
		m_window.SelectToggle(1);
		m_window.SetToggleText(1, Localization.Get("WEEKLY_EVENT_CAPTION"));
		m_window.SetToggleChangeEvent(1, OnClickWeeklyMission);
		m_window.SetCampaign();
	}

	public void SetActive(bool is_active)
	{
		m_window.m_full_window.gameObject.SetActive(is_active);
	}

	public void Open(int place_id)
	{
		this.place_id = place_id;
		SetActive(is_active: true);
		m_window.Open();
	}

	/// <summary>
	/// Badges start at 0 and are filled in as each reply arrives. The three replies are independent
	/// and may arrive in any order.
	/// </summary>
	private void OnOpen()
	{
		m_window.SetToggleMarkNum(0, 0);
		m_window.SetToggleMarkNum(1, 0);
		m_window.SetToggleMarkNum(2, 0);
		if (SimMain.GetSimMain() != null)
		{
			TutorialManager.RequestTutorial_Ingame(TutorialIngameDef.SIM_DailyMission);
			SimMain.GetSimMain().m_sim_com.CollectResources();
		}
		m_Connector.Request(GameGetUserDailyMissionRequest.Create(), delegate(bool success, ServerWebResponse response)
		{
			// Unity's bool conversion is false once the component is destroyed, so a reply that
			// comes after the window closes is ignored.
			if ((bool)this && success)
			{
				GameGetUserDailyMissionResponse gameGetUserDailyMissionResponse = response as GameGetUserDailyMissionResponse;
				m_dailymission = LinqWrapper.Linq.ToArray(LinqWrapper.Linq.Where(gameGetUserDailyMissionResponse.missions, (SvDailyMission i) => i.place_id == place_id));
				SetDailyMissionBadge();
				// The daily reply rebuilds the list; the weekly reply rebuilds it only if it arrives
				// later. The achievement tab fills when it is selected, after its flag is set.
				SetList();
			}
		});
		m_Connector.Request(GameGetUserAchievementRequest.Create(), delegate(bool success, ServerWebResponse response)
		{
			// A failed reply is skipped, as in the other two replies.
			if ((bool)this && success)
			{
				GameGetUserAchievementResponse gameGetUserAchievementResponse = response as GameGetUserAchievementResponse;
				m_achievement = LinqWrapper.Linq.ToArray(LinqWrapper.Linq.Where(gameGetUserAchievementResponse.achievements, (SvAchievement i) => i.place_id == place_id));
				SetAchivementBadge();
				m_gotAchivementData = true;
			}
		});
		m_Connector.Request(GameGetUserWeeklyMissionRequest.Create(), delegate(bool success, ServerWebResponse response)
		{
			if ((bool)this)
			{
				if (success)
				{
					GameGetUserWeeklyMissionResponse gameGetUserWeeklyMissionResponse = response as GameGetUserWeeklyMissionResponse;
					m_weeklymission = LinqWrapper.Linq.ToArray(LinqWrapper.Linq.Where(gameGetUserWeeklyMissionResponse.missions, (SvDailyMission i) => i.place_id == place_id));
					SetWeeklyMissionBadge();
				}
				m_gotWeeklyMissionData = true;
				// Together with SetList in the daily reply, this builds the weekly list exactly
				// once. If weekly arrives first, it skips here and the daily reply's SetList
				// builds it. If daily arrives first, SetList finds no weekly data and returns, and
				// this call clears the list and builds it.
				if (m_dailymission != null && m_window.GetSelectedToggleIndex() == 1)
				{
					OnClickWeeklyMission(is_selected: true);
				}
			}
		});
	}

	/// <summary>
	/// The badge is cleared only when both lists arrived and neither has anything receivable. Place
	/// 0 and place 1 clear different badge ids; any other place clears none.
	/// </summary>
	private void OnClose()
	{
		if (m_Connector.IsConnecting)
		{
			m_Connector.Abort();
		}
		// A list not yet arrived (closed while its request was pending) may hold a reward.
		bool flag = m_dailymission == null || m_achievement == null;
		flag |= 0 < GetReceivableDailyMissionCount();
		if (!(flag |= 0 < GetReceivableAchievementCount()))
		{
			if (place_id == 0)
			{
				if (SingletonBase<SimNewBadgeManager>.Instance != null)
				{
					SingletonBase<SimNewBadgeManager>.Instance.InvalidateBadge(12);
				}
			}
			else if (place_id == 1 && SingletonBase<SimNewBadgeManager>.Instance != null)
			{
				SingletonBase<SimNewBadgeManager>.Instance.InvalidateBadge(384);
			}
		}
		if (m_ClosedDelegate != null)
		{
			m_ClosedDelegate();
		}
		UIManager.DestroyUIObject(m_window.m_full_window.gameObject);
		// Reset after destroying, so a reused component waits for fresh replies again.
		m_gotAchivementData = false;
		m_gotWeeklyMissionData = false;
	}

	private void OnClickAchievement(bool is_selected)
	{
		if (is_selected && m_gotAchivementData)
		{
			// Clears the previous tab's cells so lists do not stack.
			m_window.RemoveChildAll();
			CreateAchievementCell();
		}
	}

	private void OnClickDailyMission(bool is_selected)
	{
		if (is_selected)
		{
			// This runs even before the daily data arrives; SetDailyMissionCell then returns,
			// leaving the list empty.
			m_window.RemoveChildAll();
			SetDailyMissionCell();
		}
	}

	private void OnClickWeeklyMission(bool is_selected)
	{
		if (is_selected && m_gotWeeklyMissionData)
		{
			m_window.RemoveChildAll();
			SetWeeklyMissionCell();
		}
	}

	private void SetList()
	{
		// Index 2 builds achievements, index 1 builds weekly missions, and any other index builds
		// daily missions.
		int selectedToggleIndex = m_window.GetSelectedToggleIndex();
		int num = selectedToggleIndex;
		switch (num)
		{
		case 2:
			CreateAchievementCell();
			break;
		case 1:
			SetWeeklyMissionCell();
			break;
		default:
			SetDailyMissionCell();
			break;
		}
	}

	private void CreateAchievementCell()
	{
		// Returns before LockTouch, so no touch lock is left held without an onReposition to
		// release it.
		if (m_achievement == null)
		{
			return;
		}
		UIManager.LockTouch();
		GameObject original = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Sim/achievement_cell.prefab") as GameObject;
		int num = 0;
		SvAchievement[] achievement = m_achievement;
		foreach (SvAchievement svAchievement in achievement)
		{
			GameObject gameObject = SceneManager.Instantiate(original) as GameObject;
			m_window.AddChild(gameObject.transform);
			AchievementCell component = gameObject.GetComponent<AchievementCell>();
			SetAchievementCellOne(svAchievement, component);
			m_achievement_cells[svAchievement.achievement_id] = component;
			num += svAchievement.progress_max;
		}
		m_window.m_text_full_complete.gameObject.SetActive(value: false);
		m_window.SetScrollBarEnable(enable: true);
		// CompareFunc reads each cell's achievement, so every cell is filled before the sort is
		// set and the grid repositions.
		m_window.SetCustomSort(AchievementCell.CompareFunc);
		m_window.SetRepositionNow();
		// The touch lock taken above is released only when the grid finishes repositioning.
		m_window.m_ui_grid.onReposition = delegate
		{
			UIManager.UnlockTouch();
			m_window.ResetPostion();
		};
	}

	private void UpdateAchievementCell()
	{
		int num = 0;
		SvAchievement[] achievement = m_achievement;
		foreach (SvAchievement svAchievement in achievement)
		{
			// The Dictionary indexer throws KeyNotFoundException for an id with no cell, so this
			// relies on the refreshed list holding the same ids the cells were built from.
			AchievementCell dec = m_achievement_cells[svAchievement.achievement_id];
			SetAchievementCellOne(svAchievement, dec);
			num += svAchievement.progress_max;
		}
		m_window.SetRepositionNow();
	}

	/// <summary>
	/// Order matters: SetWindow gives CompareFunc its data, and SetReward creates the icon that
	/// SetComplete then places. Only the first reward is shown. An empty or null reward list passes
	/// kind 0, which keeps the cell's old reward. Example: is_receivable 0 with progress 3 of 3
	/// shows the full-complete overlay.
	/// </summary>
	private void SetAchievementCellOne(SvAchievement achievement, AchievementCell dec)
	{
		dec.SetWindow(this, achievement);
		dec.SetName(achievement.title_text);
		dec.SetDescription(achievement.explain_text);
		dec.SetProgress(achievement.val, achievement.next_val);
		dec.SetTypeProgress(achievement.progress, achievement.progress_max);
		if (achievement.reward_list != null && achievement.reward_list.Length > 0)
		{
			dec.SetReward(achievement.reward_list[0].category, achievement.reward_list[0].id, achievement.reward_list[0].num);
		}
		else
		{
			dec.SetReward(0, 0, 0);
		}
		dec.SetComplete(achievement.is_receivable == 1, is_new: false);
		dec.SetFullComplete(achievement.is_receivable == 0 && !(achievement.progress < achievement.progress_max));
	}

	public void GetAchievementReward(SvAchievement achievement, GameObject go)
	{
		// Refuses a claim while any request on the shared connector is still running, which blocks
		// double taps.
		if (!m_Connector.IsConnecting)
		{
			m_Connector.Request(GameReceiveUserAchievementItemRequest.Create(achievement.achievement_id), delegate(bool success, ServerWebResponse response)
			{
				if ((bool)this)
				{
					if (!string.IsNullOrEmpty(achievement.gpgsid))
					{
						GooglePlayGameServiceUtil.SetAchiveMent(achievement.gpgsid);
					}
					// The message and the list refresh run whether or not the claim succeeded; the
					// guild points below are applied only on success.
					SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("ACHIVEMENT_REWARD_RECEIVED"), ColorType.InstMessage_Accept);
					UpdateAchievementList();
					if (success)
					{
						SvGuildMember myGuildMemberData = Guild.MyGuildMemberData;
						if (myGuildMemberData != null)
						{
							SvItemData[] reward_list = achievement.reward_list;
							foreach (SvItemData svItemData in reward_list)
							{
								// Category 34 adds only to the guild header. Category 33 adds to
								// both the member and the guild header. Other categories change no
								// points.
								if (svItemData.category == 34)
								{
									Guild.GuildData.guild_header.guild_point += svItemData.num;
									Guild.GuildData.guild_header.total_guild_point += svItemData.num;
								}
								else if (svItemData.category == 33)
								{
									myGuildMemberData.guild_point += svItemData.num;
									myGuildMemberData.total_guild_point += svItemData.num;
									Guild.GuildData.guild_header.guild_point += svItemData.num;
									Guild.GuildData.guild_header.total_guild_point += svItemData.num;
								}
							}
						}
					}
				}
			});
		}
	}

	private void UpdateAchievementList()
	{
		// Refetches the achievements and updates the existing cells in place instead of rebuilding
		// the list.
		m_Connector.Request(GameGetUserAchievementRequest.Create(), delegate(bool success, ServerWebResponse response)
		{
			if ((bool)this && success)
			{
				GameGetUserAchievementResponse gameGetUserAchievementResponse = response as GameGetUserAchievementResponse;
				m_achievement = LinqWrapper.Linq.ToArray(LinqWrapper.Linq.Where(gameGetUserAchievementResponse.achievements, (SvAchievement i) => i.place_id == place_id));
				SetAchivementBadge();
				UpdateAchievementCell();
			}
		});
	}

	/// <summary>
	/// A null list counts as 0; OnClose treats a null list separately as possibly holding a reward.
	/// </summary>
	private int GetReceivableAchievementCount()
	{
		if (m_achievement == null)
		{
			return 0;
		}
		int num = 0;
		SvAchievement[] achievement = m_achievement;
		foreach (SvAchievement svAchievement in achievement)
		{
			if (svAchievement.is_receivable == 1)
			{
				num++;
			}
		}
		return num;
	}

	private void SetAchivementBadge()
	{
		m_window.SetToggleMarkNum(2, GetReceivableAchievementCount());
	}

	private void SetDailyMissionCell()
	{
		if (m_dailymission == null)
		{
			return;
		}
		UIManager.LockTouch();
		GameObject original = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Sim/daily_event_cell.prefab") as GameObject;
		int num = 0;
		SvDailyMission[] dailymission = m_dailymission;
		foreach (SvDailyMission svDailyMission in dailymission)
		{
			// Received missions are hidden; num counts only the cells created. Example: three
			// missions that are all received give num 0, which shows the full-complete text and
			// disables the scroll bar.
			if (svDailyMission.is_received != 1)
			{
				num++;
				GameObject gameObject = SceneManager.Instantiate(original) as GameObject;
				m_window.AddChild(gameObject.transform);
				DailyEventCell component = gameObject.GetComponent<DailyEventCell>();
				component.SetWindow(this, svDailyMission);
				component.SetName(svDailyMission.title_text);
				component.SetDescription(svDailyMission.explain_text);
				component.SetProgress(svDailyMission.val, svDailyMission.max_val);
				component.SetReward(svDailyMission.reward_list, m_window.IsCampainActive());
				component.SetComplete(svDailyMission.is_completed == 1, is_new: false);
			}
		}
		if (num == 0)
		{
			m_window.m_text_full_complete.gameObject.SetActive(value: true);
			m_window.SetScrollBarEnable(enable: false);
		}
		else
		{
			m_window.m_text_full_complete.gameObject.SetActive(value: false);
			m_window.SetScrollBarEnable(enable: true);
		}
		m_window.SetCustomSort(DailyEventCell.CompareFunc);
		m_window.SetRepositionNow();
		m_window.m_ui_grid.onReposition = delegate
		{
			m_window.ResetPostion();
			UIManager.UnlockTouch();
		};
	}

	public void GetDailyMissionReward(SvDailyMission mission, GameObject go)
	{
		// Only a completed, unclaimed mission can be claimed, and only while no request is
		// running. The campaign id is sent with the claim.
		if (!m_Connector.IsConnecting && mission.is_received != 1 && mission.is_completed != 0)
		{
			m_Connector.Request(GameReceiveUserDailyMissionItemRequest.Create(mission.mission_id, CampaignUtil.GetCampaignID(CampaignTypeDef.DAILY_MISSION_REWARD_RATE)), delegate(bool success, ServerWebResponse response)
			{
				if ((bool)this && success)
				{
					// Marking the mission received locally removes it from the badge count and
					// from any later rebuild of the list.
					mission.is_received = 1;
					// A child count of 1 means this cell is the last one, so the full-complete
					// text is shown before the cell is removed.
					if (m_window.GetChildCount() == 1)
					{
						m_window.m_text_full_complete.gameObject.SetActive(value: true);
					}
					m_window.RemoveChild(go.transform);
					UnityEngine.Object.Destroy(go);
					m_window.SetRepositionNow();
					SetDailyMissionBadge();
					SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("ACHIVEMENT_REWARD_RECEIVED"), ColorType.InstMessage_Accept);
					SvGuildMember myGuildMemberData = Guild.MyGuildMemberData;
					if (myGuildMemberData != null)
					{
						SvItemData[] reward_list = mission.reward_list;
						foreach (SvItemData svItemData in reward_list)
						{
							if (svItemData.category == 34)
							{
								Guild.GuildData.guild_header.guild_point += svItemData.num;
								Guild.GuildData.guild_header.total_guild_point += svItemData.num;
							}
							else if (svItemData.category == 33)
							{
								myGuildMemberData.guild_point += svItemData.num;
								myGuildMemberData.total_guild_point += svItemData.num;
								Guild.GuildData.guild_header.guild_point += svItemData.num;
								Guild.GuildData.guild_header.total_guild_point += svItemData.num;
							}
						}
					}
					GoAnalytics.TrackEvent("MISSION_COMPLETE", new object[1]
					{
						new Dictionary<string, object>
						{
							{
								"category",
								"GAMEPLAY"
							},
							{
								"value",
								mission.mission_id
							}
						}
					});
				}
			});
		}
	}

	private int GetReceivableDailyMissionCount()
	{
		if (m_dailymission == null)
		{
			return 0;
		}
		int num = 0;
		SvDailyMission[] dailymission = m_dailymission;
		foreach (SvDailyMission svDailyMission in dailymission)
		{
			// Counts missions that are completed but not yet received. Example: completed 1 with
			// received 0 counts; completed 1 with received 1 does not.
			if (svDailyMission.is_completed == 1 && svDailyMission.is_received == 0)
			{
				num++;
			}
		}
		return num;
	}

	private void SetDailyMissionBadge()
	{
		m_window.SetToggleMarkNum(0, GetReceivableDailyMissionCount());
	}

	public void GetWeeklyMissionReward(SvDailyMission mission, GameObject go)
	{
		// Same flow as GetDailyMissionReward, but it uses the weekly campaign rate, the weekly
		// badge and a different analytics call.
		if (!m_Connector.IsConnecting && mission.is_received != 1 && mission.is_completed != 0)
		{
			m_Connector.Request(GameReceiveUserWeeklyMissionItemRequest.Create(mission.mission_id, CampaignUtil.GetCampaignID(CampaignTypeDef.WEEKLY_MISSION_REWARD_RATE)), delegate(bool success, ServerWebResponse response)
			{
				if ((bool)this && success)
				{
					mission.is_received = 1;
					if (m_window.GetChildCount() == 1)
					{
						m_window.m_text_full_complete.gameObject.SetActive(value: true);
					}
					m_window.RemoveChild(go.transform);
					UnityEngine.Object.Destroy(go);
					m_window.SetRepositionNow();
					SetWeeklyMissionBadge();
					SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("ACHIVEMENT_REWARD_RECEIVED"), ColorType.InstMessage_Accept);
					SvGuildMember myGuildMemberData = Guild.MyGuildMemberData;
					if (myGuildMemberData != null)
					{
						SvItemData[] reward_list = mission.reward_list;
						foreach (SvItemData svItemData in reward_list)
						{
							if (svItemData.category == 34)
							{
								Guild.GuildData.guild_header.guild_point += svItemData.num;
								Guild.GuildData.guild_header.total_guild_point += svItemData.num;
							}
							else if (svItemData.category == 33)
							{
								myGuildMemberData.guild_point += svItemData.num;
								myGuildMemberData.total_guild_point += svItemData.num;
								Guild.GuildData.guild_header.guild_point += svItemData.num;
								Guild.GuildData.guild_header.total_guild_point += svItemData.num;
							}
						}
					}
					caldeza.GoWrap.INSTANCE.trackEvent("MISSION_COMPLETE", "GAMEPLAY", (long)mission.mission_id);
				}
			});
		}
	}

	/// <summary>
	/// Mirrors SetDailyMissionCell with the weekly prefab, cell type and sort.
	/// </summary>
	private void SetWeeklyMissionCell()
	{
		if (m_weeklymission == null)
		{
			return;
		}
		UIManager.LockTouch();
		GameObject original = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Sim/weekly_event_cell.prefab") as GameObject;
		int num = 0;
		SvDailyMission[] weeklymission = m_weeklymission;
		foreach (SvDailyMission svDailyMission in weeklymission)
		{
			if (svDailyMission.is_received != 1)
			{
				num++;
				GameObject gameObject = SceneManager.Instantiate(original) as GameObject;
				m_window.AddChild(gameObject.transform);
				WeeklyEventCell component = gameObject.GetComponent<WeeklyEventCell>();
				component.SetWindow(this, svDailyMission);
				component.SetName(svDailyMission.title_text);
				component.SetDescription(svDailyMission.explain_text);
				component.SetProgress(svDailyMission.val, svDailyMission.max_val);
				component.SetReward(svDailyMission.reward_list, m_window.IsCampainActive());
				component.SetComplete(svDailyMission.is_completed == 1, is_new: false);
			}
		}
		if (num == 0)
		{
			m_window.m_text_full_complete.gameObject.SetActive(value: true);
			m_window.SetScrollBarEnable(enable: false);
		}
		else
		{
			m_window.m_text_full_complete.gameObject.SetActive(value: false);
			m_window.SetScrollBarEnable(enable: true);
		}
		m_window.SetCustomSort(WeeklyEventCell.CompareFunc);
		m_window.SetRepositionNow();
		m_window.m_ui_grid.onReposition = delegate
		{
			m_window.ResetPostion();
			UIManager.UnlockTouch();
		};
	}

	/// <summary>
	/// Same rule as the daily count, applied to the weekly list.
	/// </summary>
	private int GetReceivableWeeklyMissionCount()
	{
		if (m_weeklymission == null)
		{
			return 0;
		}
		int num = 0;
		SvDailyMission[] weeklymission = m_weeklymission;
		foreach (SvDailyMission svDailyMission in weeklymission)
		{
			if (svDailyMission.is_completed == 1 && svDailyMission.is_received == 0)
			{
				num++;
			}
		}
		return num;
	}

	private void SetWeeklyMissionBadge()
	{
		m_window.SetToggleMarkNum(1, GetReceivableWeeklyMissionCount());
	}
}
