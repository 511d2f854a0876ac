/*
 * Drives the map screen HUD. Start wires each button that is assigned, sets captions, and fills
 * counters such as expedition resets, the guild message and key counts. Update shows the area-open
 * and chapter-open buttons each frame only when their flags are set and the current area is the
 * last one, so other code changes those flags rather than the objects. Several click handlers
 * refuse to act while m_map_main reports a process running, and pick a target scene from the
 * MAP_SERIES player preference. Switching between hard and normal mode writes
 * GameWork.s_map_start_data before the scene change, so the new map opens the matching area.
 */
using System;
using UnityEngine;

public class MapUI : MonoBehaviour
{
	public GameObject			m_obj_sim_button;
	public GameObject			m_obj_area_button;
	public GameObject			m_obj_area_open_button;
    public GameObject			m_obj_chapter_open_button;
	public GameObject			m_obj_event_button;
	public GameObject			m_obj_friene_share;
	public PvPButton			m_obj_pvp_button;
	public GameObject			m_obj_map_button;
	public GameObject			m_obj_expedition_reset_button;

	public GameObject			m_obj_guild_button;
	public UILabel				m_guild_button_caption;
	public GameObject			m_gvg_info_root;
	public UILabel				m_gvg_info_label;

	public UICustomLabel		m_expedition_reset_label;
	public UILabel				m_expedition_next_reset_date;
	public GameObject			m_obj_area_title;
	public UILabel				m_area_title;
	public UISprite				m_area_title_base;
	public UILabel				m_event_area_caption;
	public UILabel				m_change_area_caption;
	public UILabel				m_to_home_port_caption;
	public UILabel				m_map_caption;
	public UILabel				m_open_area_caption;
	public GameObject			m_clear_crown;
	public UIEventListener		m_deco_shop_button;
	public GameObject			m_mode_change_root;
	public UIEventListener		m_mode_change_button;
	public UILabel				m_mode_label;
    public UILabel              m_hard_clear_num;
    public UILabel              m_hard_next_reward;
    public GameObject           m_hard_achievement_root;
    public TravelEventInfo      m_travel_info;

	public TweenPosition[]		m_button_tween;

	public GameObject			m_key_num_root;
	public UICustomLabel[]		m_key_num;

	public MapMain				m_map_main;

    public UIEventListener      m_ranking_button;
    /// <summary>
    /// Invoked by the ranking button; MapTravel sets it, and clicks do nothing while it is null.
    /// </summary>
    public Action               RankingButtonEvent;

	public MapEventCampaign		m_chest_fever;
	public MapEventCampaign		m_chest_rush;

	/// <summary>
	/// Requested visibility flags; Update combines the two active flags with IsLastArea to show or
	/// hide the buttons.
	/// </summary>
	private bool				m_is_area_open_button_active;
    private bool				m_is_chapter_open_button_active;
    private int					m_chapter_open_area;
	/// <summary>
	/// Marks the area-open button as an epilogue button, which GetIsAreaOpenButtonEnable excludes
	/// unless asked to include it.
	/// </summary>
	private bool				m_is_epirogue_button_active;

	//==================================================================================================
	void Start ()
	{
		//	左
		if (m_obj_event_button)
		{
			UIEventListener.Get(m_obj_event_button).onClick += OnClickEventButton;
			m_event_area_caption.text = Localization.Get("MAP_UI_EVENT_AREA");
			//	【友情と仁義】友情無料ガチャ
			m_obj_friene_share.SetActive(QuestUtil.HasFriendShare());
		}

		if (m_obj_sim_button)
		{
			UIEventListener.Get(m_obj_sim_button).onClick += OnClickSimButton;
			m_to_home_port_caption.text = Localization.Get("MAP_UI_TO_HOME_PORT");
		}

		//	右
		if (m_obj_area_button)
		{
			UIEventListener.Get(m_obj_area_button).onClick += OnClickAreaButton;
			m_change_area_caption.text = Localization.Get("MAP_UI_CHANGE_AREA");
		}

		if (m_obj_area_open_button)
		{
			UIEventListener.Get(m_obj_area_open_button).onClick += OnClickAreaOpenButton;
		}

        if (m_obj_chapter_open_button)
        {
            UIEventListener.Get(m_obj_chapter_open_button).onClick += OnClickChapterOpenButton;
        }

		if (m_obj_map_button)
		{
			UIEventListener.Get(m_obj_map_button).onClick += OnClickMapButton;
			m_map_caption.text = Localization.Get("SIM_UI_MAP");
		}

		//	下
		if (m_obj_expedition_reset_button)
		{
			// The reset count becomes the text inserted into the button label, and it is recolored
			// while an expedition reset campaign is active.
			string campaign_text = UserDataManager.Expedition.available_reset_num.ToString();

			SvCampaignData data;
			if (CampaignUtil.HasCampaign(out data, CampaignTypeDef.EXPEDITION_RESET_COUNT))
			{
				ColorCode.ApplyColor_String(ref campaign_text, ColorType.CampaignNo);
			}

			UIEventListener.Get(m_obj_expedition_reset_button).onClick += OnClickExpeditionResetButton;
			m_expedition_reset_label.SetTagText(string.Format(Localization.Get("MAP_UI_EXPEDITION_RESET_BUTTON"), campaign_text));

			// With no resets left, the button is disabled and the next reset time is shown.
			// now.Date plus one day is the midnight that starts the next day, so any time today
			// displays as the next day's date followed by 00:00.
			if (UserDataManager.Expedition.available_reset_num == 0)
			{
				m_obj_expedition_reset_button.GetComponent<UIButton>().isEnabled = false;
				m_expedition_next_reset_date.gameObject.SetActive(true);

				DateTime now = TimeUtil.Now;
                DateTime exp_reset = now.Date.AddHours(0).AddDays(1);

				m_expedition_next_reset_date.text = Localization.Get("MAP_UI_EXPEDITION_RESET_DATE") + exp_reset.ToString("M/d HH:mm");
			}
			else
			{
				m_expedition_next_reset_date.gameObject.SetActive(false);
			}
		}

		if(m_deco_shop_button != null)
		{
			// The deco shop and ranking handlers replace any onClick already set, while the other
			// buttons are added with += through UIEventListener.Get.
			m_deco_shop_button.onClick	= this.OnPointShopButton;
		}

        if (m_ranking_button != null)
        {
            m_ranking_button.onClick = this.OnRankingButton;
        }

		// ギルズボタン
		if (m_obj_guild_button)
		{
			UIEventListener.Get(m_obj_guild_button).onClick += OnClickGuildButton;
			m_guild_button_caption.text = Localization.Get("GUILD_BUTTON_NAME");

			if(m_gvg_info_root != null)
			{
				// A missing publicity record leaves the message empty, which hides the info root.
				string message = string.Empty;

				if(UserDataManager.GvGPublicityData != null)
				{
					message = UserDataManager.GvGPublicityData.gvg_msg;
				}

				m_gvg_info_root.SetActive(string.IsNullOrEmpty(message) == false);
				m_gvg_info_label.text = message;
			}
		}

		// Key counts are filled once here; SetKeyNum is public so they can be refreshed later.
		SetKeyNum();
	}

	//==================================================================================================
	public void EnableModeChange(bool b = true)
	{
		// The series id is the first id of MapSeries entry 6. If that map is not enabled, the mode
		// toggle stays hidden whatever b is.
		int series = DataTableManager.GetData<MapSeries>(6).GetIds()[0];

		if (m_mode_change_root)
		{
			if (BaseDataManager.GetMapEnable(series) == false)
			{
				m_mode_change_root.SetActive(false);
			}
			else
			{
				if (b)
				{
					// In hard mode the label turns red, the title base switches sprite and the
					// achievement counters are refreshed; normal mode only hides the counters.
					if (m_map_main.m_map_func.m_is_hard_mode)
					{
						m_mode_label.text = Localization.Get("MAP_UI_HARD_MODE_HARD");
						m_mode_label.color = Color.red;
						m_area_title_base.spriteName = "map_area_title_hard";
						m_hard_achievement_root.SetActive(true);
						SetHardAchievement();
					}
					else
					{
						m_mode_label.text = Localization.Get("MAP_UI_HARD_MODE_NORMAL");
                        m_hard_achievement_root.SetActive(false);
					}

					// The toggle itself appears only once QuestUtil reports hard mode as open.
					m_mode_change_root.SetActive(QuestUtil.IsOpenHardMode());
					m_mode_change_button.onClick = OnChangeModeButton;
				}
				else
				{
					m_mode_change_root.SetActive(false);
				}
			}
		}
	}

	//==================================================================================================
	public void DispKeyNum(bool disp)
	{
		m_key_num_root.SetActive(disp);
	}

    //==================================================================================================
    public void SetKeyNum()
    {
		if(m_key_num == null)
		{
			return;
		}

		// 現在の鍵所持数を表示する（42 は鍵のアイテム種別）
        for(int i = 0; i < m_key_num.Length; ++i)
		{
			// Slot i shows key item id i + 1: m_key_num[0] reads Items[42][1], and a key the user
			// does not own shows 0.
			if(UserDataManager.Items.ContainsKey(42) && UserDataManager.Items[42].ContainsKey(i + 1))
			{
				SvItemData item_data = UserDataManager.Items[42][i + 1];
				m_key_num[i].SetTagText(IconTagDef.Get_32(42, i + 1) + item_data.num);
			}
			else
			{
				m_key_num[i].SetTagText(IconTagDef.Get_32(42, i + 1) + 0);
			}
		}
    }

	public void SetHardAchievement()
	{
		SvAchievement sv_achievement = GameWork.s_map_start_data.m_hard_achievement;

		if(sv_achievement != null)
		{
		    // When nothing is receivable and progress has reached its maximum, the counters are
		    // hidden, but the labels below are still filled.
		    if(sv_achievement.is_receivable == 0 && sv_achievement.progress >= sv_achievement.progress_max)
		    {
		        m_hard_achievement_root.SetActive(false);
		    }
			m_hard_clear_num.text = "" + sv_achievement.val;
			// The remaining count to the next reward, clamped at zero: val 7 with next_val 10
			// shows 3, and val 12 with next_val 10 shows 0.
			long next_reward_num = sv_achievement.next_val - sv_achievement.val;
			if(next_reward_num < 0)
			{
				next_reward_num = 0;
 			}
			m_hard_next_reward.text = "" + next_reward_num;
		}
		else
		{
			// Without achievement data, both labels are blanked.
			m_hard_clear_num.text = string.Empty;
			m_hard_next_reward.text = string.Empty;
		}
	}

	//==================================================================================================
	private void Update()
	{
		if (m_obj_area_open_button)
		{
			// Re-evaluated every frame, so the button follows area changes without any caller
			// updating it.
			m_obj_area_open_button.SetActive(m_is_area_open_button_active && m_map_main.m_map_func.IsLastArea());
		}

        if (m_obj_chapter_open_button)
        {
            m_obj_chapter_open_button.SetActive(m_is_chapter_open_button_active && m_map_main.m_map_func.IsLastArea());
        }
	}

	//==================================================================================================
	public void SetAreaOpenButton(bool active, bool epilogue = false)
	{
		m_is_area_open_button_active = active;
		// The epilogue flag also picks the caption, choosing between the epilogue and open-area
		// texts.
		m_is_epirogue_button_active = epilogue;

		if(m_open_area_caption != null)
		{
			m_open_area_caption.text = Localization.Get(epilogue ? "MAP_UI_EPILOGUE" : "MAP_UI_OPEN_AREA");
		}
	}

    //==================================================================================================
    public void SetChapterOpenButton(bool active, int area)
    {
        m_is_chapter_open_button_active = active;
        // The stored area is the one OnClickChapterOpenButton asks the server to open.
        m_chapter_open_area = area;
    }

	//==================================================================================================
    public bool GetIsAreaOpenButtonEnable(bool include_epirogue = false)
	{
		// Example: when active with the epilogue flag set, this returns false unless
		// include_epirogue is true. When active without the epilogue flag, it returns true either
		// way.
		return m_is_area_open_button_active && (include_epirogue || (m_is_epirogue_button_active == false));
	}

	//==================================================================================================
	public void AvoidAreaTitle(bool avoid)
	{
		if (avoid)
		{
			// The -284 offset is scaled by the camera aspect over 16:9. At 16:9 it stays -284; at
			// an aspect of 2 it becomes about -319.5.
			Vector3 a = new Vector3(-284 * (m_map_main.m_map_camera.GetAspect() / (16f/9f)), m_obj_area_title.transform.localPosition.y);
			TweenPosition.Begin(m_obj_area_title, 0.2f, a);

			//事象上抑制すると一部タグが表示されなくなるためTweenPosition使用
			foreach (TweenPosition tween in m_button_tween)
			{
                // Avoiding plays the button tweens backward; restoring plays them forward.
                tween.PlayReverse();
			}
		}
		else
		{
			// Restoring moves the title back to x 0 over the same 0.2 seconds.
			Vector3 a = new Vector3(0, m_obj_area_title.transform.localPosition.y, 0);
			TweenPosition.Begin(m_obj_area_title, 0.2f, a);

            foreach (TweenPosition tween in m_button_tween)
			{
                tween.PlayForward();
			}
		}
	}

	//==================================================================================================
	public void SetAreaTitle(string title, bool is_clear)
	{
		m_area_title.text	= title;
		m_clear_crown.SetActive(is_clear);
	}

	//==================================================================================================
	public void SetChestEventFever(SvCampaignData campaign, bool enter = false)
	{
		if (enter)
		{
			m_chest_fever.SetText(campaign.text, campaign.end);
			m_chest_fever.Enter();
		}
		else
		{
			m_chest_fever.Exit();
		}
	}

	//==================================================================================================
	public void SetChestEventRush(SvCampaignData campaign, bool enter)
	{
		if (enter)
		{
			// Fever shows the campaign end time, while rush passes -1 and a bonus text instead.
			m_chest_rush.SetText(campaign.text, -1, Localization.Get("CHEST_MAP_RUSH_BONUS_TEXT"));
			m_chest_rush.Enter();
		}
		else
		{
			m_chest_rush.Exit();
		}
	}

	//==================================================================================================
	//==================================================================================================
	private void OnClickSimButton(GameObject go)
	{
		//処理中
		if (m_map_main.IsProcExec())
		{
			return;
		}

		//SE
		SeManager.PlaySelect();

		//シム屋へ移動
		SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(Scene.sim));
	}

	//==================================================================================================
	private void OnClickAreaButton(GameObject go)
	{
		m_map_main.m_map_func.OpenAreaSelectWindow();
	}

	//==================================================================================================
	private void OnClickAreaOpenButton(GameObject go)
	{
		//最終エリア 次エリア解放ボタン

        //ダウンロード画面を経由してエリア解放
        if(UserDataManager.Areas.ContainsKey(2) == true &&
            m_map_main.m_map_func.m_is_hard_mode == false)
        {
			// Users who have area 2 in normal mode go through the download window first, which
			// calls GotoMapOpen when it closes. In hard mode, or without area 2, the map opens
			// directly.
			PelbeNex.WarPirates.NewDownloadManager download = PelbeNex.WarPirates.NewDownloadManager.Create();
			download.ClosedCallback = GotoMapOpen;
			download.isGoNextArea = true;
			download.OpenWindow();
		}
		else
		{
			GotoMapOpen();
		}
	}

	//==================================================================================================
	public void GotoMapOpen()
	{
		//ボタン無効化
		m_is_area_open_button_active = false;

		// The flag was just cleared, so Update hides the button on the next frame and it cannot be
		// pressed twice.
		m_map_main.MapOpen();

		//SE
		SeManager.PlaySpecialSelect();
	}

    //==================================================================================================
    private void OnClickChapterOpenButton(GameObject go)
    {
        //SE
        SeManager.PlaySpecialSelect();

        //ボタン無効化
        m_is_chapter_open_button_active = false;

        // The flag is cleared before the request, so Update hides the button while the request is
        // pending.
        m_map_main.m_map_communication.OpenArea(m_chapter_open_area,
            delegate (bool success, ServerWebResponse res)
            {
				string drama = DataTableManager.GetData<MapArea>(m_chapter_open_area).GetPrologue();

				// "NONE" means the area has no prologue, so the scene changes straight away.
				// Otherwise the scene change is requested together with the drama.
				if(drama != "NONE")
				{
					DramaDataManager.Instance.RequestChangeScene(SceneUtil.GetSceneChangeParam(Scene.second_map), drama);
				}
				else
				{
					SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(Scene.second_map));
				}
            });
    }

	//==================================================================================================
	private void OnClickEventButton(GameObject go)
	{
		//処理中
		if (m_map_main.IsProcExec())
		{
			return;
		}

		//イベント専用エリア選択ダイアログ
		MapEventAreaSelectWindow.Open(null);
	}

	//==================================================================================================
	private void OnClickMapButton(GameObject go)
	{
		//処理中
		if (m_map_main.IsProcExec())
		{
			return;
		}

		SeManager.PlaySelect();
		// PlayerPrefs.GetInt returns 0 when MAP_SERIES is unset, which falls to the default and
		// loads the map scene. The values 6, 7 and 8 select hard_map, second_map and
		// hard_second_map.
		switch(PlayerPrefs.GetInt("MAP_SERIES"))
		{
		case 6:
			{
				SceneManager.ChangeScene("hard_map", SceneManager.Type.Object, true, true, false);
				break;
			}
		case 7:
			{
				SceneManager.ChangeScene("second_map", SceneManager.Type.Object, true, true, false);
				break;
			}
		case 8:
			{
				SceneManager.ChangeScene("hard_second_map", SceneManager.Type.Object, true, true, false);
				break;
			}
		default:
			{
				SceneManager.ChangeScene("map", SceneManager.Type.Object, true, true, false);
				break;
			}
		}
	}

	//==================================================================================================
	private void OnClickExpeditionResetButton(GameObject go)
	{
		UIDialogData param = new UIDialogData(
			Localization.Get("MAP_UI_EXPEDITION_RESET_CONFIRM_CAPTION"), //"拠点へのリセット確認",
			Localization.Get("MAP_UI_EXPEDITION_RESET_CONFIRM"), //"拠点に戻りますか？",
			DialogBase.Type.YesNo, Localization.Get("DIALOG_BUTTON_YES"), Localization.Get("DIALOG_BUTTON_NO"));
		DialogMessage.Open(param, null, delegate(WindowResponse.Reply r)
		{
			// The reset request is sent only when the user accepts the dialog.
			if (r == WindowResponse.Reply.Accept)
			{
				m_map_main.m_map_communication.ResetExpedition();
			}
		});
	}

	//==================================================================================================
	private void OnPointShopButton(GameObject go)
	{
		// The static shop type is set before the scene change so the scout scene opens on
		// DecoPointShop.
		ScoutMain.s_shoptype = ScoutMain.ShopType.DecoPointShop;
		SceneManager.ChangeScene("scout", SceneManager.Type.Object, false, true, false);
	}

	//==================================================================================================
	private void OnChangeModeButton(GameObject go)
	{
		//処理中
		if (m_map_main.IsProcExec())
		{
			return;
		}

		SeManager.PlaySelect();

		// The next map opens with a quest request for hub 0 and quest 0 of the mirrored area.
		GameWork.s_map_start_data.m_is_open_quest = true;
		GameWork.s_map_start_data.m_open_quest_hub = 0;
		GameWork.s_map_start_data.m_open_quest_id = 0;
		// Example: hard area 1000005 becomes normal area 5, and on the other branch normal area 5
		// becomes hard area 1000005.
		if(m_map_main.m_map_func.m_is_hard_mode)
		{
			//今いるのがハードモードならノーマルに変えなきゃだめなのでエリアを-でシリーズ変更
			GameWork.s_map_start_data.m_open_quest_area = m_map_main.m_map_func.GetCurrentAreaId() - 1000000;

			// From hard mode, series 8 returns to second_map and any other series to map.
			switch (PlayerPrefs.GetInt("MAP_SERIES"))
			{
			case 8:
				{
					SceneManager.ChangeScene("second_map", SceneManager.Type.Object, true, true, false);
					break;
				}

			default:
				{
					SceneManager.ChangeScene("map", SceneManager.Type.Object, true, true, false);
					break;
				}
			}
		}
		else
		{
			//今いるのがノーマルならハードモードに変えなきゃだめなのでエリアを+にしてシリーズ変更
			GameWork.s_map_start_data.m_open_quest_area = m_map_main.m_map_func.GetCurrentAreaId() + 1000000;

			// From normal mode, series 7 goes to hard_second_map and any other series to hard_map.
			switch (PlayerPrefs.GetInt("MAP_SERIES"))
			{
			case 7:
				{
					SceneManager.ChangeScene("hard_second_map", SceneManager.Type.Object, true, true, false);
					break;
				}

			default:
				{
					SceneManager.ChangeScene("hard_map", SceneManager.Type.Object, true, true, false);
					break;
				}
			}
		}
	}

    //==================================================================================================
    // ランキングのサブメニュー
    private void OnRankingButton(GameObject go)
    {
		if (RankingButtonEvent != null)
		{
			RankingButtonEvent();
		}
    }

	//==================================================================================================
	private void OnClickGuildButton(GameObject go)
	{
		Guild.Check();
	}
}
