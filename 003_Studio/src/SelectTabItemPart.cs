/*
 * One row of the select tab list, showing a ship or hero from a TabItemData. Setup first calls
 * Init to hide optional parts and clear callbacks, then sets each widget from the data and wires
 * the click delegates. Awake caches every child widget with its starting color, which SetColor
 * later restores or halves to dim the row. The icon is loaded by path from an asset bundle, and
 * the path is kept so that Update can reload a missing texture and SetTexture or OnDestroy can
 * unload it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SelectTabItemPart : MonoBehaviour {
	/// <summary>
	/// Sprite names for the rarity stars; SetRarity picks the job-changed one when
	/// HeroUtil.IsJobChanged holds.
	/// </summary>
	private const string RarityIcon = "icon_rarity";
	private const string RarityIconJobChange = "icon_rarity_jc";

	// ボタン
	public UIEventListener		m_item_button;
	[SerializeField] private UIEventListener		m_info_button;
	// アイコンのサムネイル
	[SerializeField] private UITexture				m_item_icon;
	// アイテムの名称(船の型式とか)
	[SerializeField] private UILabel				m_item_name;
	// テキスト1(乗員数表記)
	[SerializeField] private UICustomLabel			m_text_01;
	// テキスト2(改造時の現在改造レベルと最大改造レベルを表記するためのやつ)
	[SerializeField] private UILabel				m_text_02;
	// レベル表記
	[SerializeField] private UILabel				m_level_label; 
	// ユニットアイコンフレーム(茶色や黄色の四角いやつ)
	[SerializeField] private UISprite				m_unit_frame;
	// ユニットアイコン(戦艦戦闘機の艦種)
	[SerializeField] private UISprite				m_unit_icon;
	// 英雄の転職レベル
	[SerializeField] private UILabel				m_hero_job_level;
	// レア度アイコン
	[SerializeField] private UISprite				m_rarity_icon;
	// あらかじめ登録されている文字列
	[SerializeField] private UILabel				m_cant_set_label;
	// 艦隊長(リーダーアイコン表示)
	[SerializeField] private UISprite				m_leader_icon;
	// 建造中（ドッグアイコン表示)
	[SerializeField] private GameObject				m_not_building_frame;
	[SerializeField] private UILabel				m_not_building_label;
	// 背景
	[SerializeField] private UISprite				m_bg;
	// トラベルポイント艦、英雄編成欄の護衛艦のEXPとアイテム表示を行うための切り替えテキスト
	[SerializeField] private SwitchingTextLabel		m_switching_text;
	// トラベルポイント艦、英雄編成欄の護衛艦のEXPとアイテム表示を行うための切り替え時の動きを行うエフェクト
	[SerializeField] private GameObject				m_travel_point_eff;
	[SerializeField] private GameObject				m_rental;
	[SerializeField] private UILabel				m_rental_label;


	//種類
	public int m_item_index;
	public SELECT_TAB_MENU_TYPE m_tab_menu_type;

	public TabItemData m_tab_item_data;

	//処理まとめ
	private UIWidget[] m_widgets = new UIWidget[0];

	//===ボタン
	System.Action<SelectTabItemPart> m_ItemButtonDelegate;
	protected System.Action<SelectTabItemPart> m_InfoButtonDelegate;
	/// <summary>
	/// Set only through SetButton in Setup; Init clears both first, so a row set up again without
	/// callbacks keeps none of the earlier ones.
	/// </summary>
	public System.Action<SelectTabItemPart> ItemButtonDelegate
	{
		get { return m_ItemButtonDelegate; } set { m_ItemButtonDelegate = value; }
	}
	public System.Action<SelectTabItemPart> InfoButtonDelegate
	{
		get { return m_InfoButtonDelegate; } set { m_InfoButtonDelegate = value; }
	}

	public UISprite BG {
		get { return m_bg; }
	}

	//画像の部分
	private IEnumerator<Texture2D>		m_pict_loader = null;
	private string						m_crnt_pict_path = string.Empty;

	/// <summary>
	/// Width of one rarity star, read in Awake from the sprite as laid out; SetRarity multiplies it
	/// by the rarity.
	/// </summary>
	int m_rarity_star_width;


	void Awake() {
		// Collected once, so SetColor and SetDepth act only on the widgets present at Awake.
		m_widgets = gameObject.GetComponentsInChildren<UIWidget>();
		foreach (var widget in m_widgets) {
			m_widget_dic.Add (widget, widget.color);
		}

		m_rarity_star_width = m_rarity_icon.width;

		//各部のクリックを取得(アタッチ忘れるなよ……)
		if(m_item_button != null) m_item_button.onClick = OnClickItem;
		if(m_info_button != null) m_info_button.onClick = OnClickInfo;
	}

	void Update() {

		// 表示される時にテクスチャが消えているなら読み込み直す
		if (m_item_icon != null && m_item_icon.mainTexture == null) {
			m_item_icon.mainTexture = (Texture2D)ResourceLoader.Load( m_crnt_pict_path );

			if (m_item_icon.mainTexture != null) {
				m_item_icon.alpha = 0;
				var tween_a = TweenAlpha.Begin (m_item_icon.gameObject, 0.2f, 1);
				tween_a.SetStartToCurrentValue ();
				// When the fade ends, the inherited color is applied to the icon again.
				tween_a.onFinished.Add (new EventDelegate(ForceUpdateColor));
			}
		}
	}

	void ForceUpdateColor(){
		var color_inherits = GetComponent< NGUIColorInheritance > ();
		if (color_inherits) {
			color_inherits.UpdateChild (m_item_icon);
		}
	}

	void OnDestroy(){

		// アセットバンドルのロード解放
		AssetBundleData.Unload( m_crnt_pict_path, true );
	}

	void Init() {
		ItemButtonDelegate = null;
		InfoButtonDelegate = null;
		m_leader_icon.gameObject.SetActive (false);
		m_info_button.gameObject.SetActive (false);
		m_rental.gameObject.SetActive (false);
	}

	//名前がない部分にNullを入れてみる
	//まぁ簡単に言うとオブジェクトを無効化する
	public void Setup(
		TabItemData	data,
		System.Action<SelectTabItemPart> select_item	= null,
		System.Action<SelectTabItemPart> select_info	= null
	){
		// Hides the leader icon, info button and rental marker and clears both delegates before
		// the data decides what to show.
		Init ();
		m_tab_item_data = data;

		//画像の更新
		SetTexture (data.texture_path);

		//船の名前
		SetName (data.name);

		//ユニット種別。ここだけis_awokenが関わる。
		SetFrame (data.unit_type, data.id, data.is_awoken, data.job_level);

		//レベル
		SetLevel (data.level);

		//乗員数とEXPコントロール
		SetCrewAndTravel (data.is_travel_point, data.crew_num, data.crew_capacity);

		//文章2
		SetSubText (data.text_02);

		//レア度
		SetRarity (data.rarity, data.job_level);

		//ドッグ
		SetNonBuildingFrame (data.non_building_frame);

		//情報ボタン使用するか
		m_info_button.gameObject.SetActive (data.is_info_button);

		//艦隊長
		m_leader_icon.gameObject.SetActive (data.is_leader);

		//設定不可テキスト
		m_cant_set_label.text = data.none_text;

		//テキストカラー変更
		//艦隊長指定で戦闘艦を外した時に暗くできるようにする
		SetColor (data.none_text == string.Empty);

		//==============================
		//各ボタンのデリゲートを設定する
		//==============================
		SetButton (select_item, select_info);
		//==============================

		//レンタル情報
		SetRentalData( data );
	}

	//color
	Dictionary<UIWidget, Color> m_widget_dic = new Dictionary<UIWidget, Color>();
	/// <summary>
	/// Colors come from the cached originals, not the current ones, so dimming twice still gives
	/// half: an original (1, 0.8, 0.6) becomes (0.5, 0.4, 0.3) with alpha 1. The cant-set label and
	/// the info button background keep their color.
	/// </summary>
	void SetColor(bool active) {
		UISprite	info_button_bg = m_info_button.GetComponentInChildren< UISprite >();
		foreach( var widget in m_widget_dic ){
			if( widget.Key != m_cant_set_label && widget.Key != info_button_bg ){
				if (active) {
					widget.Key.color = widget.Value;
				} else {
					widget.Key.color = new Color (widget.Value.r / 2, widget.Value.g / 2, widget.Value.b / 2);
				}
			}
		}
	}

	//depth
	public void SetDepth(int depth) {
		foreach( var widget in m_widgets ){
			// Adds to each widget's depth, so every call shifts the row again.
			widget.depth += depth;
		}
	}
	public void SetDepth(UIWidget panel) {
		if (panel != null) {
			SetDepth (panel.depth);
		}
	}

	//ボタンのデリゲート設定
	void SetButton(
		System.Action<SelectTabItemPart> select_item	= null,
		System.Action<SelectTabItemPart> select_info	= null
	) {
		// A null argument leaves that delegate as it is; after Init that means no callback.
		if (select_item != null) {
			ItemButtonDelegate = select_item;
		}
		if (select_info != null) {
			InfoButtonDelegate = select_info;
		}
	}

	//名前設定
	public void SetName(string name) {
		m_item_name.gameObject.SetActive (name != string.Empty);
		if (name != string.Empty) {
			m_item_name.text = name;
		}
	}

	//テクスチャ
	void SetTexture (string path) {
		// A null path keeps the current texture, and the same path as now is not reloaded.
		if (path == null) {
			return;
		}

		//今の画像と違うファイルだったら読み込み直す
		if (!path.Equals(m_crnt_pict_path)) {

			// 前テクスチャ＆アセットバンドルのロード解放
			if (m_item_icon.mainTexture != null) {
				m_item_icon.mainTexture = null;
				AssetBundleData.Unload( m_crnt_pict_path, true );
			}

			m_crnt_pict_path = path;

			//画像の読み込み
			AssetBundleManager.LoadFile( path, true );

			var request = (Texture2D)ResourceLoader.Load( m_crnt_pict_path );
			// A failed load leaves the icon transparent, and Update keeps trying to reload it each
			// frame.
			if (request == null) {
				m_item_icon.mainTexture = null;
				m_item_icon.alpha = 0;
			} else {
				m_item_icon.mainTexture = request;
				m_item_icon.alpha = 1;
			}
		}
	}

	void SetFrame( int unit_category, int hero_id, bool is_awoken, int job_level ) {
		// A negative unit type, the TabItemData default that ship rows keep, hides frame and unit
		// icon; the job level text is set only when they show.
		m_unit_frame.gameObject.SetActive( unit_category >= 0 );
		m_unit_icon.gameObject.SetActive( unit_category >= 0 );
		if (unit_category >= 0) {
			m_unit_frame.spriteName = HeroUtil.GetHeroIconFrameName( hero_id, is_awoken );
			m_unit_icon.spriteName  = HeroUtil.GetHeroTypeIconName( hero_id, is_awoken, job_level );
			m_hero_job_level.text = HeroUtil.GetHeroJobLevelStr( job_level );
		}
	}

	void SetLevel( int level ) {
		// A level of 0 or less, including the default -1, hides the label.
		m_level_label.gameObject.SetActive( level > 0 );
		if (level > 0) {
			string label_level = Localization.Get( "COMMON_ICON_LEVEL" );
			m_level_label.text  = string.Format( label_level , level );
		}
	}

	//トラベルポイント
	void SetCrewAndTravel(bool is_travel_point, int crew_num, int crew_capacity) {
		m_text_01.gameObject.SetActive (false);
		m_travel_point_eff.SetActive (false);
		m_switching_text.gameObject.SetActive (false);
		bool is_switch = false;

		if (is_travel_point) {
			int hero_id = -1;
			// The hero is found through personal_id in the user's heroes; an unknown id leaves -1,
			// which then has to pass the base hero list check.
			if(UserDataManager.Heroes.ContainsKey(m_tab_item_data.personal_id)){
				hero_id = UserDataManager.Heroes [m_tab_item_data.personal_id].hero_id;
			}
			if(BaseDataManager.GetBaseData().heroList.ContainsKey( hero_id )) {
				int point_num = HeroUtil.GetEventSpecialPoint(hero_id);
				float exp_num = HeroUtil.GetEventSpecialExp(hero_id);
				List<string>  _switch_text = new List<string>();
				// The item line shows for a positive point count, the exp line only above 1: 1.5
				// shows, 1.0 does not.
				if (point_num > 0) {
					_switch_text.Add (string.Format( Localization.Get( "HERO_ICON_EVENT_SPECIAL_ITEM" ) , point_num));
				}
				if (exp_num > 1) {
					_switch_text.Add (string.Format( Localization.Get( "HERO_ICON_EVENT_SPECIAL_EXP" ) , exp_num));
				}

				if (_switch_text.Count > 0) {
					m_travel_point_eff.SetActive (true);
					m_switching_text.gameObject.SetActive (true);
					m_switching_text.SetText (_switch_text.ToArray ());
					is_switch = true;
				}
			}
		}

		// The crew count shows only when no switching text is shown.
		if(!is_switch) {
			SetCrewNum (crew_num, crew_capacity);
		}
	}

	void SetCrewNum( int crew_num, int crew_capacity ) {
		// A capacity of 0 or less, as the -1 left on ship rows, hides the text; otherwise it
		// reads, for example, 3/5 after the follower icon.
		bool is_text  = crew_capacity > 0;
		if (is_text) {
			m_text_01.gameObject.SetActive (true);
			m_text_01.SetTagText("<icon=font_follower_icon_20>" + crew_num + "/" + crew_capacity);
		}
	}

	//テキスト
	void SetSubText( string text ) {
		m_text_02.gameObject.SetActive (text != string.Empty);
		m_text_02.text = text;
	}

	//レア度
	void SetRarity( int rarity, int job_level ) {
		// The sprite name is chosen even when the icon is hidden.
		m_rarity_icon.gameObject.SetActive(	rarity > 0 );
		// 転職済みかアイコン切り替え
		if (HeroUtil.IsJobChanged (job_level)) {
			m_rarity_icon.spriteName = SelectTabItemPart.RarityIconJobChange;
		} else {
			m_rarity_icon.spriteName = SelectTabItemPart.RarityIcon;
		}
		if (rarity > 0) {
			// For example, a 20-pixel star and rarity 4 give an 80-pixel sprite.
			m_rarity_icon.width = m_rarity_star_width * rarity;
		}
	}

	//Rental
	void SetRentalData( TabItemData data ) {
		m_rental.gameObject.SetActive( data.IsRental() );
		m_rental_label.text = data.rental_text;
	}

	//建造中でない枠
	void SetNonBuildingFrame( bool non_building) {
		m_not_building_frame.SetActive( non_building );
		// The label text is set even when the frame is hidden.
		m_not_building_label.text = Localization.Get("SHIP_BUILDING_LIST_NOT_BUILDING");
	}


	void OnClickItem(GameObject go) {
		// Without a delegate a tap plays no sound and calls nothing.
		if (m_ItemButtonDelegate != null) {
			SeManager.PlaySelect();
			m_ItemButtonDelegate( this );
		}
	}
	void OnClickInfo(GameObject go) {
		if (m_InfoButtonDelegate != null) {
			SeManager.PlaySelect();
			m_InfoButtonDelegate( this );
		}
	}
}
