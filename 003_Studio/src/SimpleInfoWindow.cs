/*
 * Shows a small popup describing a ship, hero or ship equipment icon. Create instantiates the
 * prefab hidden. Open picks OpenShip, OpenHero or OpenShipObj by the icon's type, and each of
 * these builds a fresh copy of the icon, fills the labels through SetData, places the window with
 * SetPosition and only then activates it. The copied icon is owned by the window and destroyed in
 * OnDisable, so Close, which deactivates the object, also frees it.
 */
using UnityEngine;

/// <summary>
/// 簡易情報ウィンドウコントローラ.
/// </summary>
public class SimpleInfoWindow : TouchInfoFrameBase
{
	// アイコン配置用ノード.

	[SerializeField]
	protected Transform m_icon_node;
	// 名前ラベル.
	[SerializeField]
	protected UILabel m_name;
	// 説明文ラベル.
	[SerializeField]
	protected UILabel m_level;
	// フレーバーラベル.
	[SerializeField]
	protected UICustomLabel m_flavor;

	// このオブジェクトに紐づいて生成したアイコン.
	private GameObject m_icon;

	/// <summary>
	/// インスタンスを生成.
	/// </summary>
	public static SimpleInfoWindow Create()
	{
		// オブジェクトを生成
		GameObject prefab_object = UIManager.Create("Assets/Resources/Prefabs/Interfaces/Common/simple_info_window.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, null);
		// The object is taken out of UIManager's handling right after creation, leaving showing
		// and hiding to this class.
		UIManager.Unmanage(prefab_object);
		SimpleInfoWindow instance = prefab_object.GetComponent<SimpleInfoWindow>();
		// The window stays hidden until one of the Open methods fills and shows it.
		prefab_object.SetActive(false);
		return instance;
	}
	
	public void SetPanelDepth(int depth)
	{
		UIPanel panel = gameObject.GetComponent<UIPanel>();
		panel.depth = depth;
	}
	
	/// <summary>
	/// 表示を開始します.
	/// </summary>
	public override void Open(IconBase target_icon)
	{
		// Icons of any other type leave the window unchanged.
		if (target_icon.IconType == IconType.Ship)
		{
			OpenShip(((ShipIcon)target_icon).m_sv_ship_all_data, target_icon.gameObject);
		}
		else if (target_icon.IconType == IconType.Hero)
		{
			HeroIcon icon = (HeroIcon)target_icon;
			OpenHero(icon.UserData, icon.Awoken, target_icon.gameObject);
		}
		else if (target_icon.IconType == IconType.Obj)
		{
			OpenShipObj((ShipObjIcon)target_icon);
		}
	}

	/// <summary>
	/// 表示を終了します.
	/// </summary>
	public override void Close()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 船情報を設定して表示
	/// </summary>
	public void OpenShip(SvShipAllData ship, GameObject icon)
	{
		// エラー回避
		if (ship == null) return;
		
		ClShipData ship_data = DataTableManager.GetData<ClShipData>(ship.ship_id);
		// The name comes from the base ship list and the type text from the client data table,
		// both keyed by ship_id.
		SvShipData base_data = BaseDataManager.GetBaseData().shipList[ship.ship_id];

		// アイコンのコピー
		ShipIcon copy_icon = ShipIcon.Create();
		copy_icon.SetShip(ship, false);

		// Arguments follow SetData's order of name, flavor, level, so the level and HP line fills
		// m_level.
		SetData(base_data.ship_name,
			DataTableManager.GetText(ship_data.ship_type_text_uid),
			"Lv." + ship.level + "\n" + Localization.Get("SHIP_INFO_SHIP_TOTAL_HP") + ":" + ShipUtil.CalcHP(ship),
			copy_icon.gameObject);

		SetPosition(icon);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// ギア情報を設定して表示
	/// </summary>
	public void OpenHero(SvUserHeroData hero, bool awoken, GameObject icon)
	{
		SvHeroData base_data = BaseDataManager.GetBaseData().heroList[hero.hero_id];
		
		// アイコンのコピー
		HeroIcon copy_icon = HeroIcon.Create();
		copy_icon.SetHero(hero, awoken, 0, 0f);
		
		int formationHpIncrement = HeroUtil.GetIncrementHpCalculatedCrew(hero.user_hero_id);
		int formationAtkIncrement = HeroUtil.GetIncrementATKCalculatedCrew(hero.user_hero_id);
		int formationCannonSkillIncrement = HeroUtil.GetIncrementCannonSkillCalculatedCrew(hero.user_hero_id);
		int formationCannonIntervalIncrement = HeroUtil.GetIncrementCanonIntervalCalculatedCrew(hero.user_hero_id);
		
		// Only the hero's first skill is described.
		SkillOneData skillData = base_data.skill_data[0];
		
		SvHeroSkillData heroSkillData = BaseDataManager.GetBaseData().heroSkillList[skillData.skill_id];
		var name = heroSkillData.name;
		var description = heroSkillData.explanation;
		
		var formatBonus = Localization.Get( "HERO_INFO_BONUS_VALUE" );
		// A formation bonus is appended only when it is nonzero, so a zero bonus shows just the
		// base stat.
		var formationHpIncrementParam = (formationHpIncrement != 0) ? string.Format( formatBonus, formationHpIncrement ) : string.Empty;
		var formationAtkIncrementParam = (formationAtkIncrement != 0) ? string.Format( formatBonus, formationAtkIncrement ) : string.Empty;
		
		SetData(HeroUtil.GetName(hero.hero_id),
			name + "\n" + description,
			"Lv." + hero.level + 
			"\nHP:" + hero.hp + formationHpIncrementParam +
			" ATK:" + hero.atk + formationAtkIncrementParam + "\n" +
			HeroUtil.GetHeroCannonSkillText(hero.cannon_skill, formationCannonSkillIncrement) + " " +
			HeroUtil.GetHeroCannonIntervalText(hero.cannon_interval, formationCannonIntervalIncrement),
			copy_icon.gameObject);
		
		SetPosition(icon);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// 船装備情報を設定して表示
	/// </summary>
	public void OpenShipObj(ShipObjIcon icon)
	{
		// アイコンのコピー
		ShipObjIcon copy_icon = ShipObjIcon.Create();
		// Cannons are rebuilt from the ship id and level; other objects also need their own id,
		// level and slot.
		if(icon.IsCannon)
		{
			copy_icon.SetCannon(icon.m_ship_id, icon.m_ship_level, false);
		}
		else
		{
			copy_icon.SetBaseObj(icon.m_obj_id, icon.m_level, icon.m_slot, icon.m_ship_id, icon.m_ship_level, false);
		}
		
		SetData(icon.GetTitle(),
			icon.GetFlavor(),
			icon.GetParam(),
			copy_icon.gameObject);
		
		SetPosition(icon.gameObject);
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// ウィンドウに必要なデータを設定する.
	/// </summary>
	private void SetData(string name, string flavor, string level, GameObject icon)
	{
		m_name.text = name;
		m_flavor.SetTagText(flavor);
		m_level.text = level;
		
		// アイコン移動
		Transform copy_transform = icon.transform;
		// The copy is reparented under the icon node and its transform reset, so it sits at the
		// node's origin with unit scale whatever it had before.
		copy_transform.parent = m_icon_node;
		copy_transform.localPosition = Vector3.zero;
		copy_transform.localRotation = Quaternion.identity;
		copy_transform.localScale = Vector3.one;
		
		// Remembered so OnDisable can destroy it.
		m_icon = icon;
		
		// 深度調整
		IconBase icon_comp = icon.GetComponent<IconBase>();
		if (icon_comp != null)
		{
			// Depth follows the nearest widget above the icon node, so the copy draws together
			// with the window.
			icon_comp.SetDepth(NGUITools.FindInParents<UIWidget>(m_icon_node.gameObject));
		}
	}
	
	private void OnDisable()
	{
		// Destroys the copy made by the last Open whenever the window is hidden.
		if (m_icon != null)
		{
			Destroy(m_icon);
			m_icon = null;
		}
	}
}
