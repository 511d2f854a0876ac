using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The texts used through the whole tutorial (DataTable/tutorial_text), held on DataTableManager's
/// object while the tutorial runs; removing the component drops them.
/// </summary>
public class TutorialTextLoad : MonoBehaviour
{
	private List<int> m_ids = new List<int>();

	void Awake()
	{
		TextAsset asset = Resources.Load(DataTableManager.TABLE_PATH + "tutorial_text", typeof(TextAsset)) as TextAsset;
		m_ids = DataTableManager.AddTexts(asset != null ? asset.text : string.Empty);
	}

	void OnDestroy()
	{
		DataTableManager.RemoveTexts(m_ids);
	}
}
