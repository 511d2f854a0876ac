/*
 * Base for character models. LoadAssetBundle loads the subclass's asset list and waits on
 * AssetBundleManager. Instantiate then builds the prefab under parent, adds a material switcher,
 * attaches the motion set and plays idle. Destroy releases the model and unloads the bundles.
 * IsLoadDone and is_instantiated let each stage run once until Destroy resets them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class CharaModel : CModelBase {
	protected CharaMaterialSwitcher m_mat_switcher;
	protected ClUnitTypeData m_cl_unit_type_data;
	protected Transform parent;

	protected List<string> assets_pathes;

	public bool IsLoadDone { get; protected set; }
	protected bool is_instantiated;

	public CharaModel( Transform parent )
	{
		this.parent = parent;
		IsLoadDone = false;
		is_instantiated = false;
	}
	
	public ClUnitTypeData UnitTypeData
	{
		get { return m_cl_unit_type_data; }
	}

	#region Abstruct Methods
	protected abstract List<string> GetAssetList();
	protected abstract string GetModelName();
	//マテリアルスイッチ（内容は継承先に任せる）
	protected abstract void LoadMaterialSwitcher( CharaMaterialSwitcher switcher );
	#endregion

	/// <summary>
	/// 削除メソッド
	/// </summary>
	public virtual void Destroy()
	{
		Release();

		// アセットを解放
		if( assets_pathes != null )
		{
			AssetBundleManager.UnloadFile( assets_pathes.ToArray() );
			assets_pathes.Clear();
		}

		is_instantiated = false;
		IsLoadDone = false;
	}

	/// <summary>
	/// リソース読み込み
	/// </summary>
	public IEnumerator LoadAssetBundle( bool auto_instantiate )
	{
		// Later calls return at once until Destroy clears the flag.
		if( IsLoadDone )
		{ yield break; }

		assets_pathes = GetAssetList();

		// リソースロード
		if( AssetBundleManager.LoadFile( assets_pathes.ToArray(), false ) )
		{
			// It waits only when LoadFile returns true; otherwise loading is treated as done right
			// away.
			while( !AssetBundleManager.IsDone )
			{
				yield return null;
			}
		}

		// 完了
		IsLoadDone = true;

		if( auto_instantiate )
		{ Instantiate(); }
	}

	/// <summary>
	/// モデルのインスタンスを生成
	/// </summary>
	public virtual void Instantiate()
	{
		// Guards against building a second model over the first.
		if( is_instantiated )
		{
			return;
		}

		InstantiateModel();
		AttachMaterialSwitcher();
		AttachMotion( m_cl_unit_type_data );

		PlayMotion( BTL_MOTION.IDLE );

		is_instantiated = true;
	}

	private void InstantiateModel()
	{
		// 生成
		string filename = GetModelName();
		string path = BtlDef.CHARA_MDL_PATH + filename + ".prefab";
		Load( path, parent );
		// The model is reset to the parent's origin with unit rotation and scale; subclasses may
		// rescale it afterwards.
		m_mdl.transform.localPosition = Vector3.zero;
		m_mdl.transform.localRotation = Quaternion.identity;
		m_mdl.transform.localScale = Vector3.one;
	}
	
	private void AttachMaterialSwitcher()
	{
		// マテリアルを付け替えるスクリプトを起動時に割り当て
		m_mat_switcher = m_mdl.AddComponent<CharaMaterialSwitcher>();

		//該当の受け渡しデータのところで行う
		LoadMaterialSwitcher( m_mat_switcher );

		// The subclass loads its data into the switcher before the materials are applied.
		m_mat_switcher.SetMaterial(m_mdl.transform);
	}

	private void AttachMotion( ClUnitTypeData unit_type )
	{
		if( unit_type != null )
		{
			CharaHero.SetMotionSet( m_cl_unit_type_data, m_mdl );
		}
	}

	public string GetMotionName( BTL_MOTION type )
	{
		BTL_MOTION motion = type;
		// Cannoneers swap IDLE and WALK for their gunner versions; every other motion passes
		// through unchanged.
		if( m_cl_unit_type_data != null && m_cl_unit_type_data.cannoneer )
		{
			if( type == BTL_MOTION.IDLE )
			{ motion = BTL_MOTION.GUNNER_IDLE; }
			else if( type == BTL_MOTION.WALK )
			{ motion = BTL_MOTION.GUNNER_WALK; }
		}
		BtlMotionData data = DataTableManager.GetData<BtlMotionData>((int)motion);
		return data.name;
	}

	public void PlayMotion( BTL_MOTION type )
	{
		PlayMotion( GetMotionName(type) );
	}
	public void PlayMotion( string clip_name )
	{
		m_mdl.GetComponent<Animation>().Play ( clip_name );
	}
}
