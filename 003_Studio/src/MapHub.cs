/*
 * Holds one map hub: its id and position go to and from a text stream, and Load builds a 3D map
 * marker and a 2D screen-space icon from prefabs, using master data looked up by area and hub id.
 * Most other methods change those two containers, so they need Load to have run first; Enable,
 * SetNext, SetFriendShare and UpdatePosition check for null containers instead. Treasure types
 * take their own branch almost everywhere: they use the treasure button, arrow and animation
 * rather than the icon button, badge and label. Clicks go to the registered delegates with the
 * area id and hub id, and drags and presses go to the map camera.
 */
using UnityEngine;

public class MapHub : BinaryData
{
	/// <summary>
	/// Called by OnClickButton with the area id first and the hub id second.
	/// </summary>
	public delegate void OnClickDelegate(int bg_num, int index);

	string m_title;
	Vector3 m_pos = Vector3.zero;					// 座標
	int m_id = 0;						// ID
	MAP_HUB_TYPE m_type;
	MapHubContainer m_container_3d = null;				// 3Dアイコンのコンテナ
	MapHubContainer m_container_2d = null;				// 2Dアイコンのコンテナ
	int m_area_id = 0;					// IDを管轄するエリア番号
	bool m_enable = false;				// 有効
    /// <summary>
    /// Set to true by Load and cleared by Clear; Enable uses it to decide whether the non-treasure
    /// icon button is shown.
    /// </summary>
    bool m_icon_enable = false;
	int m_product_gold = 0;				// 作物 gold
	int m_product_food = 0;				// 作物 food
	/// <summary>
	/// Only SetBadge shows this count; IncrementBadge and ClearBadge change the number without
	/// touching the display.
	/// </summary>
	int m_badge_count = 0;
	/// <summary>
	/// These three colors are saved in Load for non-treasure hubs so that RestoreColor can undo
	/// SetDisabledColor.
	/// </summary>
	Color m_default_color;
	Color m_pressed_color;
	Color m_hover_color;
	public GameObject m_gameobject_3d = null;			// 3Dのプレファブ
	public GameObject m_gameobject_2d = null;			// 2Dのプレファブ

	OnClickDelegate onClick;

	/// <summary>
	/// Leaves the id at 0 and the position at zero; TextRead can fill both afterwards.
	/// </summary>
	public MapHub()
	{
	}

	/*-------------------------------------------------------------------------*//**
	* コンストラクタ
	* @param	id	ID
	**//*-------------------------------------------------------------------------*/
	public MapHub( int id_, Vector3 pos_ )
	{
		m_id = id_;
		m_pos = pos_;
		// Starting disabled makes Load call Disable unless Enable is called before Load.
		m_enable = false;
	}

	/// <summary>
	/// Resets only runtime state: id, position, type, title and the created icon objects stay.
	/// Delegates added through SetOnClickDelegate are dropped.
	/// </summary>
	public void Clear()
	{
		m_area_id = 0;					// IDを管轄するエリア番号
		m_enable = false;				// 有効
		m_icon_enable = false;
		m_badge_count = 0;
		onClick = null;
	}

	/// <summary>
	/// Writes id, x, y, z in that order; TextRead reads them back in the same order, so the two
	/// must change together.
	/// </summary>
	public override void TextWrite( System.IO.TextWriter tw )
	{
		tw.WriteInt32( m_id );
		tw.WriteFloat( m_pos.x );
		tw.WriteFloat( m_pos.y );
		tw.WriteFloat( m_pos.z );
	}

	public override void TextRead( System.IO.TextReader tr )
	{
		m_id = tr.ReadInt32();
		m_pos.x = tr.ReadFloat();
		m_pos.y = tr.ReadFloat();
		m_pos.z = tr.ReadFloat();
	}

	/*-------------------------------------------------------------------------*//**
	* アイコン設定
	* @param	icon_obj_3d 3D用アイコンプレハブ
	* @param	icon_obj_2d 2D用アイコンプレハブ
	* @param	parent		親
	**//*-------------------------------------------------------------------------*/
	public void Load( GameObject icon_obj_3d, GameObject icon_obj_2d, Transform parent, int area_id )
	{
		// If no master data is found, title, type and product values keep whatever they held
		// before.
		SvMapHubData data = BaseDataManager.GetMapHubData( area_id, m_id );
		if ( data != null )
		{
			m_title = data.title_text;
			m_type = (MAP_HUB_TYPE)data.type;
			m_product_gold	= data.product_gold;
			m_product_food	= data.product_food;
		}
		m_area_id = area_id;

		// 3Dアイコンの作成
		m_gameobject_3d = SceneManager.Instantiate( icon_obj_3d ) as GameObject;
		Transform transform = m_gameobject_3d.transform;
		transform.parent		= parent;
		transform.localPosition	= m_pos;
		// The 3D marker sits under the given parent at the stored local position and unit scale.
		transform.localScale	= new Vector3( 1f, 1f, 1f );

		// 2Dアイコンの作成
		m_gameobject_2d = SceneManager.Instantiate( icon_obj_2d ) as GameObject;
		transform = m_gameobject_2d.transform;
		// The 2D icon is not placed under the given parent. Its on-screen position is set later by
		// the container's UpdatePosition.
		transform.parent = SingletonBase<MapMain>.Instance.m_map_ui.transform.parent;	// TweenPositionをつけているので（原因不明）

		// コンテナを取得
		m_container_2d = m_gameobject_2d.GetComponent<MapHubContainer>();
		m_container_3d = m_gameobject_3d.GetComponent<MapHubContainer>();

		// Links the 2D container to the 3D map point, so each position update projects that point
		// onto the screen.
		m_container_2d.m_trans_3d = m_container_3d.m_map_point.transform;
		m_container_2d.m_trans_2d.localRotation	= Quaternion.identity;
        // 0.8 is the same scale that the pop-in tweens in Activate and SetTreasure grow to.
        m_container_2d.m_trans_2d.localScale	= Vector3.one * 0.8f;
        m_icon_enable = true;
		// ファンクションに応じてアイコン変更
		switch ( m_type )
		{
		case MAP_HUB_TYPE.HUB:				// 大陸アイコン
			m_container_2d.m_icon_button.normalSprite	= "map_symbol_icon_sea";
			break;
		case MAP_HUB_TYPE.TOWN:				// 町アイコン
			m_container_2d.m_icon_button.normalSprite	= "map_symbol_icon_land";
			break;
		case MAP_HUB_TYPE.PVP:				// 決闘エリアアイコン
			m_container_2d.m_icon_button.normalSprite	= "map_symbol_icon_pvp";
			break;
		case MAP_HUB_TYPE.FRIEND_SHARE:		// 友達共有アイコン
			m_container_2d.m_icon_button.normalSprite	= "map_symbol_icon_friend";
			break;
		case MAP_HUB_TYPE.GUILD_CHAIN:			// ギルド共有アイコン
			m_container_2d.m_icon_button.normalSprite	= "map_symbol_icon_guild";
			break;
		// Also puts a gauge prefab under the event root and hands its parts component to the
		// current map function. The explicit cast throws if that function is not a MapChestEvent.
		case MAP_HUB_TYPE.CHEST_EVENT:
			m_container_2d.m_icon_button.normalSprite = "map_symbol_icon_land";
			GameObject event_obj = (GameObject)SceneManager.Instantiate(ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Map/chest_gauge.prefab"));
			Transform event_trans = event_obj.transform;
			event_trans.parent = m_container_2d.m_event_2d_root;
			event_trans.localPosition = Vector3.zero;
			event_trans.localScale = Vector3.one;
			
			MapChestEvent chest_event = (MapChestEvent)SingletonBase<MapMain>.Instance.m_map_func;
			chest_event.m_parts = event_obj.GetComponent<MapChestEventParts>();
			break;
		}


		// トレジャー以外
		if ( !IsTreasure( m_type ) )
		{
			// The colors are captured before any SetDisabledColor call, so RestoreColor returns to
			// the prefab's own colors.
			m_default_color = m_container_2d.m_icon_button.defaultColor;
			m_pressed_color = m_container_2d.m_icon_button.pressed;
			m_hover_color = m_container_2d.m_icon_button.hover;

			m_container_2d.m_icon_label.text	= m_title;
			// The next marker stays hidden until SetNext(true).
			m_container_2d.m_icon_next.SetActive( false );
		}

		// ポジション更新
		UpdatePosition();

		// Enable called before Load only sets the flag, because the containers were still null;
		// this applies that earlier choice to the new objects.
		if ( m_enable )
		{
			Enable();
		}
		else
		{
			Disable();
		}
		// The count resets to 0 and the badge is then hidden, so badges counted before Load are
		// not shown.
		ClearBadge();
		SetBadge();

		// OnClickデリゲート
		onClick = null;
 
		// ドラッグ設定
        UIEventListener listener = null;
        // Treasure hubs take input on the treasure button and other hubs on the icon button
        // object.
        if (IsTreasure(m_type))
        {
            listener = UIEventListener.Get(m_container_2d.m_map_tresure_button.gameObject);
        }
        else
        {
            listener = UIEventListener.Get(m_container_2d.m_icon_button_object);
        }

		// onClick was reset above, so SetOnClickDelegate must be called after Load for clicks to
		// reach anyone.
		listener.onClick += OnClickButton;
		listener.onDrag  += OnDrag;
		listener.onPress += OnPress;
	}

	/// <summary>
	/// Shows the badge with the current count, or hides it at 0. For example, two IncrementBadge
	/// calls followed by SetBadge show "2". Treasure hubs have no badge.
	/// </summary>
	public void SetBadge()
	{
		if ( IsTreasure( m_type ) )
		{
			return;
		}

		if ( m_badge_count == 0 )
		{
			m_container_2d.m_badge_base.SetActive( false );
		}
		else
		{
			m_container_2d.m_badge_base.SetActive( true );
			m_container_2d.m_badge_text.text = m_badge_count.ToString();
		}
	}

	public void ClearBadge()
	{
		m_badge_count = 0;
	}

	/// <summary>
	/// The display changes only on the next SetBadge call, which Enable also makes.
	/// </summary>
	public void IncrementBadge()
	{
		m_badge_count++;
	}

	/*-------------------------------------------------------------------------*//**
	* 選択状態を設定
	* @param	b	有効にするか
	**//*-------------------------------------------------------------------------*/
	public void SetNext( bool b )
	{
		// Does nothing for treasure hubs or before Load.
		if ( IsTreasure( m_type ) )
		{
			return;
		}

		if ( m_container_2d != null )
		{
			m_container_2d.m_icon_next.SetActive( b );
		}
	}

	public void SetFriendShare( bool b )
	{
		if ( IsTreasure( m_type ) )
		{
			return;
		}

		// A friend-share hub never shows the friend-share badge on itself.
		if ( m_container_2d != null && m_type != MAP_HUB_TYPE.FRIEND_SHARE ) 
		{
			m_container_2d.m_badge_friend_share.SetActive( b );
		}
	}

	/*-------------------------------------------------------------------------*//**
	* サーバ対戦で使用する場合
	**//*-------------------------------------------------------------------------*/
	public void SetupForPvP()
	{
		// 3Dアイコンは非表示
		m_container_3d.m_map_point.enabled		= false;
		// Enable later turns the effect back on but never re-enables the point sprite.
		m_container_3d.m_map_point_eff.enabled	= false;
	}

	/// <summary>
	/// Delegates are added, not replaced, so every registered one is called on a click until Clear
	/// or Load resets the list.
	/// </summary>
	public void SetOnClickDelegate( OnClickDelegate on_click )
	{
		onClick += on_click;
	}

	private void OnClickButton( GameObject go )
	{
		onClick( m_area_id, m_id );
	}

	private void OnDrag( GameObject go, Vector2 delta )
	{
		// A drag that starts on the icon still reaches the map camera.
		SingletonBase<MapMain>.Instance.m_map_camera.OnDrag( delta );
	}

	private void OnPress( GameObject go, bool pressed )
	{
		SingletonBase<MapMain>.Instance.m_map_camera.OnPress( pressed );
	}

	/*-------------------------------------------------------------------------*//**
	* アイコンを無効
	**//*-------------------------------------------------------------------------*/
	public void Disable()
	{
		// Unlike Enable, this has no null check, so it needs Load first. A treasure hub stays
		// visible with its button disabled and its arrow hidden; any other hub hides its icon
		// button.
		m_container_3d.m_map_point.spriteName	= "map_point_tex_deactive";			// 色はグレー
		m_container_3d.m_map_point_eff.enabled	= false;

		if ( IsTreasure( m_type ) )
		{
			m_container_2d.m_map_treasure.SetActive( true );
			m_container_2d.m_map_tresure_button.isEnabled = false;
			m_container_2d.m_map_tresure_arrow.SetActive( false );
		}
		else
		{
			m_container_2d.m_icon_button_object.SetActive( false );						// アイコンを隠す
		}

		m_enable = false;
	}

	public void SetTreasure( bool b )
	{
		// Only treasure hubs react. True clears the invisible flag and pops the icon in; false
		// flags it invisible and turns off the whole 2D object.
		if ( IsTreasure( m_type ) )
		{
			if ( b )
			{
				m_container_2d.m_invisible = false;
				m_container_2d.m_map_treasure.SetActive( true );	// アイコンを表示

				
				TweenScale ts = TweenScale.Begin( m_container_2d.gameObject, 0.25f , new Vector3( 1f , 1f , 1f ) * 0.8f);
				// Setting the scale to zero and making that the start means the tween grows from 0
				// to 0.8 over 0.25 s.
				ts.value = UnityEngine.Vector3.zero;
				ts.SetStartToCurrentValue();

				// The flag was cleared above, so this runs the projection, which can hide the icon
				// again if it is off screen.
				m_container_2d.UpdatePosition();

			}
			else
			{
				m_container_2d.m_invisible = true;
				m_container_2d.gameObject.SetActive( false );
			}
		}

        
	}

	/*-------------------------------------------------------------------------*//**
	* アイコンを有効
	**//*-------------------------------------------------------------------------*/
	public void Enable()
	{
		// Before Load the containers are null and only the flag is set; Load applies it later.
		if ( m_container_2d != null && m_container_3d != null )
		{
			// Undoes any SetDisabledColor on the button.
			RestoreColor();
			m_container_3d.m_map_point.spriteName = "map_point_tex_active";					// 色は水色
			m_container_3d.m_map_point_eff.enabled	= true;

			if ( IsTreasure( m_type ) )
			{
				m_container_2d.m_map_treasure.SetActive( true );	
				m_container_2d.m_map_tresure_button.isEnabled = true;
				m_container_2d.m_map_tresure_arrow.SetActive( true );			
			 	m_container_2d.m_feature_icon1.SetActive( false );
             }
             else
             {
				// After Clear this stays false, so the icon button of a cleared hub stays hidden
				// even while the hub is enabled.
				m_container_2d.m_icon_button_object.SetActive( m_icon_enable );
             }

			// 残っている気持ちがあったら表示する
			SetBadge();

		}
		m_enable = true;
	}

	/*-------------------------------------------------------------------------*//**
	* アイコンを有効にして表示
	**//*-------------------------------------------------------------------------*/
	public void Activate()
	{
		// Needs Load: it plays the 3D marker animation and, for non-treasure hubs, the same
		// zero-to-0.8 pop-in as SetTreasure.
		Enable();
		m_container_3d.m_map_point_animation.Play();
		if ( !IsTreasure( m_type ) )
		{
			TweenScale ts = TweenScale.Begin( m_container_2d.gameObject, 0.25f , new Vector3( 1f , 1f , 1f ) * 0.8f);
			ts.value = UnityEngine.Vector3.zero;
			ts.SetStartToCurrentValue();
		}
	}

	/// <summary>
	/// The invisible flags stop the containers' UpdatePosition from turning the objects back on.
	/// </summary>
	public void Invisible()
	{
		m_container_2d.gameObject.SetActive( false );
		m_container_2d.m_invisible = true;

		m_container_3d.gameObject.SetActive( false );
		m_container_3d.m_invisible = true;
	}

	private void RestoreColor()
	{
		if ( IsTreasure( m_type ) )
		{
			return;
		}

		m_container_2d.m_icon_button.defaultColor = m_default_color;
		m_container_2d.m_icon_button.pressed = m_pressed_color;
		m_container_2d.m_icon_button.hover = m_hover_color;
	}

	public void SetDisabledColor()
	{
		if ( IsTreasure( m_type ) )
		{
			return;
		}

		// disableColorをdefaultColor、pressedに流用
		m_container_2d.m_icon_button.defaultColor = m_container_2d.m_icon_button.disabledColor;
		m_container_2d.m_icon_button.pressed = m_container_2d.m_icon_button.disabledColor;
		m_container_2d.m_icon_button.hover = m_container_2d.m_icon_button.disabledColor;
		m_container_2d.m_icon_button.SetState( UIButtonColor.State.Disabled, true );
	}

	public bool GetActive()
	{
		return m_enable;
	}

	/*-------------------------------------------------------------------------*//**
	* IDを取得
	* @return   IDを返す
	**//*-------------------------------------------------------------------------*/
	public int GetID()
	{
		return m_id;
	}

	public MAP_HUB_TYPE GetHubType()
	{
		// マスターデータからとってくるようにした
		SvMapHubData data = BaseDataManager.GetMapHubData( m_area_id, m_id );
		if ( data != null )
		{
			m_type = (MAP_HUB_TYPE)data.type;
		}
		return m_type;
	}

	public void DisableTresureIcon()
	{
		// There is no type check, so this needs the treasure parts of the prefab.
		m_container_2d.m_map_treasure_enable.SetActive( false );
		m_container_2d.m_map_treasure_disable.SetActive( true );
		m_container_2d.m_map_tresure_arrow.SetActive( false );
	}

	public void TresureIconOpen()
	{
		m_container_2d.m_map_treasure_animation.Play();			// アニメーション再生
		m_container_2d.m_map_tresure_arrow.SetActive( false );
	}

	public bool IsTresureIconPlaying()
	{
		return m_container_2d.m_map_treasure_animation.isPlaying;
	}

	public int GetProductGold()
	{
		return m_product_gold;
	}

	public int GetProductFood()
	{
		return m_product_food;
	}

	public void SetTitle( string title )
	{
		m_title = title;
	}

	public void SetType( MAP_HUB_TYPE type )
	{
		m_type = type;
	}

	public void UpdatePosition()
	{
		if ( m_container_2d != null )
		{
			m_container_2d.UpdatePosition();
		}
	}

	/// <summary>
	/// Ships and heroes get their own icon kinds and everything else gets a generic item icon. Each
	/// is drawn at depth 3 and fitted to the parent at zero offset, identity rotation and unit
	/// scale.
	/// </summary>
	private void CreateIcon( SvItemData item, Transform parent )
	{
		Transform icon;
		if ( item.category == (int)SmithUtil.SmithItemCategory.SHIP )
		{
			ShipIcon ship_icon = ShipIcon.Create();
			ship_icon.SetShip( item.id, 1, false );
			ship_icon.SetDepth( 3 );
			ship_icon.DisableLevel();
			icon = ship_icon.transform;
		}
		else if ( item.category == (int)SmithUtil.SmithItemCategory.HERO )
		{
			HeroIcon hero_icon = HeroIcon.Create();
			hero_icon.SetHero( item.id, 1, false, 0, 0f, true );
			hero_icon.SetDepth( 3 );
			hero_icon.LevelVisible = false;
			hero_icon.FrameVisible = false;
			icon = hero_icon.transform;
		}
		else
		{
			ItemIcon item_icon = IconBase.Create<ItemIcon>( IconType.Item );
			item_icon.SetItem( item, false );
			item_icon.SetButtonStyle( false );
			item_icon.SetDepth( 3 );
			item_icon.SetNoneNumFlag( false );
			icon = item_icon.transform;
		}
		icon.parent = parent;
		icon.localPosition = Vector3.zero;
		icon.localRotation = Quaternion.identity;
		icon.localScale = Vector3.one;
	}

	/// label設定がなければ、アイテムの種類によるメッセージを表示する
	private void SetIconText( SvItemData item, UILabel label, string text )
	{
		// Text given by the caller wins. Otherwise the label gets a localized message chosen by
		// item category, and an unknown category leaves it empty.
		if ( !string.IsNullOrEmpty( text ) )
		{
			label.text = text;
			return;
		}

		if ( item.category == (int)SmithUtil.SmithItemCategory.SHIP )
		{
			label.text = Localization.Get( "MAP_SYMBOL_SHIP" );
		}
		else if ( item.category == (int)SmithUtil.SmithItemCategory.ITEM_WANTED )
		{
			label.text = Localization.Get( "MAP_SYMBOL_WANTED_POSTER" );
		}
		else if ( item.category == (int)SmithUtil.SmithItemCategory.ITEM_MOUNT )
		{
			label.text = Localization.Get( "MAP_SYMBOL_LANDMARK" );
		}
		else if ( item.category == (int)SmithUtil.SmithItemCategory.ITEM_HUMAN )
		{
			label.text = Localization.Get( "MAP_SYMBOL_DRAWING" );
		}
		else if ( item.category == (int)SmithUtil.SmithItemCategory.HERO )
		{
			label.text = Localization.Get( "MAP_SYMBOL_AWAKE" );
		}
		else
		{
			label.text = string.Empty;
		}
	}

	/// <summary>
	/// Shows a balloon above the hub with one item or two items. Null items do nothing, and a
	/// treasure hub whose arrow is showing, as Enable leaves it, is skipped.
	/// </summary>
	public void SetBalloon( SvItemData[] items, string bg_name = "", string label = "" )
	{
		if ( items == null )
		{
			return;
		}

		if ( IsTreasure( m_type ) && m_container_2d.m_map_tresure_arrow.activeSelf )
		{
			return;
		}

		// Exactly one item uses the single balloon. Any other count uses the two-item balloon,
		// which reads only the first two entries.
		if ( items.Length == 1 )
		{
			m_container_2d.m_feature_icon1.SetActive( true );

			if ( IsTreasure( m_type ) )
			{
			}
			else if ( !m_enable )
			{
				// The balloon sits at y 44 on a disabled hub and at y 154 on an enabled one;
				// treasure hubs keep the prefab's position.
				m_container_2d.m_feature_icon1.transform.localPosition = new Vector3( 0f , 44f , 0f );
			}
			else
			{
				m_container_2d.m_feature_icon1.transform.localPosition = new Vector3( 0f , 154f , 0f );
			}

			// With no background name, the sprite is chosen by whether the item is a hero; the
			// null check only guards this branch.
			if ( string.IsNullOrEmpty( bg_name ) )
			{
				if ( m_container_2d.m_feature_icon1_sprite )
				{
					if ( items[0].category == (int)SmithUtil.SmithItemCategory.HERO )
					{
						m_container_2d.m_feature_icon1_sprite.spriteName = "map_symbol_icon_item_02";

					}
					else
					{
						m_container_2d.m_feature_icon1_sprite.spriteName = "map_symbol_icon_item_01";
					}
				}
			}
			else
			{
				m_container_2d.m_feature_icon1_sprite.spriteName = bg_name;
			}
			CreateIcon( items[0], m_container_2d.m_feature_icon1_parent );

			SetIconText( items[0], m_container_2d.m_feature_icon1_text, label );
			// Hides the two-item balloon so that only one balloon is shown.
			if ( m_container_2d.m_feature_icon2 )
			{
				m_container_2d.m_feature_icon2.SetActive( false );
			}
		}
		else
		{
			m_container_2d.m_feature_icon1.SetActive( false );
			m_container_2d.m_feature_icon2.SetActive( true );

			if ( IsTreasure( m_type ) )
			{
			}
			else if ( !m_enable )
			{
				m_container_2d.m_feature_icon2.transform.localPosition = new Vector3( 0f , 44f , 0f );
			}
			else
			{
				m_container_2d.m_feature_icon2.transform.localPosition = new Vector3( 0f , 154f , 0f );
			}

			CreateIcon( items[0], m_container_2d.m_feature_icon2_parent1 );
			CreateIcon( items[1], m_container_2d.m_feature_icon2_parent2 );

			SetIconText( items[0], m_container_2d.m_feature_icon2_text, label );

			// The two-item balloon gets the category text, and the single balloon's label gets the
			// first item's name.
			m_container_2d.m_feature_icon1_text.text = ItemUtil.GetItemName( items[0].category , items[0].id );
		}
	}

	/// トレジャーかどうか
	public static bool IsTreasure( MAP_HUB_TYPE type )
	{
		// Exactly three types count as treasure.
		return type == MAP_HUB_TYPE.TREASURE ||
				type == MAP_HUB_TYPE.TREASURE_GOLD ||
				type == MAP_HUB_TYPE.TREASURE_GOLD_LARGE;
	}

	public Vector3 GetPosition()
	{
		return m_pos;
	}
}
