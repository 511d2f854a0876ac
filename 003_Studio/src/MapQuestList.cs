/*
 * Shows a modal list of quests on the map and turns the player's pick into a battle start.
 * MapQuestList.Open builds a MapQuestWindow, which creates one QuestCell per quest and wires each
 * cell's start and raid buttons through MapQuestInfo back to Selected with that quest's list
 * index. A start reply spends stamina and then opens sortie selection. A raid reply spends
 * stamina, then raid keys, buying any missing keys first, and opens sortie selection in raid mode.
 * Close restores the map UI and camera, and m_is_open stops a second window from opening.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MapQuestList : MonoBehaviour
{
	/// <summary>
	/// Set by SetQuestList; the indexes reported by the window point into this array, so it must be
	/// set before Open and stay unchanged while the window is shown.
	/// </summary>
	private SvQuestAllData[] m_quest_list;
	public MapMain m_map_main;
	private	bool m_is_open;
	/// <summary>
	/// Index into m_quest_list of the last selected quest; reset to -1 each time the list opens.
	/// </summary>
	private int m_last_select_quest = -1;
	/// <summary>
	/// Window created by Open; Close calls its Close only for the StartRTS reply.
	/// </summary>
	public MapQuestWindow m_window;
	/// <summary>
	/// Raid keys the player lacks for the selected raid quest; computed in QuestRaid and reset to 0
	/// after the purchase callback.
	/// </summary>
	private int m_buy_key_num;

	void Start ()
	{
		m_is_open = false;
	}

	void Update ()
	{
	}

	public void SetQuestList(SvQuestAllData[] quest_list)
	{
		m_quest_list = quest_list;
	}
	
	//開く
	public void Open()
	{
		// A second Open while the list is already open does nothing, so at most one window exists
		// at a time.
		if( m_is_open == false )
		{
			m_last_select_quest = -1;
			m_is_open = true;
			// Set to true while the list is shown; Close sets it back to false.
			m_map_main.m_map_ui.AvoidAreaTitle( true );

			//モーダルでクエスト一覧を表示用
			m_window = MapQuestWindow.Open(m_quest_list
			                               ,new Action<MapQuestWindowResponse.Reply, int>(Selected), null
			                               , null, new Action<MapQuestWindowResponse.Reply>(Close));
		}
	}

	/// <summary>
	/// Reply handler passed to the window. index is the clicked cell's position, which matches the
	/// position in m_quest_list because cells are created in array order.
	/// </summary>
	private void Selected(MapQuestWindowResponse.Reply rep, int index)
	{
		m_last_select_quest = index;
		// Cleared here and set again only by OpenSortieSelect, so a normal start never keeps raid
		// mode from an earlier raid.
		GameWork.s_map_start_data.m_is_quest_raid = false;

		if(rep == MapQuestWindowResponse.Reply.StartRTS)
		{
			// Records the chosen quest globally; the QuestUtil.GetLast* calls in the cost and
			// sortie steps read from this record.
			QuestUtil.SetLastQuest(m_quest_list[m_last_select_quest].quest_id);

			// The stamina cost is the base cost adjusted by the campaign rate for this area, quest
			// type and quest id. The callback receives whether the consumption succeeded.
			ResourceConsumeManager.PlayInstruction(ConsumeType.Stamina
			                                       , CampaignUtil.GetCost( QuestUtil.GetLastBaseQuest().stamina_cost, CampaignTypeDef.QUEST_REQ_STAMINA_RATE, QuestUtil.GetLastAreaId(), QuestUtil.GetLastQuestType(), QuestUtil.GetLastQuestId() )
			                                       , (bool b) =>
			                                         {
			                                         	// The window closes whether or not the stamina was
			                                         	// spent.
			                                         	Close(rep);
			                                         	if ( b )
			                                         	{
			                                         		GameWork.s_map_start_data.m_is_pvp_battle = false;
			                                         		GameWork.s_map_start_data.m_is_ga_battle = false;
			                                         		GameWork.s_map_start_data.m_is_gvg_chain_battle = false;
			                                         		// [一条クリア後チュートリアル]
			                                         		TutorialManager.RequestTutorial_Ingame( new TutorialIngameDef[3] { TutorialIngameDef.MAP_SortieSelect, TutorialIngameDef.MAP_SortieSelect2, TutorialIngameDef.MAP_SortieSelect3 } );
			                                         		// Opens sortie selection limited to the quest's
			                                         		// max_sortie and passes SetDramaStartBeforeRTS on as
			                                         		// the next step.
			                                         		BtlStart.SortieSelect( QuestUtil.GetLastBaseQuest().max_sortie, m_map_main.SetDramaStartBeforeRTS );
			                                         	}
			                                         	else
			                                         	{
			                                         		// When stamina was not spent, the recorded quest is
			                                         		// forgotten so later code does not act on it.
			                                         		QuestUtil.ClearLastQuest();
			                                         	}
			                                         },
			                                         null );

		}
		else if ( rep == MapQuestWindowResponse.Reply.ItemDetail )
		{
			QuestUtil.SetLastQuest(m_quest_list[m_last_select_quest].quest_id);
			// Raid path. Unlike the start path, the campaign cost is looked up with quest type and
			// quest id given as 0, and the result goes to QuestRaid.
			ResourceConsumeManager.PlayInstruction(ConsumeType.Stamina
			                                       , CampaignUtil.GetCost( QuestUtil.GetLastBaseQuest().stamina_cost, CampaignTypeDef.QUEST_REQ_STAMINA_RATE, QuestUtil.GetLastAreaId(), 0, 0 )
			                                       , QuestRaid, null );
		}
	}

	//閉じる
	public void Close( MapQuestWindowResponse.Reply rep )
	{
		m_map_main.m_map_ui.AvoidAreaTitle( false );
		m_map_main.m_map_camera.RepositPosition();

		// Removes UI registered under the map_quest group.
		UIManager.ClearGroup("map_quest");

		// Only StartRTS closes the window from here. When this method runs as the window's
		// eventClosed, it is called from the window's own OnClosed.
		if ( rep == MapQuestWindowResponse.Reply.StartRTS) 
		{
			m_window.Close();	
		}

		m_is_open = false;
	}

	//開いているかチェックする
	public bool IsOpen()
	{
		return m_is_open;
	}

	//消費チケットのチェックと提案画面へ遷移
	private void QuestRaid( bool success )
	{
		// success is the result of the stamina consumption started in Selected.
		if (success) 
		{
			int questID = m_quest_list[m_last_select_quest].quest_id;
			SvQuestRaidBaseData _raidData = BaseDataManager.GetQuestRaidBaseData(questID);
			SvItemData _itemData = UserDataManager.GetItemData( (int)SvItemCategory.RAID_KEY, 0 );
			// Keys to buy = required keys minus keys owned, floored at 0. For example, cost 3 with
			// 1 owned gives 2, and cost 3 with 5 owned gives 0. A missing item record counts as 0
			// owned.
			m_buy_key_num = (_raidData.cost_raid_key - ( ( _itemData != null ) ? _itemData.num : 0 )) >= 0 ? (_raidData.cost_raid_key - ( ( _itemData != null ) ? _itemData.num : 0)) : 0;

			// Enough keys are already owned, so the window closes and sortie selection opens
			// directly.
			if (m_buy_key_num == 0) 
			{
				Close( MapQuestWindowResponse.Reply.StartRTS );
				OpenSortieSelect();
			} 
			else 
			{
				// Consumes the full key cost. A purchase request for m_buy_key_num keys and
				// CallBackBuyQuestRaidKey are handed over with it, and that callback opens sortie
				// selection.
				ResourceConsumeManager.Consume( ConsumeType.RaidKey, _raidData.cost_raid_key
				                               , (bool result) =>
				                                 {
				                                 	// The window closes after the consumption whatever
				                                 	// its result.
				                                 	Close( MapQuestWindowResponse.Reply.StartRTS );
				                                 },
				                               	true
				                               , GameBuyQuestRaidKeyRequest.Create( m_buy_key_num ), CallBackBuyQuestRaidKey );
			}
		}
		else
		{
			// Stamina was not spent, so the recorded quest is cleared.
			QuestUtil.ClearLastQuest();
		}
	}
	
	/// <summary>
	/// Handles the raid key purchase response. It stores the returned currency and items before
	/// opening sortie selection, then reports the gems spent.
	/// </summary>
	private void CallBackBuyQuestRaidKey(bool success, ServerWebResponse response)
	{
		if ( success )
		{
			GameBuyQuestRaidKeyResponse data = (GameBuyQuestRaidKeyResponse)response;
			
			//ユーザ情報を更新
			UserDataManager.SetUserCp( data.user_cp );
			UserDataManager.SetUserItems( data.user_items );

			OpenSortieSelect();

			// Takes the first shop product whose item category is raid key, for its gem price.
			SvShopProduct category = Array.Find( BaseDataManager.GetBaseData().shopProductList, delegate(SvShopProduct a){ return a.item.category == (int)SvItemCategory.RAID_KEY; } );
			// Gems spent = keys bought × gem price per key; for example, 2 keys at 50 gems gives
			// 100. Math.Max keeps the reported value at 0 or above.
			long value = m_buy_key_num * category.req_gem;

			GoAnalytics.TrackEvent( "Buy_a_raid_key", new Dictionary<string, object>(){{ "category", "Gem_Spend" }, { "value", Math.Max(0, value) }}  );
		}

		// Reset whether or not the purchase succeeded.
		m_buy_key_num = 0;
	}
	
	/// <summary>
	/// 出撃隻数選択画面を開く
	/// </summary>
	private void OpenSortieSelect()
	{
		// Marks the sortie as a raid and clears the PvP and GA battle flags before opening sortie
		// selection for the last recorded quest.
		GameWork.s_map_start_data.m_is_quest_raid = true;
		GameWork.s_map_start_data.m_is_pvp_battle = false;
		GameWork.s_map_start_data.m_is_ga_battle = false;
		BtlStart.SortieSelect( QuestUtil.GetLastBaseQuest().max_sortie, m_map_main.SetDramaStartBeforeRTS );
	}
}


/// <summary>
/// 母港クエスト詳細のClosedで返却する値
/// </summary>
public class MapQuestWindowResponse
{
	public enum Reply
	{
		Close,				// ウィンドウを閉じる(OnClosedで返却)
		StartRTS,			// リアルタイムシミュレーションを開始する(OnSelectedで返却)
		ItemDetail,			// アイテムの詳細を表示する
	}
	
	/// <summary>
	/// Default no-op handlers, so the window can call them even when Open was given null.
	/// </summary>
	public Action eventOpend = ()=>{};
	public Action<MapQuestWindowResponse.Reply> eventClosed = (MapQuestWindowResponse.Reply rep)=>{};
}

/// <summary>
/// モーダルで開く、母港クエスト詳細
/// </summary>
public class MapQuestWindow : WindowContentBase
{
	protected MapQuestWindowResponse m_response = new MapQuestWindowResponse();
	/// <summary>
	/// Reply handed to eventClosed when the window closes.
	/// </summary>
	protected MapQuestWindowResponse.Reply m_reply;
	
	//母港クエスト詳細クラスのインスタンスをエディタから設定して使う
	public MapQuestInfo map_quest_info = null;			// 母港クエスト詳細
	
	//リストNGUI
	public GameObject m_scroll_list;
	/// <summary>
	/// Cells in the same order as the quest array; filled by CreateCell.
	/// </summary>
	public List<QuestCell> m_quest_cell;

	/// <summary>
	/// リストクエストセルを生成する
	/// </summary>
	private void CreateCell(SvQuestAllData[] quest_list, Action<string> cell_open)
	{
		// The button arrays are sized to the quest count so button i matches quest i. A raid slot
		// stays null for a cell without a raid button.
		int length = quest_list.Length;

		map_quest_info.m_button_start = new UIEventListener[length];
		map_quest_info.m_button_raid = new UIEventListener[length];

		//親のTransform
		Transform parent = this.m_scroll_list.transform;
		
		//UnityOBJ 登録
		GameObject objOriginal = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Map/quest_cell.prefab") as GameObject;
		// Local y of the first cell; each later cell is placed 160 below the one before.
		float y = 218f;
		
		// The previous cell's next anchor; null for the first cell, so each cell is linked to the
		// cell above it.
		Transform anchor = null;
		
		//初期化
		m_quest_cell = new List<QuestCell>();
		
		//[友情ゲー]エフェ飲みチェック　先頭から1要素だけ取ってチェック。他のクエストに状態をコピーすることが既存処理である。
		bool is_drink_effer = false;
		
		// Only the first quest's area is checked, and the result applies to every cell. An empty
		// list skips the check and leaves the flag false.
		if( quest_list.Length > 0 )
		{
			SvQuestData _check_quest_data = QuestUtil.GetBaseQuestByID( quest_list[0].quest_id ) as SvQuestData;
			SvEventData _event_data = BaseDataManager.GetEventDataByAreaId( _check_quest_data.area_id );
			if( _event_data != null && _event_data.effect_item_id != 0 )
			{
				is_drink_effer = true;
			}
		}
		
		for(int i = 0 ; i < length ; i++ )
		{	
			SvQuestAllData addData = quest_list[i];
			SvQuestData baseQuestData = QuestUtil.GetBaseQuestByID(quest_list[i].quest_id);
			
			//Object生成
			GameObject obj = SceneManager.Instantiate(objOriginal) as GameObject;
			Transform tf = obj.transform;
			tf.parent = parent;
			tf.localPosition = new Vector3(0, y, 0);
			tf.localScale = new Vector3(1,1,1);
			
			QuestCell cell = obj.GetComponent<QuestCell>();
			
			//セルの接続を行う
			cell.SetAnchor(anchor);
			anchor = cell.m_next_anchor;
			
			//保持OBJの取得
			bool is_play = (QuestUtil.GetUserQuestByID(quest_list[i].quest_id) != null);
			
			
			
			//プレイ済みかどうかを確認
			cell.SetButtonActive(is_play);
			
			// A quest with no user record cannot be played; if its serif_text is non-empty, the
			// cell is disabled showing that text.
			if(!is_play)
			{
				//見えるが遊べないクエスト
				if(!string.IsNullOrEmpty(baseQuestData.serif_text))
				{
					cell.SetDisable(baseQuestData.serif_text);
				}
			}
			
			//戦闘をしないクエスト
			if(!QuestUtil.IsPlayableQuest(baseQuestData.type))
			{
				// A non-playable quest type disables the cell whatever its user record is, even
				// when serif_text is empty.
				cell.SetDisable(baseQuestData.serif_text);
			}
			
			//背景画像の表示
			cell.SetBG(baseQuestData.type, baseQuestData.id);
			
			//クエスト名と詳細の表示
			cell.SetTitleAndDetail(baseQuestData.title_text, baseQuestData.detail_text, baseQuestData.serif_text, baseQuestData.achive_condition, addData.general_text);
			
			//バッチ表示のセット
			cell.SetBadge( addData.is_new == 1, false, addData.is_cleared == 1 );
			
			//◆達成評価
			cell.SetMedals( addData.best_point );
			
			//◆報酬
			if( baseQuestData.win_ship_list != null && baseQuestData.win_ship_list.Length > 0 )
			{
				// Ship rewards: a cleared quest passes kind 0 with no list, and an uncleared one
				// passes kind 4 with the ship list. The last argument is true only for chain
				// battles with more than one round.
				if( addData.is_cleared == 1 )
				{
					cell.SetItemIcon( 0, null, baseQuestData.chain_battle_round > 1 );
				}
				else
				{
					cell.SetItemIcon( 4, baseQuestData.win_ship_list, baseQuestData.chain_battle_round > 1 );
				}
			}
			else
			{
				// Without ship rewards, one icon is shown for the quest's special item with its
				// own item kind.
				int[] icons = new int[1] { baseQuestData.win_sp_item_id };
				cell.SetItemIcon( baseQuestData.win_sp_item_kind,  icons, baseQuestData.chain_battle_round > 1 );
			}
			
			cell.SetCultivate( baseQuestData.cultivate_id1 != 0 || baseQuestData.cultivate_map_id != 0 );
			
			//◆消費ゲージ
			cell.SetExpendStamina(baseQuestData.stamina_cost
			                      , baseQuestData.area_id
			                      , baseQuestData.type
			                      , baseQuestData.id
			                      , baseQuestData.activate_condition
			                      , baseQuestData.activate_parameter );
			
			//◆CP獲得量
			SvMapData map_data = BaseDataManager.GetMapData(baseQuestData.area_id);
			// Shown values are base values times the area's map ratio, truncated toward zero; for
			// example, potential 100 with power_ratio 1.5 shows 150. Gold, food and gem in the
			// next call use reward_ratio the same way, and the ship reward shows 0 once the quest
			// is cleared.
			cell.SetPotentialNum( (int)(baseQuestData.potential * map_data.power_ratio) );
			
			//◆海域の種類、報酬の豪華さによって表示ボタンが変化
			cell.SetResouce( (int)(baseQuestData.win_gold * map_data.reward_ratio)
			                 , (int)(baseQuestData.win_food * map_data.reward_ratio)
			                 , baseQuestData.gold_ship_num
			                 , baseQuestData.food_ship_num
			                 , (int)(baseQuestData.win_gem * map_data.reward_ratio)
			                 , addData.is_cleared != 0 ? 0 : baseQuestData.win_ship );
			
			cell.SetMaxSortie( baseQuestData.max_sortie );
			
			//◇報酬リスト
			if( baseQuestData.reward_pack_list != null )
			{
				foreach( int _pack_id in baseQuestData.reward_pack_list )
				{
					// Zero ids are empty slots and are skipped; each other pack's items are added
					// to the cell in list order.
					if( _pack_id == 0 )
						continue;
					
					SvItemData[] items = BaseDataManager.GetQuestRewardPackList(_pack_id);
					cell.SetDropItemList( items );
				}
			}
			if( baseQuestData.reward_fixed_list != null )
			{
				foreach( int _pack_id in baseQuestData.reward_fixed_list )
				{
					if( _pack_id == 0 )
						continue;
					
					SvFixedItemData[] items = BaseDataManager.GetQuestFixedRewardPackList( _pack_id );
					cell.SetFixedDropItemList( items );
				}
			}
			
			cell.CheckDropItemButton();
			
			//◇ギルド3スターボーナス
			{
				SvQuest3starData star_data = BaseDataManager.GetSvQuest3starData(baseQuestData.id);
				// Quests without three-star data show 0.
				cell.Set3StarReward( star_data != null ? star_data.three_star_cp : 0 );
			}
			
			//◆タイタイムのクエストならばフレンド共有のアイコンを点灯させる
			cell.SetFriendShare( baseQuestData.type == (int)SvQuestType.FRIEND_INVITE, TimeUtil.GetDateTime( quest_list[ i ].expiration_time, true ) );
			//◇お薦めメニュー
			cell.SetRecommendButton(baseQuestData);
			if( is_drink_effer )
			{
				cell.SetFeaverDrinkButton( baseQuestData );
			}
			
			//オープンのコールバックを設定
			cell.SetCellOpenDelegate(cell_open);
			
			if( baseQuestData.type == (int)SvQuestType.GUILD_CHAIN )
			{
				cell.SetGuildChainMode();
			}
			
			// A quest requested to open on arrival is expanded once, and the flag is cleared so
			// later builds do not open it again.
			if( GameWork.s_map_start_data.m_is_open_quest && GameWork.s_map_start_data.m_open_quest_id == baseQuestData.id )
			{
				cell.Open();
				GameWork.s_map_start_data.m_is_open_quest = false;
			}
			
			m_quest_cell.Add(cell);
			
			// Stored at index i so the position count in OnClicked maps back to the quest index.
			map_quest_info.m_button_start[i] = cell.m_button_start.GetComponent<UIEventListener>();
			
			if ( cell.m_button_raid != null )
			{
				map_quest_info.m_button_raid[i] = cell.m_button_raid.GetComponent<UIEventListener>();
			}
			
			y -= 160f;
		}
		// Cleared even when no cell matched, so an unmatched request does not carry over to the
		// next build.
		GameWork.s_map_start_data.m_is_open_quest = false;
	}

	/// <summary>
	/// 母港クエスト詳細の情報をセットする
	/// </summary>
	public void Set(SvQuestAllData[] quest_list, Action<MapQuestWindowResponse.Reply, int> selected, Action<string> cell_open)
	{
		// Cells must be created first, because Initialize hooks the button arrays that CreateCell
		// fills.
		MapQuestWindowDetail info = this.map_quest_info;
		this.CreateCell( quest_list, cell_open );
		info.Initialize( selected );
	}
	
	/// <summary>
	/// ウィンドウを開いた時の処理を追加　※オーバーライド
	/// </summary>
	protected override void OnOpend()
	{
		base.OnOpend();
		m_response.eventOpend();
	}
	
	/// <summary>
	/// ウィンドウを閉じた後の処理を追加　※オーバーライド
	/// </summary>
	protected override void OnClosed()
	{
		base.OnClosed();
		m_response.eventClosed( this.m_reply );
		// The window is destroyed after reporting its reply, so it is not reused after closing.
		this.DestroyWindow();
	}
	
	/// <summary>
	/// 母港クエスト詳細のインスタンスを生成する
	/// </summary>
	public static MapQuestWindow Open(SvQuestAllData[] quest_list, Action<MapQuestWindowResponse.Reply, int> selected, Action<string> cell_open
	                                  , Action opend, Action<MapQuestWindowResponse.Reply> closed)
	{
		//windowの作成
		MapQuestWindow window = WindowBase.Create<MapQuestWindow>(
			"Assets/Resources/Prefabs/Interfaces/Map/map_quest_window.prefab"
			, PANEL_TYPE.UI_DIALOG
			, UIAnchor.Side.TopRight);
		
		// A null callback keeps the default no-op handler.
		if ( opend != null )
		{
			window.m_response.eventOpend = opend;
		}
		
		if(closed != null)
		{
			window.m_response.eventClosed = closed;
		}

		//母港クエスト詳細をセット
		window.Set( quest_list, selected, cell_open );
		
		//開く
		window.Open();
		
		return window;
	}

	/// <summary>
	/// 母港クエスト詳細の基底クラス
	/// </summary>
	public abstract class MapQuestWindowDetail
	{
		/// <summary>
		/// Receives the reply and the clicked quest's index.
		/// </summary>
		protected Action<MapQuestWindowResponse.Reply, int> eventReply;

		public abstract void Initialize(Action<MapQuestWindowResponse.Reply, int> callback);

		protected abstract void OnClicked(GameObject go);
	}

	/// <summary>
	/// 母港クエスト詳細を定義したクラス
	/// </summary>
	[System.Serializable]
	public class MapQuestInfo : MapQuestWindowDetail
	{
		public UIEventListener[] m_button_start = null;
		public UIEventListener[] m_button_raid = null;
		
		/// <summary>
		/// 初期化
		/// </summary>
		public override void Initialize( Action<MapQuestWindowResponse.Reply, int> callback )
		{
			this.eventReply = callback;
			
			//リスト分ボタンイベントを設定
			foreach( UIEventListener item in m_button_start )
			{
				// Every start button is expected to exist; raid entries may be null and are
				// skipped below.
				item.onClick = OnClicked;
			}
			
			foreach( UIEventListener item in m_button_raid )
			{
				if( item != null )
				{
					item.onClick = OnClickedRaid;
				}
			}
		}
		
		/// <summary>
		/// 選択イベント
		/// </summary>
		protected override void OnClicked(GameObject go)
		{
			// Finds the clicked button by comparing instance ids; its position in m_button_start
			// is reported as the quest index.
			int i = 0;
			foreach( UIEventListener item in m_button_start )
			{
				if ( go.GetInstanceID() == item.gameObject.GetInstanceID() )
				{
					SeManager.PlaySelect();
					this.eventReply(MapQuestWindowResponse.Reply.StartRTS, i);
				}
				i++;
			}
		}
		
		/// <summary>
		/// Same lookup over the raid buttons. Null slots are still counted so the index matches the
		/// quest list, and the search stops at the first match.
		/// </summary>
		protected void OnClickedRaid(GameObject go)
		{
			int i = 0;
			foreach( UIEventListener item in m_button_raid )
			{
				if( item != null && go.GetInstanceID() == item.gameObject.GetInstanceID() )
				{
					SeManager.PlaySelect();
					this.eventReply(MapQuestWindowResponse.Reply.ItemDetail, i);
					break;
				}
				i++;							
			}
		}
	}	
}
