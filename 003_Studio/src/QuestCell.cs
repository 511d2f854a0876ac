/*
 * Fills in one quest list cell: background and kind icons, texts, badge, medals, reward icons,
 * stamina, resources and the start, raid, recommend and fever drink buttons. A caller sets it up
 * through the public Set methods. SetBG stores the quest id that SetMedals and Update later read,
 * and SetMedals stores the medal count that SetButtonActive and Update use to decide whether the
 * raid button shows. Drop lists are merged without duplicates and handed to QuestItemWindow when
 * the item info button is clicked. Open builds the fever drink button if SetFeaverDrinkButton
 * flagged the cell, then passes the navigation text to the callback given to SetCellOpenDelegate,
 * while Update counts down a friend share end time on the start button.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class QuestCell : OpenAjustCell
{
	public GameObject m_button_start;
	public GameObject m_resource;
	public UILabel m_button_start_caption;
	public UISprite m_bg;
	public UILabel m_title_text;
	public UILabel	m_detail_text;
	public string m_navigate_text;
	public UILabel m_achive_contition_title;
	public UILabel 	m_achive_contition_text;
	public GameObject m_badge;
	public UISprite m_badge_bg;
	public UILabel m_badge_text;

	public GameObject m_sp_item_root;
	public GameObject m_sp_item_s_root;
	public UIGrid m_sp_item_grid;
	public UIGrid m_sp_item_s_grid;
	public UILabel[] m_sp_item_text;
	public UILabel m_sp_item_text_s;
	public UICustomLabel m_stamina_text;
	public UISprite m_stamina_bg;
	public UILabel	m_potential_text;
	public UILabel	m_potential_num;
	public UILabel 	m_reward_text;
	public UICustomLabel	m_resource_num;
	public UILabel 	m_clear_text;
	public GameObject m_cultivate;
	public UILabel	m_clutivate_text;
	public UISprite m_quest_kind_icon;
    public UISprite m_quest_kind_frame;
    public AsyncTexture m_quest_kind_hero_tex;
	public UILabel m_quest_kind_text;
	public UILabel m_max_sortie;
	public UISprite m_medals;
	public UIEventListener m_item_info_button;
	/// <summary>
	/// Invoked from Open with the navigation text; left null, no callback runs.
	/// </summary>
	private System.Action<string> onCellOpen;
	public GameObject m_disable_obj;
	public UILabel m_disable_text;
	public GameObject m_chain_battle;
	public GameObject m_recommend_button;
	public UILabel m_recommend_label;

	/// <summary>
	/// Fever drink controls are hidden in Awake and built only in Open, once SetFeaverDrinkButton
	/// has flagged the cell.
	/// </summary>
	public GameObject m_feaver_drink_root = null;
	public UIEventListener m_feaver_drink_button = null;
	public AsyncTexture m_feaver_drink_tex = null;

    public CampaignPartsPercentQuest m_campaign_parts;
	
	public UIWidget m_sp_item_bg;
	public UIEventListener m_guild_chain_ranking_button; // ギルドチェインミッション　ランキングボタン
	public UIEventListener m_guild_chain_log_button;	 // ギルドチェインミッション　ログボタン
	public GameObject[] m_guild_chain_show_obj;			// ギルドチェイン時表示オブジェクト
	public GameObject[] m_guild_chain_hide_obj;			// ギルドチェイン時非表示オブジェクト

	public GameObject m_button_raid; //レイドボタン

	public UILabel m_customlabel_raid_title;	//レイドタイトル用ラベル
	public UICustomLabel m_customlabel_raid_txt;		//レイドテキスト用ラベル


	/// <summary>
	/// Filled by SetDropItemList and SetFixedDropItemList and never cleared here, so repeated calls
	/// keep adding distinct entries.
	/// </summary>
	private List<SvItemData> m_items = new List<SvItemData>();
	private List<SvFixedItemData> m_fixed_items = new List<SvFixedItemData>();
	/// <summary>
	/// Set by SetFeaverDrinkButton; the area is the one checked for a fever campaign after a drink
	/// is used.
	/// </summary>
	private bool m_is_chest_event;
	private int m_chest_event_area = 0;
	/// <summary>
	/// Stored by SetMedals; SetButtonActive and Update show the raid button only when this is above
	/// zero.
	/// </summary>
	private int m_medal_count;
	/// <summary>
	/// Stored by SetBG and read by SetMedals and Update for the raid lookup, so SetBG must run
	/// before SetMedals.
	/// </summary>
	private int m_quest_id;

	/// <summary>
	/// Passed to QuestItemWindow, which shows its three-star panel only when the value is above
	/// zero.
	/// </summary>
	private int m_cp;

	/// <summary>
	/// セルを開く時のコールバックを指定.
	/// </summary>
	public void SetCellOpenDelegate( System.Action<string> del )
	{
		this.onCellOpen = del;
	}

	/// <summary>
	/// kind indexes the three parallel name tables below as kind - 1, so it must lie between 1 and
	/// 16, the length of each table; kind 1 picks quest_cell_bg_01, quest_symbol_icon_01 and
	/// quest_symbol_frame_01. The kind caption is looked up after the remap, so EVENT quests also
	/// show the OUTLAND caption.
	/// </summary>
	public void SetBG( int kind, int quest_id)
	{
		// 見た目が一緒なのでイベントは 背景色を赤グラデーションを使う
		if( kind == GlobalDefine.QuestKind.EVENT )
		{
			kind = GlobalDefine.QuestKind.OUTLAND;
		}
		
		string[] bg_texture_names = 
		{
			"quest_cell_bg_01",
			"quest_cell_bg_02",
			"quest_cell_bg_03",
			"quest_cell_bg_04",
			"quest_cell_bg_05",
			"quest_cell_bg_06",
			"quest_cell_bg_06",
            "quest_cell_bg_06",
			"quest_cell_bg_06",
			"quest_cell_bg_06",
            "quest_cell_bg_06", // 34
            "quest_cell_bg_06", // 35
			"quest_cell_bg_05", // 36
			"quest_cell_bg_06", // 37
            "quest_cell_bg_06", // 38
			// 特殊任務
			"quest_cell_bg_03",// 39
		};
		
		string[] tex_names = 
		{
			"quest_symbol_icon_01",
			"quest_symbol_icon_02",
			"quest_symbol_icon_03",
			"quest_symbol_icon_04",
			"quest_symbol_icon_05",
			"quest_symbol_icon_06",
			"quest_symbol_icon_06",
            "quest_symbol_icon_07",
			"quest_symbol_icon_06",
			"quest_symbol_icon_06",
            "quest_symbol_icon_06", // 34
            "quest_symbol_icon_06", // 35
			"quest_symbol_icon_05", // 36
			"quest_symbol_icon_06", // 37
            "quest_symbol_icon_06", // 38
			// 特殊任務
            "quest_symbol_icon_03",// 39

		};
		
		string[] symbol_name_texture = 
		{
			"quest_symbol_frame_01",
			"quest_symbol_frame_02",
			"quest_symbol_frame_02",
			"quest_symbol_frame_04",
			"quest_symbol_frame_05",
			"quest_symbol_frame_06",
			"quest_symbol_frame_06",
            "quest_symbol_frame_06",
			"quest_symbol_frame_06",
			"quest_symbol_frame_06",
            "quest_symbol_frame_06", // 34
            "quest_symbol_frame_06", // 35
			"quest_symbol_frame_05", // 36
			"quest_symbol_frame_06", // 37
            "quest_symbol_frame_06", // 38
			// 特殊任務
			"quest_symbol_frame_02"
		};
		
		m_bg.spriteName = bg_texture_names[kind - 1];

		// Hero quests show the texture of the hero currently playing the awakening quest for this
		// quest's hero; other kinds hide that texture and keep only the icon sprite.
		if( kind == GlobalDefine.QuestKind.HERO )
		{
			m_quest_kind_icon.spriteName = tex_names[kind - 1];
			HeroPersonalData hero_data = BaseDataManager.GetHeroPersonalDataFromQuestID(quest_id);

			int playing_hero_mst_id = HeroUtil.GetUnderAwakeningQuestPlayingHeroId(hero_data.m_personal_data.id);
			m_quest_kind_hero_tex.SetTexture(HeroUtil.GetTexturePath(playing_hero_mst_id, CharacterData.CHARA_TEX_SIZE.M_SIZE));
		}
		else
		{
			m_quest_kind_icon.spriteName = tex_names[kind - 1];
			m_quest_kind_hero_tex.gameObject.SetActive(false);
		}
		m_quest_kind_frame.spriteName = symbol_name_texture[kind - 1];
		
		m_quest_kind_text.text = Localization.Get( "QUEST_LIST_KIND_" + kind.ToString() );
		m_quest_id = quest_id;
		// The raid caption is built only when the cell has a raid button and the quest has raid
		// data. The key cost is colored as short when there is no raid key record (category
		// RAID_KEY, id 0) or fewer keys than the cost; Update repeats this when a friend share
		// ends.
		if (m_button_raid != null) {
			var questRaidBaseData = BaseDataManager.GetQuestRaidBaseData(quest_id);
			if (questRaidBaseData != null) {
				m_customlabel_raid_title.text = Localization.Get("QUEST_RAID_BUTTON");
				string tagMessage = "<icon=font_item_quest_raid_key_icon_24>" + questRaidBaseData.cost_raid_key.ToString();

				var raidKeyData = UserDataManager.GetItemData((int)GlobalDefine.ItemCategory.RAID_KEY, 0);
				if (raidKeyData == null || questRaidBaseData.cost_raid_key > raidKeyData.num) {
					ColorCode.ApplyColor_String(ref tagMessage, ColorType.LessResource);	
				}
				else {
					ColorCode.ApplyColor_String(ref tagMessage, ColorType.JackBlack);	
				}
				m_customlabel_raid_txt.SetTagText(tagMessage);
			}
		}
	}

	/// <summary>
	/// Turns each &lt;BR&gt; into a newline, then replaces {0}, {1}, ... with texts[i] in index
	/// order; with texts null only the line breaks change. Example: "Defeat {0}&lt;BR&gt;x{1}" with
	/// {"boss", "3"} gives "Defeat boss", a newline, then "x3". Placeholders at or beyond
	/// texts.Length stay as written.
	/// </summary>
	string GenerateQuestText( string org_text, string[] texts )
	{
		string result_text = org_text.Replace( "<BR>", "\n" );
		if( texts != null )
		{
			for( int i = 0;i < texts.Length;++i )
			{
				result_text = result_text.Replace( "{" + i + "}", texts[i] );
			}
		}
		return result_text;
	}

	public void SetTitleAndDetail( string title, string detail , string navigate, int achive_condition, string[] texts)
	{
		m_title_text.text = GenerateQuestText( title , texts);
		m_detail_text.text = GenerateQuestText( detail , texts);
		// Kept as a string rather than shown; Open hands it to the cell-open callback.
		m_navigate_text = GenerateQuestText( navigate , texts);
		// The achievement condition arrives as a data table text id, not a ready string.
		m_achive_contition_text.text = DataTableManager.GetText( achive_condition );
		m_potential_text.text = Localization.Get( "QUEST_LIST_ENEMY_POWER" );
		m_achive_contition_title.text = Localization.Get( "QUEST_LIST_ACHIVE_CONTITION" );
		m_clear_text.text = Localization.Get( "QUEST_LIST_CLEAR" );
		m_reward_text.text = Localization.Get( "QUEST_LIST_REWARD" );
		m_clutivate_text.text = Localization.Get( "QUEST_LIST_CULTIVATE" );
	}

	public void SetBadge( bool is_new , bool is_event, bool is_clear )
	{

		string[] badge_texture = 
		{
			"ornament_bg_02",
			"ornament_bg_03"
		};
		
		// EVENT takes priority over NEW. With neither flag set the badge root is deactivated, and
		// no branch here reactivates it.
		if( is_event == true )
		{
			m_badge_bg.spriteName = badge_texture[1];
			m_badge_text.text = "EVENT";
		}
		else if( is_new == true )
		{
			m_badge_bg.spriteName = badge_texture[0];
			m_badge_text.text = "NEW!";
		}
		else
		{
			m_badge.SetActive( false );
		}
		
		// The cleared marker is toggled independently of the badge.
		m_clear_text.gameObject.SetActive( is_clear );
	}


	/// <summary>
	/// Must follow SetBG, because the raid lookup uses m_quest_id.
	/// </summary>
	public void SetMedals(int medals)
    {
		m_medal_count = medals;
		if (this.m_button_raid != null) {
			var questRaidBaseData = BaseDataManager.GetQuestRaidBaseData(this.m_quest_id);
			// The raid button is destroyed and the field nulled when the quest has no raid data,
			// costs no keys or has no medals, so every later null check skips it. Otherwise it is
			// clickable only at exactly 3 medals.
			if (questRaidBaseData == null || questRaidBaseData.cost_raid_key == 0 || medals == 0) {
				UnityEngine.GameObject.Destroy(this.m_button_raid);
				m_button_raid = null;
			}
			else if( medals == 3) {
				this.m_button_raid.GetComponent<UIButton>().isEnabled = true;
			}
			else {
				this.m_button_raid.GetComponent<UIButton>().isEnabled = false;
			}
		}
		
		if (medals == 0) {
			m_medals.gameObject.SetActive(false);
		}
		else {
			// The medal sprite is widened to one height per medal, e.g. height 24 with 2 medals
			// gives width 48; zero medals hides it instead.
			m_medals.width = m_medals.height * medals;
		}
    }

	/// <summary>
	/// Reparents go under root at the local origin with unit scale, so the grid can place it.
	/// </summary>
	public void SetChild(GameObject root, GameObject go)
	{
		var tf = go.transform;
		tf.parent = root.transform;
		tf.localPosition = Vector3.zero;
		tf.localScale = Vector3.one;
	}

	// アイコンをここでくっつける
	public void SetItemIcon(int kind, int[] ids, bool chain_battle = false)
	{		
		var idx = 0;
		if (ids == null || ids.Length == 0) {
			m_sp_item_bg.gameObject.SetActive (false);
		} else {
			// The reward root moves right by half of an 88-wide slot for each extra icon, and the
			// background is sized to fit: 1 id gives x -175 and 88x88, 3 ids give x -87 and
			// 264x88. With no ids the background is hidden.
			m_sp_item_root.transform.localPosition=new Vector3(-175+44*(ids.Length-1),-404,0);
			m_sp_item_bg.SetDimensions (88*ids.Length, 88);
		}
		m_chain_battle.SetActive (chain_battle);
		// Cleared first, so only the hero, ticket and ship cases set a caption.
		m_sp_item_text_s.text = string.Empty;

		switch(kind)
		{
		case GlobalDefine.RewardKind.REWARD_HERO:
		{
			//※現在報酬に設定されているものは魔鏡だけ
			m_sp_item_text_s.text = Localization.Get("QUEST_LIST_QUEST_REWARD");

			// Each id gets two matching icons, one in the large grid and one in the small grid.
			foreach( var _id in ids ) {
				
				var item_data = UserDataManager.GetItemData(kind, _id);
				int user_hold = ( item_data!= null ) ? item_data.num : 0;
				var hero_data = CharaHero.GetSvHeroData(_id);
				// Reads held over required, e.g. 2 held of 5 gives "2/5"; a missing item record
				// counts as 0. Only label 0 is written, so with several ids the last one wins.
				string poster_num = user_hold.ToString() + "/";
				poster_num += hero_data.wanted_poster.ToString();
				m_sp_item_text[0].text = poster_num;

				ItemIcon icon = IconBase.Create<ItemIcon>( IconType.Item );
				icon.SetItem( kind, _id, 0 );
				icon.SetDepth( 5 );
				icon.SetButtonStyle( false );
				icon.SetNoneNumFlag( false );
				SetChild(m_sp_item_grid.gameObject,icon.gameObject);

				ItemIcon icon2 = IconBase.Create<ItemIcon>( IconType.Item );
				icon2.SetItem( kind, _id, 0 );
				icon2.SetDepth( 5 );
				icon2.SetButtonStyle( false );
				icon2.SetNoneNumFlag( false );

				// 魔鏡もちかつ掲示書を警邏枚数分持っている
				var personalData = BaseDataManager.GetHeroPersonalData(hero_data.personal_id);
				// Once the total held reaches the required count for a story character, both icons
				// go to the disabled state, the count label drops to half alpha and the small
				// caption is hidden.
				var _isHaveNum = (item_data != null && item_data.total_num >= hero_data.wanted_poster && personalData.m_personal_data.is_story_chara == 1);
				if(_isHaveNum)
				{
					UIButtonColor c = icon.GetButtonScale().gameObject.GetComponent<UIButtonColor>();
					c.isEnabled		= false;
					c.SetState(UIButtonColor.State.Disabled, true);
					
					UIButtonColor c_2 = icon2.GetButtonScale().gameObject.GetComponent<UIButtonColor>();
					c_2.isEnabled	= false;
					c_2.SetState(UIButtonColor.State.Disabled, true);

					m_sp_item_text[0].alpha = 0.5f;
					m_sp_item_text_s.gameObject.SetActive(false);
				}
				
				SetChild(m_sp_item_s_grid.gameObject,icon2.gameObject);
			}

			// The grids lay out their new children on their next update.
			m_sp_item_grid.repositionNow = true;
			m_sp_item_s_grid.repositionNow = true;
		}
		break;
		case GlobalDefine.RewardKind.REWARD_INVITE_TICKET:
		{
			//※現在報酬に設定されているものは契約書だけ
			m_sp_item_text_s.text = Localization.Get("QUEST_LIST_QUEST_REWARD");

			foreach( var _id in ids ) {
				ItemIcon icon = IconBase.Create<ItemIcon>( IconType.Item );
				icon.SetItem( kind, _id, 1 );
				icon.SetDepth( 5 );
				icon.SetButtonStyle( false );
				icon.SetNoneNumFlag( false );
				SetChild(m_sp_item_grid.gameObject,icon.gameObject);
				
				ItemIcon icon2 = IconBase.Create<ItemIcon>( IconType.Item );
				icon2.SetItem( kind, _id, 1 );
				icon2.SetDepth( 5);
				icon2.SetButtonStyle( false );
				icon2.SetNoneNumFlag( false );
				SetChild(m_sp_item_s_grid.gameObject,icon2.gameObject);
			}

			m_sp_item_grid.repositionNow = true;
			m_sp_item_s_grid.repositionNow = true;
			// Ticket rewards end with both captions cleared, overriding the caption set at the
			// start of the case.
			m_sp_item_text[0].text = string.Empty;
			m_sp_item_text_s.text = string.Empty;
		}
		break;
		case GlobalDefine.RewardKind.REWARD_SHIP:
		{
			m_sp_item_text_s.text = Localization.Get("QUEST_LIST_QUEST_REWARD");

			foreach( var id in ids ) {
				ShipIcon icon = IconBase.Create<ShipIcon>( IconType.Ship );
				icon.SetShip( id, 1 ,false );
				icon.DisableLevel();
				icon.SetDepth( 5 );
				SetChild(m_sp_item_grid.gameObject,icon.gameObject);

				ShipIcon icon2 = IconBase.Create<ShipIcon>( IconType.Ship );
				icon2.SetShip( id, 1 ,false );
				icon2.DisableLevel();
				icon2.SetDepth( 5 );
				SetChild(m_sp_item_s_grid.gameObject,icon2.gameObject);

				// Each ship gets its own name label, so m_sp_item_text needs at least as many
				// entries as ids. Labels center on 88-wide slots: 2 ids give x -44 and 44; 3 ids
				// give -88, 0 and 88 (ids.Length * 88 / 2 uses integer division).
				m_sp_item_text[idx].text = ItemUtil.GetItemName( kind, id );
				m_sp_item_text[idx].transform.localPosition = new Vector3( ( -44 + ( idx + 1 ) * 88 - ( ids.Length * 88 / 2 )), -25, 0 );
				++idx;
			}

			m_sp_item_grid.repositionNow = true;
			m_sp_item_s_grid.repositionNow = true;
		}
		break;
		default:
		{
			// Any other reward kind hides every child of the reward root, and also the small
			// reward root unless this is a chain battle.
			if( chain_battle == false )
			{
				m_sp_item_s_root.SetActive( false );
			}
			for( int _idx = 0; _idx < m_sp_item_root.transform.childCount; _idx++ ) {
				m_sp_item_root.transform.GetChild( _idx ).gameObject.SetActive( false );
			}
		}
		break;
		}
	}


	/// <summary>
	/// Guild chain quests show the player's current guild chain stamina against the defined maximum
	/// instead of stamina_num. Other quests pass the cost and quest identity to the campaign parts,
	/// which format it behind the stamina icon.
	/// </summary>
	public void SetExpendStamina( int stamina_num , int area_id, int quest_type, int quest_id, int activate_condition, int activate_parameter)
	{
		// ギルドチェインミッション時スタミナを上書き
		if (quest_type == GlobalDefine.QuestType.GUILD_CHAIN)
		{
			m_stamina_text.SetTagText(string.Format(Localization.Get("GUILD_CHAIN_QUEST_CELL_STAMINA"), UserDataManager.Param.guild_chain_stamina, BaseDataManager.GetDefineData(DefineDataType.GUILD_CHAIN_STAMINA_MAX)));
		}
		else
		{
			m_campaign_parts.SetNumber("<icon=font_stamina_icon_32>{0}",stamina_num ,area_id, quest_type, quest_id );
		}
	}

	public void SetPotentialNum( int potential )
	{
		m_potential_num.text = SimFunc.GetResourcesStr( potential );
	}

	public void SetCultivate( bool b )
	{
		m_cultivate.SetActive( b );
	}

	/// <summary>
	/// 獲得状況げっと
	/// </summary>
	public void SetResouce( int gold, int food, int plunder_gold_ship ,int plunder_food_ship ,int gem,int ship )
	{
		// Gold and food always share the first line. A second line starts only when gem or ship is
		// nonzero, so gold 100, food 50, gem 0, ship 0 stays on one line. ship is an item id whose
		// name is shown, not a count.
		string resource_string =  	 "<icon=font_gold_icon_32>" + gold;
			resource_string += 		" <icon=font_food_icon_32>" + food;

		//逐次折り返し
		if( gem != 0 || ship != 0 ) 
		{
			resource_string += "\n";
		}
		if( gem != 0 )
		{
			resource_string += "<icon=font_gem_icon_32>" + gem + " ";
		}
		if( ship != 0 )
		{
			resource_string += "<icon=font_ship_icon_32>" + ItemUtil.GetItemName( (int)GlobalDefine.ItemCategory.SHIP, ship );
		}

		m_resource_num.SetTagText(resource_string);
	}

	public void SetMaxSortie( int max )
	{
		m_max_sortie.text = "×" + max;
	}

	/// <summary>
	/// The caption is reset here, and Update may append a countdown later. The raid button shows
	/// only when the start button is active and at least one medal is recorded.
	/// </summary>
	public void SetButtonActive( bool active )
	{
		m_button_start.GetComponent<UIButton>().isEnabled = active;
		m_button_start_caption.text = Localization.Get( "QUEST_LIST_START" );

		if (m_button_raid != null) {
			m_button_raid.SetActive(active && m_medal_count > 0);
		}
	}

	private bool m_is_friend_share;
	private DateTime m_friend_share_end;
	/// <summary>
	/// フレンド応援中
	/// </summary>
	public void SetFriendShare( bool b, DateTime end )
	{
		m_is_friend_share = b;
		m_friend_share_end = end;
	}

	/// <summary>
	/// 編成推奨補助ボタンの初期化
	/// </summary>
	public void SetRecommendButton( SvQuestData quest_data)
	{
		m_recommend_label.text = Localization.Get("QUEST_LIST_RECOMMEND");
		// Clearing the old handler first keeps a reused cell from stacking click handlers.
		UIEventListener.Get(m_recommend_button).onClick = null;

		// Shown only when the quest has a suggested deck image, and clickable only once the player
		// has a record for this quest.
		bool enable = !String.IsNullOrEmpty(quest_data.suggest_deck_img);
		m_recommend_button.SetActive(enable);

		if( enable )
		{
			var button = m_recommend_button.GetComponent<UIButton>();
			
			button.isEnabled = (QuestUtil.GetUserQuestByID(quest_data.id) != null);

			UIEventListener.Get(m_recommend_button).onClick = (GameObject go) => 
			{
				// 編成補助から編成画面に飛ぶ
				System.Action _on_hensei_button_call = delegate()
				{
					// Replays the start button's click, so that button's UIEventListener onClick
					// must be assigned before the recommend window calls back.
					UIEventListener.Get(m_button_start).onClick(m_button_start);
				};
				// 編成補助を生成して開く
				RecommendDeckWindow.CreateAndOpen(quest_data, _on_hensei_button_call);
			};
		}
	}

	/// <summary>
	/// Only flags the cell and records the area; the button itself is built in Open through
	/// OpenFeverDrinkButton.
	/// </summary>
	public void SetFeaverDrinkButton( SvQuestData quest_data )
	{
		this.m_is_chest_event = true;
		this.m_chest_event_area = quest_data.area_id;
	}
	void OpenFeverDrinkButton()
	{
		m_feaver_drink_root.SetActive( true );
		// The icon texture path comes from the FEVER_DRINK entry of the item table.
		ClItemData item_data = DataTableManager.GetData< ClItemData >( (int)GlobalDefine.ItemCategory.FEVER_DRINK );
		m_feaver_drink_tex.SetTexture("Assets/Download/Textures/Item/S/" + item_data.item_icon_name + ".png");
		
		int item_id = MapChestEvent.m_event_data.effect_item_id;
		int item_num = 0;	
		// The held count stays 0 when the player has no FEVER_DRINK category or no entry for the
		// event's effect item id.
		if( UserDataManager.Items.ContainsKey( (int)GlobalDefine.ItemCategory.FEVER_DRINK ) == true && UserDataManager.Items[ (int)GlobalDefine.ItemCategory.FEVER_DRINK ].ContainsKey( item_id ) == true )
		{
			item_num = UserDataManager.Items[ (int)GlobalDefine.ItemCategory.FEVER_DRINK ][ item_id ].num;
		}
		
		m_feaver_drink_button.GetComponent<UIButton>().isEnabled = item_num > 0;
		// item_num is captured by this handler, so the decrement after a use carries over to later
		// clicks.
		m_feaver_drink_button.onClick = ( go ) => {
			UIDialogData dialog_data = DataTableManager.GetData< UIDialogData >( 47 );
			DialogBase.SetContextFormatStrings( new String[]{ Localization.Get( item_data.explanation_id ) + "\n<icon=font_item_fever_drink_24>x1" } );

			DialogPossessResource.Open( dialog_data, 
			                           null, 
			                           ( rep ) => 
 			{
				// Only a positive reply sends the request to use one drink.
				if( rep == WindowResponse.Reply.POSITIVE )
				{
					// 飲む！
					ConnectBase connect = new ConnectBase();
					connect.Request( GameUseItemRequest.Create( (int)GlobalDefine.ItemCategory.FEVER_DRINK , item_id, 1 )
					                , ( success, resp ) =>
					{	
						if( success == true )
						{
							bool enabled = false;
							SvCampaignData campaign;
							// After a successful use, fever is switched on in the map UI when a
							// chest fever campaign exists and is valid for the stored area;
							// otherwise it is switched off.
							if( CampaignUtil.HasCampaign( out campaign, CampaignTypeDef.CHEST_EVENT_FEVER ,this.m_chest_event_area, (int)GlobalDefine.CampaignActValueKind1.ENEMY_TERRITORY, 0) == true
							&& CampaignUtil.IsCampaignValid( campaign, this.m_chest_event_area, (int)GlobalDefine.CampaignActValueKind1.ENEMY_TERRITORY, 0) == true )
							{
								SingletonBase<MapMain>.Instance.m_map_ui.SetChestEventFever( campaign, true );
								enabled = true;
							}
							
							if( enabled == false )
							{
								SingletonBase<MapMain>.Instance.m_map_ui.SetChestEventFever( campaign, false );
							}
							// The local inventory is reduced without waiting for a refresh, and
							// the button is disabled once none remain.
							UserDataManager.Items[ (int)GlobalDefine.ItemCategory.FEVER_DRINK ][ item_id ].num -= 1;
							--item_num;
							m_feaver_drink_button.GetComponent<UIButton>().isEnabled = item_num > 0;
							SingletonBase<UIInstantMessage>.Instance.Add( Localization.Get( "CHEST_MAP_FEAVER_DRINK_USE" ), ColorType.InstMessage_Accept );
						}
					}
					, false , true );
				}
			},
			(int)GlobalDefine.ItemCategory.FEVER_DRINK,
			item_num,
			true
			);
		};
	}

	/// <summary>
	/// While a friend share is active, the start caption shows the remaining seconds every frame.
	/// Once the end time passes, the start button is disabled and the flag cleared, so this runs
	/// once. The raid button and key cost label are then rebuilt as in SetBG.
	/// </summary>
	protected override void Update()
	{
		if( m_is_friend_share== true )
		{
			DateTime now = TimeUtil.Now;
			if( m_friend_share_end > now )
			{
				m_button_start_caption.text = Localization.Get( "QUEST_LIST_START" ) + "\n" + SimFunc.GetTimeString( (int)( m_friend_share_end - now ).TotalSeconds );
			}
			else
			{
				m_button_start.GetComponent<UIButton>().isEnabled = false;
				m_button_start_caption.text = Localization.Get( "QUEST_LIST_START" );
				m_is_friend_share = false;
				if (m_button_raid != null) {
					// Here raid visibility depends only on the medal count, not on the start
					// button state.
					m_button_raid.SetActive((m_medal_count > 0));
					var questRaidBaseData = BaseDataManager.GetQuestRaidBaseData(this.m_quest_id);
					if (questRaidBaseData != null) {
						m_customlabel_raid_title.text = Localization.Get("QUEST_RAID_BUTTON");
						string tagMessage = "<icon=font_item_quest_raid_key_icon_24>" + questRaidBaseData.cost_raid_key.ToString();
						
						var raidKeyData = UserDataManager.GetItemData((int)GlobalDefine.ItemCategory.RAID_KEY, 0);
						if (raidKeyData == null || questRaidBaseData.cost_raid_key > raidKeyData.num ) {
							ColorCode.ApplyColor_String(ref tagMessage, ColorType.LessResource);	
						}
						else {
							ColorCode.ApplyColor_String(ref tagMessage, ColorType.JackBlack);	
						}
						m_customlabel_raid_txt.SetTagText(tagMessage);
					}

				}
			}
		}

		base.Update();
	}

	/// <summary>
	/// ドロップアイテムを重複なしで登録
	/// </summary>
	public void SetDropItemList( SvItemData[] items)
	{
		// Entries are duplicates only when category, id and num all match. Adding {1, 5, 2} twice
		// keeps one entry, but {1, 5, 3} adds a second.
		foreach( var _item in items) {
			var item = _item;
			if(m_items.Find( param => param.category == item.category && param.id == item.id && param.num == item.num) == null) {
				m_items.Add(item);
			}
		}
	}

	/// <summary>
	/// 確定ドロップアイテムを重複なしで登録
	/// </summary>

	public void SetFixedDropItemList( SvFixedItemData[] items)
	{
		foreach( var _item in items) {
			var item = _item;
			// Fixed drops are compared only on the fields of their reward.
			if(m_fixed_items.Find( param => param.reward.category == item.reward.category && param.reward.id == item.reward.id && param.reward.num == item.reward.num) == null) {
				m_fixed_items.Add(item);
			}
		}
	}

	public void CheckDropItemButton()
	{
		// Call after the drop lists are filled. && binds tighter than ||, so the handler is wired
		// when either list has entries; with both empty the button is disabled and no handler is
		// set.
		if(m_fixed_items != null && m_fixed_items.Count > 0 || m_items != null && m_items.Count > 0) {
			m_item_info_button.onClick = OnClickItemInfo;
		} else {
			m_item_info_button.gameObject.GetComponent<UIButton>().isEnabled = false;
		}
	}

	// イベント3つ星の報酬用
	public void Set3StarReward(int cp)
	{
		// Stored for OnClickItemInfo; it stays 0 unless this is called.
		m_cp = cp;
	}

	/// <summary>
	/// クエストボタンの非アクティブ化(開催前、開催外表示用)
	/// </summary>
	public void SetDisable(string disable_text)
	{
		// Shows the overlay and its text; the start button itself is not disabled here.
		this.m_disable_obj.SetActive(true);
		this.m_disable_text.text = disable_text;
	}

	/// <summary>
	/// ギルドチェイン用に表示を変更する
	/// </summary>
	public void SetGuildChainMode()
	{
		// The ranking and log buttons are wired first. Every object in the hide list is turned off
		// before those in the show list are turned on, so an object in both lists ends up visible.
		m_guild_chain_ranking_button.onClick = OnClickGuildChainRanking;
		m_guild_chain_log_button.onClick = OnClickGuildChainLog;
		
		foreach (var disable_obj  in m_guild_chain_hide_obj)
		{
			disable_obj.SetActive(false);
		}
		foreach (var show_obj in m_guild_chain_show_obj)
		{
			show_obj.SetActive(true);
		}
	}

	void OnClickItemInfo( GameObject go )
	{
		// Passes the accumulated lists with no close callback.
		QuestItemWindow.Open( m_items, m_fixed_items, null, m_cp );
	}

	void OnClickGuildChainRanking(GameObject go)
	{
		RankingWindow.OpenGuildRanking(GuildRankingCountTypeDef.GUILD_CHAIN_POINT, 0);
	}
	
	
	void OnClickGuildChainLog(GameObject go)
	{
		GuildChainBattleLogWindow.CreateAndOpen(0);
	}

	/// <summary>
	/// クエストボタンのカラー非アクティブ化(開催前、開催外表示用)
	/// </summary>
	public void SetDisableCollor()
	{
		// Without includeInactive, only widgets on active objects are found, so widgets activated
		// later keep their color.
		var m_widgets = this.transform.GetComponentsInChildren<UIWidget>();
		foreach(var widget in m_widgets)
		{
			widget.color = Color.gray;
		}
	}

	public override void Open()
    {
		// The base open runs first. The fever drink button is built only for chest event cells,
		// then the navigation text goes to the callback if one is set.
		base.Open();
		if(m_is_chest_event == true)
		{
			OpenFeverDrinkButton();
		}
		if( null != onCellOpen ) {
			onCellOpen( m_navigate_text );
		}
	}

	public override void Close() 
	{
		base.Close();
	}

	public override void Awake()
    {
		// Fever drink controls start hidden and appear only through OpenFeverDrinkButton.
		m_feaver_drink_root.SetActive( false );
		base.Awake();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

}
