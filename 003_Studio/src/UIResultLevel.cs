/*
 * Builds the post-battle result panel: the win or lose title, resources, medals, campaign notice,
 * chain-win balloon, hero icons and an animated user exp gauge. Create must run first. It
 * snapshots the pre-battle stats of the sortie heroes and fills the gauge from the stored
 * pre-battle user params. StartLevelUp then reads current user data and sets the drawn and target
 * level and fill values plus a play flag. Update advances the gauge each frame through CalcLevelUp
 * and opens a level-up popup at each level crossing, which stays until clicked. The Show and Set
 * chain methods switch between quest content and guild-chain content.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIResultLevel : MonoBehaviour
{
	private const float EXP_BAR_SPEED = 0.5f;	// ゲージ経過時間

	public UIResult			m_owner;
	public GameObject		m_hero_grid;			// 英雄を配置するグリッド
	public GameObject		m_hero_prefab;			// 英雄のプレハブ
	/// <summary>
	/// Rebuilt by SetResultHeroList with one icon per entry in the pre-battle snapshot;
	/// StartLevelUp requires its length to match the post-battle hero list.
	/// </summary>
	public UIResultHero[]	m_hero_obj_list;		// オブジェクトリスト

	public UILabel			m_title_win_label;
	public UILabel			m_title_lose_label;
	public UILabel			m_gold_label;
	public UILabel			m_food_label;
	public UILabel			m_rank_label;
	public UILabel			m_user_name_label;
	public UILabel			m_user_lv_label;
	public UILabel			m_user_lv_up_label;
	public GameObject		m_user_lv_up_obj;
	public UITweener[]		m_user_lv_up_tweeners;
	public UISprite			m_user_lv_gauge;
	public GameObject		m_star_root;
	public GameObject[]		m_star_obj;
	public GameObject		m_medal_root;
	public GameObject[]		m_medal_obj;
	public float[]			m_medal_anim_wait_time;

	public UILabel			m_clear_time_label;
	public GameObject		m_levelup_prefab;
	public UIResultLevelAnim	m_levelup_obj;
	public UILabel			m_exp_label;

	// キャンペーン
	public GameObject		m_campaign_obj;
	public UILabel			m_campaign_exp_label;

	public GameObject		m_win_balloon;
	public UILabel			m_win_balloon_label;

	public UISprite			m_campaign_bg;
	public UILabel			m_campaign_title;

	/// <summary>
	/// Hero lists shorter than this have their icons' box colliders turned off in
	/// SetResultHeroList.
	/// </summary>
	private const int LIST_SCROLL_COUNT = 7;

	[SerializeField]
	private UIGrid m_grid_for_disp_objs;
	[SerializeField]
	private GameObject[] m_quest_disp_objs;
	[SerializeField]
	private GameObject[] m_guild_chain_disp_objs;
	[SerializeField]
	private UICustomLabel m_guild_chain_point_label;
	[SerializeField]
	private UILabel m_guild_chain_point_name_label;

	/// <summary>
	/// m_hero_old_list holds copied pre-battle values and m_hero_list holds the UserDataManager
	/// hero objects read in StartLevelUp; the two are matched by user_hero_id.
	/// </summary>
	private List<SvUserHeroData>		m_hero_list;
	private List<SvUserHeroData>		m_hero_old_list;
	/// <summary>
	/// Animation state shared by StartLevelUp and ExecLevelUp: while m_level_up_play is true, the
	/// drawn level and fill move toward the target level and fill each frame.
	/// </summary>
	private bool m_level_up_play;
	private int m_draw_lv;
	private float m_draw_exp_amount;
	private int m_tgt_lv;
	private float m_tgt_exp_amount;

	string CAMPAIGN_NORMAL_SPR  = "campaign_bg_02";
	string CAMPAIGN_COMMAND_SPR = "guild_campaign_bg_02";

	private void Awake()
	{
		// Cleared at startup, so no point text shows unless a chain result call fills it.
		m_guild_chain_point_label.text = string.Empty;
	}

	private void Start()
	{
		m_level_up_play				= false;
		m_draw_lv					= 0;
		m_draw_exp_amount			= 0.0f;
		m_tgt_lv					= 0;
		m_tgt_exp_amount			= 0.0f;
		// Clearing the popup reference lets OpenLevelUpAnim create a popup at the first level
		// crossing.
		m_levelup_obj				= null;

		// Default caption; SetGvGChainResultData replaces it, which only lasts if that call comes
		// after Start.
		m_guild_chain_point_name_label.text = Localization.Get("RESULT_GUILD_CHAIN_POINT_NAME");
	}

	private void OnDestory()
	{
	}

	private void Update()
	{
		ExecLevelUp();
	}

	/// <summary>
	/// Order matters: the snapshot must exist before the hero icons are built, and SetExpGauge sets
	/// the gauge fill that StartLevelUp later takes as its starting point.
	/// </summary>
	public void Create()
	{
		CreateOldHeroList();

		SetResultHeroList();

		SetWinLoseLabel();

		// ユーザー情報
		SetUserInfo();
		SetResouce();
		SetExpGauge();

		// メダル
		SetMedal();

		// キャンペーン
		SetCampaign();

		SetChainWinCount();
	}

	public void SetScale()
	{
		for( int i=0 ; i<m_hero_obj_list.Length ; i++ )
		{
			m_hero_obj_list[i].gameObject.transform.localScale = Vector3.one;
		}
	}

	public void SetGuildChainQuestResultData(SvGuildChainQuestResultData guild_chain_result_data)
	{
		m_guild_chain_point_label.SetTagText(guild_chain_result_data.guild_chain_point.ToString());
	}

	public void SetGvGChainResultData(int point)
	{
		m_guild_chain_point_name_label.text = Localization.Get("RESULT_GVG_POINT_NAME");
		m_guild_chain_point_label.SetTagText("<icon=" + "font_gvg_box_icon_24" + ">" + point.ToString());
	}

	public void ShowQuestContens()
	{
		SetDispObjs(true);
	}

	public void ShowGuildChainContents()
	{
		SetDispObjs(false);
	}

	public void ShowGvGChainContents()
	{
		SetDispObjs(false);
	}

	/// <summary>
	/// Quest objects and guild-chain objects are set to opposite states, then the grid is
	/// repositioned so the visible ones are laid out without gaps; GvG chain results use the
	/// guild-chain set.
	/// </summary>
	private void SetDispObjs(bool is_quest)
	{
		foreach (var obj in m_quest_disp_objs)
		{
			obj.SetActive(is_quest);
		}
		foreach (var obj in m_guild_chain_disp_objs)
		{
			obj.SetActive(!is_quest);
		}
		m_grid_for_disp_objs.Reposition();
	}

	/// <summary>
	/// Takes only the first soldier's hero on each ship whose sortie index is not -1, skipping
	/// ships with null soldiers, and copies its ids, level, exp, rarity and job level into new
	/// objects so later changes to UserDataManager do not alter the snapshot.
	/// </summary>
	private void CreateOldHeroList()
	{
		m_hero_old_list = new List<SvUserHeroData>();
		foreach( SvShipAllData ship in UserDataManager.Ships.Values )
		{
			if( ship.sortie_index == -1 ){ continue; }

			if( ship.soldiers == null ){ continue; }
			for( int i=0 ; i<ship.soldiers.Length ; i++ )
			{
				if( i == 0 )
				{
					SvUserHeroData hero_data = new SvUserHeroData();
					hero_data.user_hero_id	= ship.soldiers[i].hero.user_hero_id;
					hero_data.hero_id		= ship.soldiers[i].hero.hero_id;
					hero_data.level			= ship.soldiers[i].hero.level;
					hero_data.exp			= ship.soldiers[i].hero.exp;
					hero_data.rarity		= ship.soldiers[i].hero.rarity;
					hero_data.job_level		= ship.soldiers[i].hero.job_level;
					m_hero_old_list.Add(hero_data);
				}
			}
		}
	}

	/// <summary>
	/// Same ship and soldier filter as CreateOldHeroList, but it stores the UserDataManager hero
	/// objects themselves; StartLevelUp calls it to read the post-battle values.
	/// </summary>
	private void CreateHeroList()
	{
		m_hero_list = new List<SvUserHeroData>();
		foreach( SvShipAllData ship in UserDataManager.Ships.Values )
		{
			if( ship.sortie_index == -1 ){ continue; }

			if( ship.soldiers == null ){ continue; }
			for( int i=0 ; i<ship.soldiers.Length ; i++ )
			{
				if( i == 0 )
				{
					m_hero_list.Add(ship.soldiers[i].hero);
				}
			}
		}
	}

	/// <summary>
	/// Instantiates one UIResultHero per snapshot entry under the grid, resets its scale and
	/// position after AddChild, and hands it the old hero data.
	/// </summary>
	private void SetResultHeroList()
	{
		SvUserHeroData[] hero_data_list = m_hero_old_list.ToArray();
		m_hero_obj_list		= new UIResultHero[hero_data_list.Length];
		UIGrid grid			= m_hero_grid.GetComponent<UIGrid>();
		for( int i=0 ; i<m_hero_obj_list.Length ; i++ )
		{
			SvUserHeroData hero_data = hero_data_list[i];

			// 英雄アイコン作成
			GameObject obj				= SceneManager.Instantiate(m_hero_prefab) as GameObject;
			m_hero_obj_list[i]			= obj.GetComponent<UIResultHero>();
			grid.AddChild(m_hero_obj_list[i].gameObject.transform);
			m_hero_obj_list[i].gameObject.transform.localScale = Vector3.one;
			m_hero_obj_list[i].gameObject.transform.localPosition = Vector3.zero;

			m_hero_obj_list[i].m_owner	= this;
			m_hero_obj_list[i].SetResultHero(hero_data);

			// With fewer than 7 heroes, every icon's collider is disabled; for example, 5 heroes
			// disables all five.
			if( hero_data_list.Length < LIST_SCROLL_COUNT )
			{
				m_hero_obj_list[i].m_box_collider.enabled = false;
			}
		}
	}

	/// <summary>
	/// Shows exactly one of the win and lose titles and picks PvP or quest wording from the battle
	/// mode.
	/// </summary>
	private void SetWinLoseLabel()
	{
		if( m_owner.IsWin() )
		{
			m_title_win_label.gameObject.SetActive(true);
			m_title_lose_label.gameObject.SetActive(false);

			if( BtlMain.GetBtlMain().IsPvPBattle() )
			{
				m_title_win_label.text = Localization.Get("RESULT_PVP_WIN");
			}else{
				m_title_win_label.text = Localization.Get("RESULT_QUEST_WIN");
			}
		}else{
			m_title_win_label.gameObject.SetActive(false);
			m_title_lose_label.gameObject.SetActive(true);

			if( BtlMain.GetBtlMain().IsPvPBattle() )
			{
				m_title_lose_label.text = Localization.Get("RESULT_PVP_LOSE");
			}else{
				m_title_lose_label.text = Localization.Get("RESULT_QUEST_LOSE");
			}
		}
	}

	private void SetUserInfo()
	{
		m_user_name_label.text = UserDataManager.Param.name + Localization.Get("BTL_LBL_PIRATES");
		// Shows the pre-battle level; ExecLevelUp writes each new level into the separate level-up
		// label.
		m_user_lv_label.text = Localization.Get("RESULT_LV") + UIResult.s_old_user_param.level;

		// レベルアップのアニメーション
		m_user_lv_up_tweeners = m_user_lv_up_obj.GetComponentsInChildren<UITweener>( true );
		m_user_lv_up_obj.SetActive(false);
	}

	private void SetMedal()
	{
		// The first Star medals are shown and the rest hidden; for example, 2 stars with 3 medal
		// objects activates indices 0 and 1.
		int Star = m_owner.m_result_data.m_got_star_count;
		m_star_root.SetActive( false );
		m_medal_root.SetActive( true );
		for( int i=0 ; i < m_medal_obj.Length ; i++ )
		{
			if (i < Star) {
				m_medal_obj[i].SetActive( true );
			} else {
				m_medal_obj[i].SetActive( false );
			}
		}
	}

	/// <summary>
	/// The gauge animates from the old level and the current fill to the new level's fraction,
	/// measured between the new level and the next. For example, if level 6 requires 1000 exp and
	/// level 7 requires 1500, then 1200 exp gives 0.4.
	/// </summary>
	public void StartLevelUp()
	{
		int old_lv				= UIResult.s_old_user_param.level;
		int new_lv				= UserDataManager.Param.level;
		int exp					= UserDataManager.Param.exp;

		int start_lv		= new_lv;
		int end_lv			= start_lv + 1;
		m_draw_lv			= old_lv;
		m_draw_exp_amount	= m_user_lv_gauge.fillAmount;
		m_tgt_lv			= new_lv;
		m_tgt_exp_amount	= CalcUserLevelAmount(start_lv, end_lv, exp);

		m_level_up_play		= true;

		// 英雄の取得
		CreateHeroList();
		SvUserHeroData[] hero_new_data = m_hero_list.ToArray();
		// On a count mismatch it returns before the hero level-ups and the exp label are set, but
		// the user gauge still animates because m_level_up_play is already true.
		if( m_hero_obj_list.Length != hero_new_data.Length )
		{
			BtlFunc.DEBUG_WARNING("出撃前にリストアップした英雄と出撃後にもらったUserDataManagerからリストアップした英雄数がちがう");
			BtlFunc.DEBUG_WARNING("OLD = " + m_hero_obj_list.Length.ToString() + " : NEW = " + hero_new_data.Length.ToString() );
			BtlFunc.DEBUG_BREAK();
			return;
		}
		for( int i=0 ; i<m_hero_obj_list.Length ; i++ )
		{
			SvUserHeroData new_hero_data = FindNewUserHeroData(m_hero_obj_list[i].m_old_user_hero_data.user_hero_id);
			// 死亡した場合はnullになる
			if( new_hero_data != null )
			{
				m_hero_obj_list[i].StartLevelUp(new_hero_data);
			}
		}

		// Exp gained is the current exp minus the stored pre-battle exp.
		int result_exp	= UserDataManager.Param.exp - UIResult.s_old_user_param.exp;
		string exp_text	= result_exp.ToString();
		m_exp_label.text	= exp_text;
	}

	private SvUserHeroData FindNewUserHeroData(long old_user_hero_id)
	{
		for( int i=0 ; i<m_hero_list.Count ; i++ )
		{
			if( m_hero_list[i].user_hero_id == old_user_hero_id )
			{
				return m_hero_list[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the fill for exp within level lv. The result is 0 when lv has no level data and 1
	/// when next_lv has none; otherwise it is CalcExpAmount between the two req_exp values.
	/// </summary>
	private float CalcUserLevelAmount(int lv, int next_lv, int exp )
	{
		SvUserLevelData level_data		= BaseDataManager.GetSvUserLevelData(lv);
		SvUserLevelData next_level_data	= BaseDataManager.GetSvUserLevelData(next_lv);

		int start_exp					= 0;
		int end_exp						= 0;
		bool is_max						= false;
		bool is_ng						= false;
		if( level_data != null )
		{
			start_exp					= level_data.req_exp;
		}else
		{
			// 無いはずないんだけどね
			BtlFunc.DEBUG_WARNING("ユーザーレベルデータがありません。 : Lv." + lv );
			BtlFunc.DEBUG_BREAK();
			is_ng						= true;
		}
		if( next_level_data != null )
		{
			end_exp						= next_level_data.req_exp;
		}else
		{
			is_max						= true;
		}

		if( is_ng )
		{
			return 0.0f;
		}else
		if( is_max )
		{
			return 1.0f;
		}

		return CalcExpAmount(exp, start_exp, end_exp);
	}

	private void SetResouce()
	{
		// Resource index 0 is shown as gold and index 1 as food.
		m_gold_label.text   = m_owner.m_result_data.m_got_resouce[0].ToString();
		m_food_label.text   = m_owner.m_result_data.m_got_resouce[1].ToString();
		m_rank_label.text   = "999";
	}

	private void SetExpGauge()
	{
		int start_exp					= UIResult.s_old_user_param.exp;
		int lv							= UIResult.s_old_user_param.level;
		int next_lv						= lv + 1;
		// Fill for the pre-battle exp within the pre-battle level; StartLevelUp later reads it
		// back as the animation's start.
		m_user_lv_gauge.fillAmount		= CalcUserLevelAmount(lv, next_lv, start_exp);
	}

	public void SetDamageRate()
	{
		// Damage rate is one minus the HP ratio of ship 0. On a win it is clamped to 0 to 0.99, so
		// a won battle never shows full damage; a loss is shown unclamped.
		float death_rate			= 1.0f - BtlMain.GetBtlMain().m_game_param.m_ship_hps[0].GetRatio();
		if( m_owner.IsWin() )
		{
			death_rate				= BtlFunc.Clampf( death_rate, 0.00f, 0.99f );
		}
		// Shares m_clear_time_label with SetClearTime, so whichever runs last decides its text.
		m_clear_time_label.text	= string.Format(Localization.Get("RESULT_DAMAGE_RATE"), death_rate);
	}

	public void SetClearTime()
	{
		if( m_owner.IsWin() )
		{
			float limit_time = BtlMain.GetBtlMain().m_game_param.m_time_limit;
			// Remaining time is the limit minus the timer floored to whole seconds; for example, a
			// limit of 180 and a timer of 61.7 gives 119.
			float time = Mathf.Floor( BtlMain.GetBtlMain().m_game_param.m_timer );
			m_clear_time_label.text = UITimeKeeper.FormatToTimeLeftText(limit_time - time, Localization.Get("RESULT_CLEAR_TIME"));

			// 最後のメダル演出終了後に表示する
			int Star = m_owner.m_result_data.m_got_star_count;
			// The delay is indexed by star count, so m_medal_anim_wait_time needs one more entry
			// than the highest star count.
			m_clear_time_label.GetComponent<TweenPosition>().delay = m_medal_anim_wait_time[Star];
			m_clear_time_label.gameObject.SetActive(true);
		}else
		{
			m_clear_time_label.gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// Returns the index of the first threshold that exp is below; for example, exp 150 with {0,
	/// 100, 300} gives 2. If exp reaches every entry, it returns 1.
	/// </summary>
	public static int CalcLevelUpLv(int exp, int[] exp_list)
	{
		for( int i=0 ; i<exp_list.Length ; i++ )
		{
			if (exp < exp_list[i])
			{
				return i;
			}
		}
		return 1;
	}

	/// <summary>
	/// Linear fraction of exp between start_exp and end_exp; for example, 150 between 100 and 300
	/// gives 0.25. A non-positive span returns 1, and exp outside the range is not clamped.
	/// </summary>
	public static float CalcExpAmount(int exp, int start_exp, int end_exp )
	{
		int dif_exp					= ( end_exp - start_exp );
		if( dif_exp > 0 )
		{
			float amount				= (float)( exp - start_exp ) / (float)dif_exp;
			return amount;
		}else
		{
			return 1.0f;
		}
	}

	/// <summary>
	/// Counts each whole level above old_lv as 1.0 and moves draw_amount a tenth of the remaining
	/// distance, with a minimum of 0.001, so the gauge eases out but always progresses. For
	/// example, with old level 5, a drawn fill of 0.4 at level 5 and a target of 0.3 at level 6,
	/// the remaining distance is 1.3 - 0.4 = 0.9, the step is 0.09 and the fill becomes 0.49.
	/// </summary>
	public static void CalcLevelUp(out bool is_end, out bool just_lv_up, ref int draw_lv, ref float draw_amount, int tgt_lv, float tgt_amount, int old_lv )
	{
		is_end					= false;
		just_lv_up				= false;

		// レベル差を考慮
		int lv_dif					= tgt_lv - old_lv;
		int dr_lv_dif				= draw_lv - old_lv;
		float tgt_lv_amount			= lv_dif * 1.0f + tgt_amount;
		float now_lv_amount			= dr_lv_dif * 1.0f + draw_amount;
		float remain_lv_amount		= ( tgt_lv_amount - now_lv_amount );

		draw_amount					+= BtlFunc.Clampf( remain_lv_amount * 0.1f, 0.001f, 100.0f );

		// Below the target level, reaching 1.0 moves to the next level at fill 0 and flags the
		// crossing. At the target level, the fill snaps to tgt_amount once reached and the
		// animation ends.
		if( draw_lv < tgt_lv )
		{
			// 描画レベルが目的値よりも低い
			if( draw_amount >= 1.0f )
			{
				draw_lv				+= 1;			// 次のレベルへ
				draw_amount			= 0.0f;
				just_lv_up			= true;
			}
		}else
		{
			if( draw_amount >= tgt_amount )
			{
				draw_amount			= tgt_amount;
				is_end				= true;
			}
		}
	}

	/// <summary>
	/// Runs every frame; each call advances one step that is not scaled by elapsed time.
	/// </summary>
	private void ExecLevelUp()
	{
		if( m_level_up_play == false )
		{
			return;
		}

		bool is_end;
		bool just_lv_up;
		CalcLevelUp(out is_end, out just_lv_up, ref m_draw_lv, ref m_draw_exp_amount, m_tgt_lv, m_tgt_exp_amount, UIResult.s_old_user_param.level );
		m_user_lv_gauge.fillAmount	= m_draw_exp_amount;

		// Runs once per level crossed, so a gain of several levels replays the event and the
		// tweeners each time. The event reports the target level, while the label shows the drawn
		// level just reached.
		if( just_lv_up )
		{
			object[] eventValues = new object[1];
			eventValues[0] = new Dictionary<string, object>() 
			{ 
				{ "category", "GAMEPLAY" }, 
				{ "value", m_tgt_lv },
			};
			GoAnalytics.TrackEvent("Level_achievement", eventValues);

			m_user_lv_up_obj.SetActive(true);
			if( m_user_lv_up_tweeners != null )
			{
				foreach (UITweener t in m_user_lv_up_tweeners)
				{
					t.ResetToBeginning();
					t.PlayForward();
				}
			}
			m_user_lv_up_label.text	= Localization.Get("RESULT_LV") + m_draw_lv;

			// A value of -1 leaves that line out of the popup; a max is passed only when the
			// server data shows it rose.
			int stamina = -1;
			int friend  = -1;

			if(m_owner.m_sv_levelup_data != null)
			{
				int stamina_up_limit = m_owner.m_sv_levelup_data.stamina_max - m_owner.m_sv_levelup_data.stamina_max_before;
				int friend_up_limit  = m_owner.m_sv_levelup_data.friend_max  - m_owner.m_sv_levelup_data.friend_max_before;
				if(stamina_up_limit > 0)
					stamina = m_owner.m_sv_levelup_data.stamina_max;
				if(friend_up_limit > 0)
					friend  = m_owner.m_sv_levelup_data.friend_max;
			}

			OpenLevelUpAnim(stamina, friend);
		}

		if( is_end )
		{
			m_level_up_play = false;
		}
	}

	/// <summary>
	/// Creates a popup only when none is open, so crossings before a click share one popup that
	/// keeps the first call's values.
	/// </summary>
	private void OpenLevelUpAnim(int stamina_max, int friend_max)
	{
		if(m_levelup_obj == null)
		{
			GameObject levelup_obj = SceneManager.Instantiate(m_levelup_prefab) as GameObject;
			levelup_obj.transform.parent        = this.transform;
			levelup_obj.transform.localPosition = Vector3.zero;
			levelup_obj.transform.localScale    = Vector3.one;
			m_levelup_obj = levelup_obj.GetComponent<UIResultLevelAnim>();
			m_levelup_obj.SetLevelUpAnimText(stamina_max, friend_max);
			m_levelup_obj.m_levelup_listener.onClick += OnClickedLevelUpAnim;
		}
	}

	/// <summary>
	/// Unsubscribes before destroying, then clears the reference so a later crossing can open a new
	/// popup.
	/// </summary>
	public void OnClickedLevelUpAnim( GameObject go )
	{
		if(m_levelup_obj != null)
		{
			m_levelup_obj.m_levelup_listener.onClick -= OnClickedLevelUpAnim;
			GameObject.Destroy(m_levelup_obj.gameObject);
			m_levelup_obj = null;
		}
	}

	private void SetCampaign()
	{
		SvCampaignData svCampaignData;
		// When a quest exp campaign is active, its text gets {0} replaced by param1; otherwise the
		// campaign object keeps whatever state it had.
		bool @is = CampaignUtil.IsBattleCampaign( out svCampaignData, CampaignTypeDef.QUEST_EXP_RATE );
		if( @is )
		{
			m_campaign_obj.SetActive(true);
			string text = svCampaignData.text;
			int param1 = svCampaignData.param1;
			text = text.Replace ("{0}", param1.ToString ());
			m_campaign_exp_label.text = text;

			// イベントが通常バトルパンチかイベント指令
			if(svCampaignData.is_guild_cmd == 1) {
				m_campaign_bg.spriteName = CAMPAIGN_COMMAND_SPR;
				m_campaign_title.text    = Localization.Get("COMMON_COMMAND_LABEL");
			} else {
				m_campaign_bg.spriteName = CAMPAIGN_NORMAL_SPR;
				m_campaign_title.text    = Localization.Get("COMMON_CAMPAIN_LABEL");
			}
		}
	}

	/// <summary>
	/// Guild chain counts rounds since start_round and plain chain counts from round, and both add
	/// one for a win. For example, a won guild chain at round 3 with start_round 1 gives 3. Any
	/// other battle gives 0, which hides the balloon.
	/// </summary>
	private void SetChainWinCount()
	{
		int winCount = 0;
		if( BtlMain.GetBtlMain().IsGuildChainBattle())
		{
			winCount = ( GameWork.s_btl_start_data.round - GameWork.s_btl_start_data.start_round );
			if (m_owner.IsWin())
			{
				++winCount;
			}
		}
		else if( BtlMain.GetBtlMain().IsChainBattle())
		{
			winCount = GameWork.s_btl_start_data.round ;
			if( m_owner.IsWin())
			{
				++winCount;
			}
		}
		else
		{
			winCount = 0;
		}

		SetWinCount( winCount );
	}

	/// <summary>
	/// A positive count shows the balloon with {0} replaced, using the GvG wording when
	/// IsGvGChainBattle is true.
	/// </summary>
	private void SetWinCount(int win_count)
	{
		if(win_count > 0)
		{
			if(BtlMain.GetBtlMain().IsGvGChainBattle())
			{
				m_win_balloon.SetActive(true);

				string txt = Localization.Get("BTL_LBL_GVG_WIN_COUNT");
				txt        = txt.Replace("{0}", win_count.ToString());

				m_win_balloon_label.text = txt;
			}
			else
			{
				m_win_balloon.SetActive(true);

				string txt = Localization.Get("BTL_LBL_CHAIN_WIN_COUNT");
				txt        = txt.Replace("{0}", win_count.ToString());

				m_win_balloon_label.text = txt;
			}
		}
		else
		{
			m_win_balloon.SetActive(false);
		}
	}
}
