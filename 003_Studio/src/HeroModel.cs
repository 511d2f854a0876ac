/*
 * Hero character model on top of CharaModel. It adds the awoken material variant, a per-hero scale
 * and, when asked, weapon models under two bone nodes. The static asset list includes the same
 * weapon paths, chosen by job level, that AttachWeapon later loads. is_weapon_instantiated stops
 * weapons from being attached twice and is cleared on Destroy so a rebuilt model gets them again.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroModel : CharaModel {
	ClHeroData cl_data;
	SvHeroData sv_data;
	bool is_awoken;
	bool attach_weapon;
	bool is_weapon_instantiated;
	int job_level;

	HeroModel() : base(null) {}
	public HeroModel( Transform parent, int hero_id, bool is_awoken, bool attach_weapon, int job_lv ) : base( parent )
	{
		this.attach_weapon = attach_weapon;
		this.is_awoken = is_awoken;
		this.cl_data = DataTableManager.GetData<ClHeroData>( hero_id );
		this.sv_data = BaseDataManager.GetBaseData().heroList[hero_id];
		// The unit type comes from the client hero data.
		this.m_cl_unit_type_data = DataTableManager.GetData<ClUnitTypeData>( cl_data.unit_type_id );
		this.job_level = job_lv;
	}

	public ClHeroData ClData
	{
		get { return cl_data; }
	}
	public SvHeroData SvData
	{
		get { return sv_data; }
	}

	public override void Destroy()
	{
		// Cleared before the base teardown so the next Instantiate attaches weapons again.
		is_weapon_instantiated = false;
		base.Destroy();
	}
	public override void Instantiate()
	{
		base.Instantiate();

		// モデルのスケールを変更
		m_mdl.gameObject.transform.localScale = Vector3.one * cl_data.scale;

		// アタッチパターンは動的に生成する
		if( attach_weapon && !is_weapon_instantiated )
		{
			AttachWeapon( cl_data, m_cl_unit_type_data, job_level );
		}
		//レイヤーセット
		if(parent != null){
			Utility.SetLayerRecursively(m_mdl, parent.gameObject.layer,false);
		}
	}

	protected override void LoadMaterialSwitcher( CharaMaterialSwitcher switcher )
	{
		switcher.Load( cl_data, is_awoken );
	}

	protected override List<string> GetAssetList()
	{
		return GetAssetList( cl_data.key.id, job_level );
	}

	protected override string GetModelName()
	{
		return cl_data.mdl_name;
	}
	
	
	/// <summary>
	/// キャラに武器を装備させる
	/// </summary>
	void AttachWeapon( ClHeroData cl_hero_data, ClUnitTypeData cl_unit_type_data, int job_level )
	{
		// 砲撃系が武器情報を更新して武器をアタッチする変更のため、砲撃系は武器を生成しない
		if( cl_unit_type_data.unit_type == UNIT_TYPE.CANNONEER ||
			cl_unit_type_data.unit_type == UNIT_TYPE.SUPPORT )
		{
			// Cannoneer and support units get no weapons here.
			return;
		}

		// Slot 0 holds the right-hand weapon and slot 1 the left; a "none" id leaves its slot
		// empty.
		GameObject[] weapon_model = new GameObject[ 2 ];

		// 右手武器
		if( cl_hero_data.buki_r_mdl_id != "none" )
		{
			string path = CharaHero.GetBukiMdlPath( cl_hero_data, BUKI_TYPE.RIGHT, job_level );
			GameObject go = ResourceLoader.Load( path ) as GameObject;
			weapon_model[ 0 ] = SceneManager.Instantiate ( go ) as GameObject;
			// The right weapon goes under m_node_trans[2], the left under m_node_trans[3], each
			// reset to the node's origin.
			weapon_model[ 0 ].transform.parent = m_node_trans[ 2 ];
			weapon_model[ 0 ].transform.localPosition = Vector3.zero;
			weapon_model[ 0 ].transform.localScale = Vector3.one;
			weapon_model[ 0 ].transform.localRotation = Quaternion.identity;
			HideWeaponEffect( weapon_model[ 0 ] );
		}

		if( cl_hero_data.buki_l_mdl_id != "none" )
		{
			string path = CharaHero.GetBukiMdlPath( cl_hero_data, BUKI_TYPE.LEFT, job_level );
			GameObject go = ResourceLoader.Load( path ) as GameObject;
			weapon_model[ 1 ] = SceneManager.Instantiate ( go ) as GameObject;
			weapon_model[ 1 ].transform.parent = m_node_trans[ 3 ];
			weapon_model[ 1 ].transform.localPosition = Vector3.zero;
			weapon_model[ 1 ].transform.localScale = Vector3.one;
			weapon_model[ 1 ].transform.localRotation = Quaternion.identity;
			HideWeaponEffect( weapon_model[ 1 ] );
		}

		// Set even when both hands are "none", so the check is not repeated.
		is_weapon_instantiated = true;
	}

	void HideWeaponEffect( GameObject weapon_model )
	{
		// Effects are hidden only while a SimMain or FriendSimMain exists.
		if( ( SimMain.GetSimMain() != null ) ||  ( FriendSimMain.GetFriendSimMain != null ) )
		{
			Transform[] model_trans = weapon_model.GetComponentsInChildren<Transform>();
			if( model_trans != null )
			{
				foreach( Transform trans in  model_trans )
				{
					// The root is skipped; any child that has a ParticleSystem is deactivated
					// along with its subtree.
					if( trans.gameObject != weapon_model )
					{
						ParticleSystem eff_click = trans.GetComponent<ParticleSystem>();
						if( eff_click != null )
						{
							trans.gameObject.SetActive( false );
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Order of the list: model prefab, motion set, materials, then right and left weapons when
	/// they are present.
	/// </summary>
	public static List<string> GetAssetList( int hero_id, int job_level )
	{
		List<string> assets = new List<string>();

		// ヒーローのモデル
		ClHeroData cl_hero_data = DataTableManager.GetData<ClHeroData>( hero_id );
		assets.Add( BtlDef.CHARA_MDL_PATH + cl_hero_data.mdl_name + ".prefab" );

		// ヒーローのモーション
		ClUnitTypeData cl_unit_type_data = DataTableManager.GetData<ClUnitTypeData>( cl_hero_data.unit_type_id );
		assets.Add( CharaHero.GetMotionSetPath( cl_unit_type_data ) );

		// マテリアル
		assets.AddRange( CharaMaterialSwitcher.GetMaterialPathAll( cl_hero_data ) );

		// 武器
		if( cl_hero_data.buki_r_mdl_id != "none" )
		{
			assets.Add( CharaHero.GetBukiMdlPath( cl_hero_data, BUKI_TYPE.RIGHT, job_level ));
		}
		if( cl_hero_data.buki_l_mdl_id != "none" )
		{
			assets.Add( CharaHero.GetBukiMdlPath( cl_hero_data, BUKI_TYPE.LEFT, job_level ));
		}

		return assets;
	}
}
