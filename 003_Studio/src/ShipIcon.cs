/*
 * Shows a ship as an NGUI icon with its texture, level label, color-based frame and an optional
 * hero icon under a child node. Each SetShip variant resets the selection, defeat marker and HP
 * gauge before filling; SetSortieShip builds its own ship record from the user's ship and hero
 * tables. SetNone, SetDefeat and SetHP switch display states afterwards, and the Extend_ methods
 * attach or reuse an unselectable-state component.
 */
using System;
using UnityEngine;

public class ShipIcon : IconBase
{
	[SerializeField]
	private UILabel m_ship_level;

	[SerializeField]
	private UILabel m_common_label;

	[SerializeField]
	private UILabel m_shortage_label;

	[SerializeField]
	private UISprite m_selected_single;

	[SerializeField]
	private UISprite m_ship_type_frame;

	[SerializeField]
	private Transform m_hero_node;

	[SerializeField]
	private GameObject m_defeat_obj;

	[SerializeField]
	private UISlider m_gauge_hp;

	/// <summary>
	/// Null after the id-based SetShip; the parameterless SetHeroIcon reads it, so it must be set
	/// before that call.
	/// </summary>
	public SvShipAllData m_sv_ship_all_data;

	public HeroIcon m_hero_icon;

	/// <summary>
	/// Selection is simply the visibility of the single-selection sprite; there is no separate
	/// flag.
	/// </summary>
	public bool Selected
	{
		get
		{
			return this.m_selected_single.gameObject.activeSelf;
		}
		set
		{
			this.m_selected_single.gameObject.SetActive(value);
		}
	}

	public override IconType IconType
	{
		get
		{
			return IconType.Ship;
		}
	}

	public static ShipIcon Create()
	{
		return (ShipIcon)IconBase.Create(IconType.Ship);
	}

	protected override void Awake()
	{
		base.Awake();
	}

	public void SetShip(SvShipAllData ship_data, bool is_button = true)
	{
		this.SetButtonStyle(is_button);
		// Texture and level are shown only for a real ship; a null ship shows the common label
		// with the not-set text.
		this.SetWidgets(ship_data != null);
		this.m_defeat_obj.gameObject.SetActive(false);
		this.m_gauge_hp.gameObject.SetActive(false);
		this.Selected = false;
		if (ship_data != null)
		{
			this.m_sv_ship_all_data = ship_data;
			this.SetTexture(ship_data.ship_id, ship_data.level);
			this.SetLevel(ship_data.level);
			this.SetFrameColor(ship_data.ship_id);
			return;
		}
		this.m_common_label.text = Localization.Get("SHIP_INFO_NOT_SET");
	}

	public void SetShip(int ship_id, int level, bool is_button = true)
	{
		this.Selected = false;
		this.SetButtonStyle(is_button);
		this.SetWidgets(true);
		this.m_defeat_obj.gameObject.SetActive(false);
		this.m_gauge_hp.gameObject.SetActive(false);
		// This overload keeps no ship record; callers that need one set it afterwards, as
		// SetSortieShip does.
		this.m_sv_ship_all_data = null;
		this.SetTexture(ship_id, level);
		this.SetLevel(level);
		this.SetFrameColor(ship_id);
	}

	public void SetSortieShip(SvSortieShipData sortie_ship, bool is_button = true)
	{
		SvShipAllData svShipAllData = UserDataManager.Ships[sortie_ship.ship_id];
		// SetShip runs first because it nulls the record; a copy built earlier would be lost.
		this.SetShip(svShipAllData.ship_id, svShipAllData.level, is_button);
		// The new record copies key, id, level and sortie index and holds one soldier team with
		// the sortie's hero; the user ship entry itself is not modified.
		this.m_sv_ship_all_data = new SvShipAllData();
		this.m_sv_ship_all_data.key = svShipAllData.key;
		this.m_sv_ship_all_data.ship_id = svShipAllData.ship_id;
		this.m_sv_ship_all_data.level = svShipAllData.level;
		this.m_sv_ship_all_data.sortie_index = svShipAllData.sortie_index;
		SvUserHeroData svUserHeroData = UserDataManager.Heroes[sortie_ship.hero_id];
		this.m_sv_ship_all_data.soldiers = new SvSoldierTeamObj[1];
		this.m_sv_ship_all_data.soldiers[0] = new SvSoldierTeamObj();
		this.m_sv_ship_all_data.soldiers[0].hero = svUserHeroData;
		this.SetHeroIcon();
	}

	/// <summary>
	/// Texture and level are shown opposite to the common label; the shortage label is always
	/// hidden.
	/// </summary>
	private void SetWidgets(bool active)
	{
		this.m_main_texture.gameObject.SetActive(active);
		this.m_ship_level.gameObject.SetActive(active);
		this.m_common_label.gameObject.SetActive(!active);
		this.m_shortage_label.gameObject.SetActive(false);
	}

	public void SetTexture(int ship_id, int level)
	{
		string shipTexturePath = ShipBase.GetShipTexturePath(ship_id, level);
		this.SetTexture(shipTexturePath);
	}

	public void SetLevel(int level)
	{
		string text = Localization.Get("COMMON_ICON_LEVEL");
		// Levels of 0 or below display as 1, e.g. -2 is shown as level 1.
		if (level <= 0)
		{
			level = 1;
		}
		this.m_ship_level.text = string.Format(text, level);
	}

	public void DisableLevel()
	{
		this.m_ship_level.gameObject.SetActive(false);
	}

	public void SetFrameColor(int ship_id)
	{
		// Finds the ship's color in the base ship list, then that color's frame sprite name in the
		// color table.
		BaseData baseData = BaseDataManager.GetBaseData();
		SvShipData svShipData = baseData.shipList[ship_id];
		ColorTypeData data = DataTableManager.GetData<ColorTypeData>(svShipData.color);
		this.m_ship_type_frame.spriteName = data.ship_icon_frame_name;
		this.m_ship_type_frame.gameObject.SetActive(true);
	}

	public void SetHeroIcon()
	{
		// A hero exists only when there is a first soldier with a nonzero hero id; otherwise any
		// old hero icon is destroyed and the field cleared.
		if (this.m_sv_ship_all_data.soldiers != null && this.m_sv_ship_all_data.soldiers.Length > 0 && this.m_sv_ship_all_data.soldiers[0].hero.hero_id != 0)
		{
			if (this.m_hero_icon != null)
			{
				// The same hero already shown is left in place, so repeated calls don't rebuild
				// it.
				if (this.m_hero_icon.SvData.id == this.m_sv_ship_all_data.soldiers[0].hero.hero_id)
				{
					return;
				}
				// Unity's Destroy takes effect at the end of the frame; the field is overwritten
				// right after.
				UnityEngine.Object.Destroy(this.m_hero_icon.gameObject);
			}
			bool flag = HeroUtil.IsAwoken(this.m_sv_ship_all_data.soldiers[0].hero.hero_id);
			this.m_hero_icon = HeroIcon.Create();
			this.m_hero_icon.SetHero(this.m_sv_ship_all_data.soldiers[0].hero, flag, 0, 0f, false);
			this.m_hero_icon.SetActiveHeroLevel(false);
			this.m_hero_icon.SetActiveRarityStars(false);
			// Five depth steps above the button sprite so the hero draws on top of it.
			this.m_hero_icon.SetDepth(this.m_button_sprite.depth + 5);
			this.m_hero_icon.SetActiveCollider(false);
			Transform transform = this.m_hero_icon.transform;
			// Parented under the hero node with local position, rotation and scale reset, so it
			// sits at the node's origin.
			transform.parent = this.m_hero_node;
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
			transform.localScale = Vector3.one;
			// Requires an NGUIColorInheritance on this object; forcing an update lets the new
			// child take the icon's current tint.
			base.gameObject.GetComponent<NGUIColorInheritance>().ForceUpdateColor();
			return;
		}
		if (this.m_hero_icon != null)
		{
			UnityEngine.Object.Destroy(this.m_hero_icon.gameObject);
			this.m_hero_icon = null;
		}
	}

	public void SetHeroIcon(SvShipAllData ship_data)
	{
		// Same steps as the parameterless overload, but reads the given ship, takes awakening from
		// the hero's awakening_type, and does not store ship_data.
		if (ship_data.soldiers != null && ship_data.soldiers.Length > 0 && ship_data.soldiers[0].hero.hero_id != 0)
		{
			if (this.m_hero_icon != null)
			{
				if (this.m_hero_icon.SvData.id == ship_data.soldiers[0].hero.hero_id)
				{
					return;
				}
				UnityEngine.Object.Destroy(this.m_hero_icon.gameObject);
			}
			bool flag = HeroUtil.IsAwoken((HeroAwakeningTypeDef)ship_data.soldiers[0].hero.awakening_type);
			this.m_hero_icon = HeroIcon.Create();
			this.m_hero_icon.SetHero(ship_data.soldiers[0].hero, flag, 0, 0f, false);
			this.m_hero_icon.SetActiveHeroLevel(false);
			this.m_hero_icon.SetActiveRarityStars(false);
			this.m_hero_icon.SetDepth(this.m_button_sprite.depth + 5);
			this.m_hero_icon.SetActiveCollider(false);
			Transform transform = this.m_hero_icon.transform;
			transform.parent = this.m_hero_node;
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
			transform.localScale = Vector3.one;
			base.gameObject.GetComponent<NGUIColorInheritance>().ForceUpdateColor();
			return;
		}
		if (this.m_hero_icon != null)
		{
			UnityEngine.Object.Destroy(this.m_hero_icon.gameObject);
			this.m_hero_icon = null;
		}
	}

	public void SetNone()
	{
		this.SetWidgets(false);
		// SetWidgets(false) shows the common label, so it is hidden again here to leave the icon
		// blank.
		this.m_common_label.gameObject.SetActive(false);
		this.m_gauge_hp.gameObject.SetActive(false);
		this.m_ship_type_frame.gameObject.SetActive(false);
		this.Selected = false;
	}

	public void SetDefeat()
	{
		this.m_defeat_obj.gameObject.SetActive(true);
		// Shows the defeat marker and drops the button style; selection and the gauge are left as
		// they were.
		this.SetButtonStyle(false);
	}

	public void SetHP(float hp)
	{
		this.m_gauge_hp.gameObject.SetActive(true);
		// NGUI slider value, so hp is a fraction from 0 to 1.
		this.m_gauge_hp.value = hp;
	}

	public void Extend_UnableSelect(ShipIconExtend_UnableSelect.Situation situation)
	{
		// Reuses the component if present; None disables it without calling Apply.
		ShipIconExtend_UnableSelect shipIconExtend_UnableSelect = base.gameObject.GetComponent<ShipIconExtend_UnableSelect>();
		if (shipIconExtend_UnableSelect == null)
		{
			shipIconExtend_UnableSelect = base.gameObject.AddComponent<ShipIconExtend_UnableSelect>();
		}
		shipIconExtend_UnableSelect.situation = situation;
		if (situation == ShipIconExtend_UnableSelect.Situation.None)
		{
			shipIconExtend_UnableSelect.enabled = false;
			return;
		}
		shipIconExtend_UnableSelect.enabled = true;
		shipIconExtend_UnableSelect.Apply();
	}

	public void Extend_UnableSelect_Refresh()
	{
		// Re-applies the stored situation and always enables the component.
		ShipIconExtend_UnableSelect shipIconExtend_UnableSelect = base.gameObject.GetComponent<ShipIconExtend_UnableSelect>();
		if (shipIconExtend_UnableSelect == null)
		{
			shipIconExtend_UnableSelect = base.gameObject.AddComponent<ShipIconExtend_UnableSelect>();
		}
		shipIconExtend_UnableSelect.enabled = true;
		shipIconExtend_UnableSelect.Apply();
	}
}
