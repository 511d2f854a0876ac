/*
 * Icon for one ship in a sortie list. It shows the ship texture, a selection frame coloured by the
 * ship's colour data, a hero icon for the first soldier, and defeat and HP overlays used during
 * battle. SetData must be called first: it stores the ship, builds the hero icon through SetHero,
 * and wires clicks, long presses and the other listener events to the given callbacks. SetHero
 * keeps the existing hero icon when the same user hero is assigned again and replaces it
 * otherwise. SetTypeBonus shows the bonus marker when the ship and hero colours match.
 */
using UnityEngine;

public class SortieShip : IconBase
{
	#region Fields
	public Transform m_hero_root;
	public GameObject m_select_frame;
	public UIEventListener m_event_listener;
	public UISprite m_select_frame_sprite;
	public GameObject m_defeat_obj;
	public UISlider m_gauge_hp;
	public GameObject m_type_bonus_obj;
	/// <summary>
	/// SetHero creates and owns this icon, and destroys it when the hero changes or is removed.
	/// </summary>
	[HideInInspector]public HeroIcon m_hero_icon;
	private System.Action<HeroIcon> m_hero_clicked;
	private System.Action<SortieShip> m_ship_clicked;
	private System.Action<SortieShip> m_ship_long_press;
	public SvShipAllData m_sv_ship_all_data;
	public SvUserHeroData m_sv_hero_data;
	#endregion
	
	#region Properties
	public override IconType IconType
	{
		get
		{
			return IconType.SortieShip;
		}
	}
	public bool Selected
	{
		get
		{
			return m_select_frame.activeSelf;
		}
		set
		{
			m_select_frame.SetActive( value );
		}
	}
	#endregion
	
	#region Methods
	public static SortieShip Create()
	{
		return (SortieShip)IconBase.Create( IconType.SortieShip );
	}

	public void SetData( SvShipAllData ship, bool is_ga_battle, System.Action<SortieShip> ship_clicked, System.Action<SortieShip> ship_long_press, System.Action<HeroIcon> hero_clicked )
	{
		m_sv_ship_all_data = ship;
		SetTexture( ship.ship_id, ship.level );

		// 相性アイコンをオフに
		m_type_bonus_obj.SetActive( false );

		SetHero( ship.soldiers, is_ga_battle );
		SetSelectFrameSprite( ship.ship_id );

		m_defeat_obj.gameObject.SetActive( false );
		m_gauge_hp.gameObject.SetActive( false );

		m_hero_clicked = hero_clicked;
		m_ship_clicked = ship_clicked;
		m_ship_long_press = ship_long_press;

		// Long presses arrive through IconBase's eventLongPush, while clicks arrive from the UI
		// event listener.
		eventLongPush = OnLongPress;

		m_event_listener.onClick = OnClick;
		m_event_listener.onDrag = OnDragButton;
		m_event_listener.onScroll = OnScrollButton;
		m_event_listener.onPress = OnPressButton;

		m_select_frame.SetActive( false );
	}

	public void SetReverse(bool reverse)
	{
		// When reverse is true the texture is left unflipped; when it is false the texture is
		// mirrored horizontally.
		m_main_texture.flip = reverse ? UITexture.Flip.Nothing : UITexture.Flip.Horizontally;
	}

	private void OnLongPress(IconBase icon)
	{
		if( m_ship_long_press != null )
		{
			m_ship_long_press( this );
		}
	}

	private void OnClick( GameObject go )
	{
		if( m_ship_clicked != null )
		{
			m_ship_clicked( this );
		}
	}

	private void SetTexture( int ship_id, int level )
	{
		SetTexture( ShipBase.GetShipTexturePath( ship_id, level ) );
	}

	public void SetSelectFrameSprite( int ship_id )
	{
		// Looks up the ship's colour in the base data, then applies the sortie frame sprite name
		// from that colour's table row.
		SvShipData ship = BaseDataManager.GetBaseData().shipList[ship_id];
		ColorTypeData ColorData = DataTableManager.GetData<ColorTypeData>( ship.color );
		m_select_frame_sprite.spriteName = ColorData.sortie_ship_select_name;
	}

	public void SetHero( SvSoldierTeamObj[] soldier, bool is_ga_battle )
	{
		// An empty slot means no soldiers, or a first soldier whose hero_id is 0. In that case any
		// existing hero icon is destroyed and the bonus marker is hidden.
		if(soldier == null || soldier.Length == 0 || soldier[0].hero.hero_id == 0)
		{
			//艦を変更したとき艦にアイコンが付いていて、艦にキャラクターがついていなかったらアイコン削除。
			if(m_hero_icon != null)
			{
				m_type_bonus_obj.SetActive( false );
				Destroy(m_hero_icon.transform.gameObject);
			}

			return;
		}

		//このコードはアイコンを生成せずにアイコンに設定しているので、艦を変更したときも通過している
		// キャラクターが初めてセットされたかどうか
		if( m_hero_icon != null && m_sv_hero_data != null )
		{
			// If it is the same user hero as before, the icon is kept and only the colour bonus is
			// checked again, since the ship may be different.
			if( m_sv_hero_data.user_hero_id == soldier[0].hero.user_hero_id )
			{
				SetTypeBonus();
				return;
			}
			Destroy(m_hero_icon.transform.gameObject);
		}

		// Only the first soldier of the team is shown.
		m_sv_hero_data = soldier[0].hero;
		m_hero_icon   = HeroIcon.Create();

		// The event special point and exp values are shown only when IsTravelPoint allows it;
		// otherwise both are 0.
		bool isTravelPoint = IsTravelPoint( m_sv_hero_data, is_ga_battle );

		int eventSP = isTravelPoint ? HeroUtil.GetEventSpecialPoint(m_sv_hero_data.hero_id) : 0;
		float eventSE = isTravelPoint ? HeroUtil.GetEventSpecialExp(m_sv_hero_data.hero_id) : 0;

		const bool is_battle = true;
		m_hero_icon.SetHero( soldier[0].hero, HeroUtil.IsAwoken( (HeroAwakeningTypeDef)m_sv_hero_data.awakening_type ), eventSP, eventSE, is_battle );
		// The hero icon is drawn one depth above the ship texture so it appears on top.
		m_hero_icon.SetDepth( m_main_texture.depth + 1 );
		m_hero_icon.eventClicked = OnClickHeroIcon;

		m_hero_icon.RentalVisible = true;

		Transform icon_tra = m_hero_icon.transform;
		icon_tra.parent          = m_hero_root;
		icon_tra.localPosition = Vector3.zero;
		icon_tra.localRotation = Quaternion.identity;
		icon_tra.localScale    = Vector3.one;

		SetTypeBonus();
	}

	private bool IsTravelPoint( SvUserHeroData data, bool is_ga_battle )
	{
		// Travel points apply only to heroes found in UserDataManager.Heroes, and never in PvP or
		// GA battles.
		if( UserDataManager.Heroes.ContainsKey( data.user_hero_id ) )
		{
			// PVPバトルではTPを付与しない
			if (GameWork.s_map_start_data.m_is_pvp_battle)
			{
				return false;
			}

			// GAバトルではTPを付与しない
			if (is_ga_battle)
			{
				return false;
			}

			return true;
		}
		return false;
	}

	private void SetTypeBonus()
	{
		if( m_sv_hero_data == null )
		{
			m_type_bonus_obj.SetActive( false );
			return;
		}

		// Both lookups index the base data by id, and the marker is shown only when the ship's
		// colour equals the hero's.
		SvShipData ship_data = BaseDataManager.GetBaseData().shipList[m_sv_ship_all_data.ship_id];
		SvHeroData hero_data = BaseDataManager.GetBaseData().heroList[m_sv_hero_data.hero_id];

		m_type_bonus_obj.SetActive( ship_data.color == hero_data.color );
	}

	public void SetDefeat()
	{
		m_defeat_obj.gameObject.SetActive( true );
	}

	public void SetHP( float hp )
	{
		m_gauge_hp.gameObject.SetActive( true );
		// hp goes straight into the NGUI slider value, so it is taken as a fraction from 0 to 1.
		m_gauge_hp.value = hp;
	}

	public void SetDefeatHero()
	{
		if( m_hero_icon != null )
		{
			m_hero_icon.SetDefeat();
		}
	}

	public void SetHPSkill( float hp, float skill )
	{
		if( m_hero_icon != null )
		{
			m_hero_icon.SetHPSkill( hp, skill );
		}
	}

	private void OnClickHeroIcon( IconBase icon_base )
	{
		// The cast holds because this handler is attached only to the HeroIcon built in SetHero.
		HeroIcon hero = (HeroIcon)icon_base;
		if( m_hero_clicked != null )
		{
			m_hero_clicked( hero );
		}
	}
	#endregion
}
