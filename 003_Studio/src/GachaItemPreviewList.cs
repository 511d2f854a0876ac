/*
 * Builds the gacha lineup preview once its textures have loaded. SetItems stores the lineup,
 * collects texture paths, starts the asset wait and hides the table; from then on, Update calls
 * WaitForLoad each frame through m_proc. When loading ends, pickup heroes become full cells and
 * semi-pickup heroes become icons, then the table is shown and the wait stops. OnDestroy unloads
 * the same paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GachaItemPreviewList : MonoBehaviour
{
	[SerializeField]
	private GameObject pickup_hero_cell_prefab;

	[SerializeField]
	private GachaItemPreviewIconTable icon_table;

	[SerializeField]
	private UITable table;

	[SerializeField]
	private UIGrid cell_grid;

	[SerializeField]
	private UIEventListener[] back_btn;

	[SerializeField]
	private UICustomLabel explanation;

	[SerializeField]
	private UICustomLabel probability;

	[SerializeField]
	private GameObject explanation_cell;

	[SerializeField]
	private GameObject rate_cell;

	public Action onClose;

	private IEnumerator wait_for_load;

	private string[] m_tex_pathes;

	private SvGachaLineup[] m_lineup;

	private Procedure m_proc = new Procedure();

	private void Awake()
	{
		// Kept disabled until the cells exist, so the table lays itself out only once, with the
		// full content.
		this.table.enabled = false;
		UIEventListener[] array = this.back_btn;
		for (int i = 0; i < array.Length; i++)
		{
			UIEventListener uIEventListener = array[i];
			uIEventListener.onClick = new UIEventListener.VoidDelegate(this.OnClick_Close);
		}
	}

	public void SetItems(SvGachaLineup[] lineup)
	{
		this.m_lineup = lineup;
		// Entries without hero_data leave a null path in the array.
		this.m_tex_pathes = new string[this.m_lineup.Length];
		for (int i = 0; i < this.m_tex_pathes.Length; i++)
		{
			if (this.m_lineup[i].hero_data != null)
			{
				this.m_tex_pathes[i] = HeroUtil.GetTexturePath(this.m_lineup[i].hero_data.hero_id, CharacterData.CHARA_TEX_SIZE.M_SIZE);
			}
		}
		this.wait_for_load = AssetBundleManager.WaitForLoad(this.m_tex_pathes, false);
		this.m_proc.Func = new Action(this.WaitForLoad);
		this.table.gameObject.SetActive(false);
	}

	public void SetExplanation(string explanation)
	{
		if (!string.IsNullOrEmpty(explanation))
		{
			this.explanation.SetTagText(explanation);
		}
		else
		{
			this.explanation_cell.SetActive(false);
		}
	}

	public void SetRate(string str)
	{
		if (!string.IsNullOrEmpty(str))
		{
			this.probability.SetTagText(str);
		}
		else
		{
			this.rate_cell.SetActive(false);
		}
	}

	private void WaitForLoad()
	{
		// Each call advances the load by one step, so with Update this polls once per frame until
		// loading ends.
		if (this.wait_for_load.MoveNext())
		{
			return;
		}
		SvGachaLineup[] array = this.m_lineup;
		for (int i = 0; i < array.Length; i++)
		{
			SvGachaLineup svGachaLineup = array[i];
			if (svGachaLineup.hero_data != null)
			{
				// Pickup takes precedence over semi-pickup; entries with neither flag, or without
				// hero_data, are not shown.
				if (svGachaLineup.is_pickup == 1)
				{
					GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.pickup_hero_cell_prefab);
					GachaItemPreviewCell component = gameObject.GetComponent<GachaItemPreviewCell>();
					component.SetItem(svGachaLineup.hero_data);
					this.cell_grid.AddChild(gameObject.transform);
					gameObject.transform.localScale = Vector3.one;
				}
				else
				{
					if (svGachaLineup.is_semi_pickup == 1)
					{
						this.icon_table.AddItem(svGachaLineup);
					}
				}
			}
		}
		this.icon_table.AdjustBgSize();
		this.table.gameObject.SetActive(true);
		this.table.enabled = true;
		// Clearing Func stops Update from running this method again.
		this.m_proc.Func = null;
	}

	private void OnClick_Close(GameObject go)
	{
		if (this.onClose != null)
		{
			this.onClose();
		}
	}

	private void Update()
	{
		this.m_proc.Execute();
	}

	private void OnDestroy()
	{
		AssetBundleManager.UnloadFile(this.m_tex_pathes);
	}
}
