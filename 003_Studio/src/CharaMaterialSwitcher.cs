using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Puts a character's own material (its colour variant, the awakened one for an awoken hero)
/// on every renderer of its model.
/// </summary>
public class CharaMaterialSwitcher : MonoBehaviour
{
	public const string MATERIAL_PATH = "Assets/Resources/Materials/Chara/";
	public const string AWAKE_SUFFIX = "_awake";

	public string m_material_path;

	static string GetMaterialPath(string mdl_name, bool awoken)
	{
		return MATERIAL_PATH + mdl_name + (awoken ? AWAKE_SUFFIX : string.Empty) + ".mat";
	}

	public void Load(ClCrewData cl_data)
	{
		m_material_path = GetMaterialPath(cl_data.at_mdl_id, false);
	}

	public void Load(ClHeroData cl_data, bool is_awoken)
	{
		m_material_path = GetMaterialPath(cl_data.mdl_name, is_awoken);
	}

	/// <summary>Every renderer under root gets the material (when it could be loaded).</summary>
	public void SetMaterial(Transform root)
	{
		Material mat = (m_material_path != null) ? ResourceLoader.Load(m_material_path) as Material : null;
		if (mat == null || root == null) return;
		foreach (Renderer r in root.GetComponentsInChildren<Renderer>(true))
		{
			r.sharedMaterial = mat;
		}
	}

	public static List<string> GetMaterialPathAll(ClCrewData cl_data)
	{
		return new List<string> { GetMaterialPath(cl_data.at_mdl_id, false) };
	}

	/// <summary>The materials a hero may need: normal and awakened.</summary>
	public static List<string> GetMaterialPathAll(ClHeroData cl_data)
	{
		return new List<string> { GetMaterialPath(cl_data.mdl_name, false), GetMaterialPath(cl_data.mdl_name, true) };
	}
}
