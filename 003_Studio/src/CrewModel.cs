/*
 * Crew character model. The constructor reads client crew data and takes the unit type from the
 * server crew entry. The asset list holds the model, all materials and the motion set. After the
 * base instantiation, the whole model tree gets the parent's layer.
 */
using System.Collections.Generic;
using UnityEngine;

public class CrewModel : CharaModel {
	ClCrewData cl_data;

	CrewModel() : base( null ) {}
	public CrewModel( Transform parent, int crew_id ) : base ( parent )
	{
		cl_data = DataTableManager.GetData<ClCrewData>( crew_id );
		SvCrewData sv_data = BaseDataManager.GetBaseData().crewList[crew_id];
		// The unit type comes from server data here, not from client data.
		m_cl_unit_type_data = DataTableManager.GetData<ClUnitTypeData>( sv_data.unit_type_id );
	}

	public override void Instantiate()
	{
		base.Instantiate();
		//レイヤーセット
		Utility.SetLayerRecursively(m_mdl, parent.gameObject.layer,false);
	}
	public override void Destroy()
	{
		base.Destroy();
	}

	protected override void LoadMaterialSwitcher( CharaMaterialSwitcher switcher )
	{
		switcher.Load( cl_data );
	}

	protected override List<string> GetAssetList()
	{
		return GetAssetList( cl_data.key.id );
	}

	protected override string GetModelName()
	{
		return cl_data.at_mdl_id;
	}

	/// <summary>
	/// Static, so the list can be built from a crew id alone, without a model instance.
	/// </summary>
	public static List<string> GetAssetList( int crew_id )
	{
		List<string> assets = new List<string>();

		// クルーのモデル
        
        ClCrewData cl_crew_data = DataTableManager.GetData<ClCrewData>( crew_id );
		assets.Add( CharaCrew.GetMdlPath( cl_crew_data, 0 ) );

		// マテリアル
		assets.AddRange( CharaMaterialSwitcher.GetMaterialPathAll( cl_crew_data ) );

		// モーションセット

		SvCrewData sv_crew_data = BaseDataManager.GetBaseData().crewList [crew_id];
		ClUnitTypeData cl_unit_type_data = DataTableManager.GetData<ClUnitTypeData> ( sv_crew_data.unit_type_id );
		assets.Add( CharaHero.GetMotionSetPath( cl_unit_type_data ) );
		return assets;
	}
}
