/*
 * Fills one list row that describes a ship object at a given ship level. SetupInfo looks up the
 * object's server record, its per-level record, its client table row and, when that row names a
 * weapon, the weapon row, then passes each one to a small setter in a fixed sequence. Most setters
 * show or hide their title and value labels depending on whether their record was found. The
 * effect value is the only figure that pulls in a further record, the ship's own level data,
 * because tank capacities come from the ship and not from the object.
 */
using UnityEngine;

public class SimMainObjListCell : MonoBehaviour
{
	// ================================================================================
	// data member:
	// -----------------------------------------------------------------
	[SerializeField]
	private UILabel m_obj_name;

	/// <summary>
	/// Only used through SetIcon, which tolerates this being left unassigned in the inspector.
	/// </summary>
	[SerializeField]
	private SimShipObjectIcon m_ship_obj_icon;

	[SerializeField]
	private UILabel m_open_level_label;

	[SerializeField]
	private UILabel m_obj_caption;

	[SerializeField]
	private UILabel m_hp_title;

	[SerializeField]
	private UILabel m_hp_txt;

	/// <summary>
	/// The effect pair is shown only for offensive, trap and resource objects; see SetEffValue.
	/// </summary>
	[SerializeField]
	private UILabel m_eff_title;

	[SerializeField]
	private UILabel m_eff_txt;

	/// <summary>
	/// The range and interval pairs are driven only by the weapon record, so an object without a
	/// weapon hides all four labels.
	/// </summary>
	[SerializeField]
	private UILabel m_range_title;

	[SerializeField]
	private UILabel m_range_txt;

	[SerializeField]
	private UILabel m_interval_title;

	[SerializeField]
	private UILabel m_interval_txt;

	// ================================================================================
	// public method:
	// -----------------------------------------------------------------
	public void SetupInfo( int obj_id, int ship_level, int ship_id )
	{
		SvShipObjectData		obj_data		= null;
		SvShipObjectLevelData	obj_level_data	= null;
		ClShipObjectData		cl_obj_data		= null;
		ShipObjectWeaponData	weapon_data		= null;

		// -----------------------
		// data取得:
		// -----------------------
		if( obj_id > 0 )
		{
			// Data is only looked up for obj_id > 0. With 0 or less every record stays null, and
			// SetName, SetHP and SetEffValue skip what they cannot fill.
			obj_data		= BaseDataManager.GetSvShipObjectData( obj_id );
			obj_level_data	= BaseDataManager.GetSvShipObjectLevelData( obj_id, ship_level );
			// The client row supplies the object type, facility, weapon id and caption id; the
			// server records supply the name and the per-level stats.
			cl_obj_data		= DataTableManager.GetData<ClShipObjectData>( obj_id );
			// 武器も取得:
			if( cl_obj_data.weapon_id > 0 )
			{
				// Reached only when weapon_id is above 0; otherwise weapon_data stays null and
				// SetRange and SetInterval hide their labels.
				weapon_data = DataTableManager.GetData<ShipObjectWeaponData>( cl_obj_data.weapon_id );
			}
		}

		// -----------------------
		// 名前:
		// -----------------------
		SetName( obj_data );

		// -----------------------
		// アイコン:
		// -----------------------
		SetIcon( obj_id, ship_level );

		// -----------------------
		// HP:
		// -----------------------
		SetHP( obj_level_data );

		// -----------------------
		// 効果値:
		// -----------------------
		SetEffValue( cl_obj_data, obj_level_data, ship_level, ship_id );

		// -----------------------
		// 射程:
		// -----------------------
		SetRange( weapon_data );

		// -----------------------
		// 攻撃頻度:
		// -----------------------
		SetInterval( weapon_data );

		// -----------------------
		// キャプション:
		// -----------------------
		SetCaption( cl_obj_data );
	}


	// --------------------------------------------------------------------------------
	// private method:
	// -----------------------------------------------------------------
	private void SetName( SvShipObjectData obj_data )
	{
		if( m_obj_name != null && obj_data != null )
		{
			// The name is left as is when no server data was loaded.
			m_obj_name.text = obj_data.obj_name;
		}
	}

	/// <summary>
	/// The icon is set even when obj_id is 0 or less, and the level passed in is the ship level
	/// given to SetupInfo.
	/// </summary>
	private void SetIcon( int obj_id, int obj_level )
	{
		if( m_ship_obj_icon != null )
		{
			m_ship_obj_icon.SetTexture( obj_id, obj_level );
		}
	}

	/// <summary>
	/// Both HP labels follow whether the level record exists; when they are hidden their text is
	/// left unchanged.
	/// </summary>
	private void SetHP( SvShipObjectLevelData obj_level_data )
	{
		m_hp_title.gameObject.SetActive( ( obj_level_data != null ) );
		m_hp_txt.gameObject.SetActive( ( obj_level_data != null ) );
		if( obj_level_data != null )
		{
			m_hp_title.text = Localization.Get( "SHIP_OBJ_HP" );
			m_hp_txt.text = obj_level_data.hp.ToString();
		}
	}

	/// <summary>
	/// A missing client row, or any type other than offensive, trap or resource, hides both effect
	/// labels. Example: a resource object whose facility is the gold tank gets the capacity title
	/// and the ship's gold_max as its value.
	/// </summary>
	private void SetEffValue( ClShipObjectData cl_obj_data, SvShipObjectLevelData obj_level_data, int ship_level, int ship_id )
	{
		// -----------------------
		// 効果値表示有無を取得:
		// -----------------------
		bool is_eff_value = false;
		if( cl_obj_data != null &&
			( cl_obj_data.ship_obj_type == SHIP_OBJ_TYPE.OFFENSIVE ||
			cl_obj_data.ship_obj_type == SHIP_OBJ_TYPE.TRAP ||
			cl_obj_data.ship_obj_type == SHIP_OBJ_TYPE.RESOURCE ) ) 
		{
			is_eff_value = true;
		}

		// -----------------------
		// 効果値表示を設定:
		// -----------------------
		m_eff_title.gameObject.SetActive( is_eff_value );
		m_eff_txt.gameObject.SetActive( is_eff_value );

		// -----------------------
		// 効果値設定:
		// -----------------------
		if( is_eff_value )
		{
			m_eff_title.text = GetEffTitle( cl_obj_data );
			m_eff_txt.text = GetEffValue( cl_obj_data, obj_level_data, ship_level, ship_id ).ToString();
		}
	}

	/// <summary>
	/// Offensive and trap share the attack title and resource gets the capacity title. The generic
	/// effect title is reached only for other types, which SetEffValue does not pass in; a null row
	/// returns an empty string.
	/// </summary>
	private string GetEffTitle( ClShipObjectData cl_obj_data )
	{
		string eff_title = string.Empty;

		if( cl_obj_data != null )
		{
			if( cl_obj_data.ship_obj_type == SHIP_OBJ_TYPE.OFFENSIVE ||
				cl_obj_data.ship_obj_type == SHIP_OBJ_TYPE.TRAP)
			{
				eff_title = Localization.Get( "SHIP_OBJ_ATK" );
			}
			else if( cl_obj_data.ship_obj_type == SHIP_OBJ_TYPE.RESOURCE )
			{
				eff_title = Localization.Get( "SHIP_OBJ_CAPACITY" );
			}
			else
			{
				eff_title = Localization.Get( "SHIP_OBJ_EFF" );
			}
		}

		return eff_title;
	}

	/// <summary>
	/// Gold and food tanks take their capacity from the ship's level record for ship_id at
	/// ship_level and return 0 when that record is missing; every other facility reports the
	/// object's attack at this level. The ship level record is fetched even when the attack branch
	/// does not use it.
	/// </summary>
	private int GetEffValue( ClShipObjectData cl_obj_data, SvShipObjectLevelData obj_level_data, int ship_level, int ship_id )
	{
		SvShipLevelData sv_ship_level_data = BaseDataManager.GetSvShipLevelData( ship_id, ship_level );

		if( cl_obj_data.ship_obj_facility == SHIP_OBJ_FACILITY.GOLD_TANK )
		{
			// 金タンク(容量は艦娘から):
			if( sv_ship_level_data != null )
			{
				return sv_ship_level_data.gold_max;
			}
		}
		else if( cl_obj_data.ship_obj_facility == SHIP_OBJ_FACILITY.FOOD_TANK )
		{
			// 食料タンク(容量は艦娘から):
			if( sv_ship_level_data != null )
			{
				return sv_ship_level_data.food_max;
			}
		}
		else
		{
			return obj_level_data.atk;
		}

		return 0;
	}

	private void SetRange( ShipObjectWeaponData weapon_data )
	{
		// -----------------------
		// 表示有無を設定:
		// -----------------------
		m_range_title.gameObject.SetActive( ( weapon_data != null ) );
		m_range_txt.gameObject.SetActive( ( weapon_data != null ) );

		// -----------------------
		// テキスト設定:
		// -----------------------
		if( weapon_data != null )
		{
			// The range is cast to int for display, so any fraction is dropped: 3.9 shows as 3.
			int range = (int)weapon_data.search_range_out;
			m_range_title.text = Localization.Get( "SHIP_OBJ_RANGE" );
			m_range_txt.text = range.ToString();
		}
	}

	private void SetInterval( ShipObjectWeaponData weapon_data )
	{
		// -----------------------
		// 表示有無を設定:
		// -----------------------
		m_interval_title.gameObject.SetActive( ( weapon_data != null ) );
		m_interval_txt.gameObject.SetActive( ( weapon_data != null ) );

		// -----------------------
		// テキスト設定:
		// -----------------------
		if( weapon_data != null )
		{
			// attack_frame is a frame count converted to seconds at BtlDef.EXCEL_FRAME_RATE and
			// then cast to int, so if the conversion gives 1.5 seconds the label shows 1.
			int interval = (int)BtlFunc.ChangeFrame2Sec( (int)weapon_data.attack_frame, BtlDef.EXCEL_FRAME_RATE );
			m_interval_title.text = Localization.Get( "SHIP_OBJ_INTERVAL" );
			m_interval_txt.text = interval.ToString();
		}
	}

	private void SetCaption( ClShipObjectData obj_data )
	{
		// The caption text is looked up in the text table by the row's caption id; without a
		// client row the caption is hidden.
		m_obj_caption.gameObject.SetActive( ( obj_data != null ) );
		if( obj_data != null )
		{
			m_obj_caption.text = DataTableManager.GetText( obj_data.obj_caption_uid );
		}
	}
}
