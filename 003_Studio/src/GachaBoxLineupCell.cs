using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One sub-box of a box gacha in the lineup and reset windows: a title over a grid of
/// GachaBoxLineupIcon, one per prize of that sub-box.
/// </summary>
public class GachaBoxLineupCell : MonoBehaviour
{
	[SerializeField]
	private UILabel m_label_title;

	[SerializeField]
	private UISprite m_bg;

	[SerializeField]
	private UIGrid m_grid;

	/// <summary>
	/// The prizes of one sub-box, with the sub-box name as title.
	/// </summary>
	public class GachaLineupPerSubBox
	{
		public string Title;

		public List<SvGachaLineup> GachaLineup = new List<SvGachaLineup>();
	}

	/// <summary>
	/// Sorts the lineup by sub_box_index into one entry per sub-box of the box, in the box's
	/// order; a prize whose index names no sub-box is left out.
	/// </summary>
	public static GachaLineupPerSubBox[] GetGachaLineupPerSubBox(SvGachaBox box, SvGachaLineup[] lineup)
	{
		int count = (box != null && box.sub_boxes != null ? box.sub_boxes.Length : 0);
		GachaLineupPerSubBox[] result = new GachaLineupPerSubBox[count];
		for (int i = 0; i < count; i++)
		{
			result[i] = new GachaLineupPerSubBox();
			result[i].Title = box.sub_boxes[i].name;
		}
		if (lineup != null)
		{
			foreach (SvGachaLineup item in lineup)
			{
				if (0 <= item.sub_box_index && item.sub_box_index < count)
				{
					result[item.sub_box_index].GachaLineup.Add(item);
				}
			}
		}
		return result;
	}

	public static GachaBoxLineupCell Create(SvGachaLineup[] lineup, string title)
	{
		GameObject prefab = (GameObject)ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Gacha/box_gacha_lineup_cell.prefab");
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(prefab);
		GachaBoxLineupCell component = gameObject.GetComponent<GachaBoxLineupCell>();
		component.Set(lineup, title);
		return component;
	}

	public void Set(SvGachaLineup[] lineup, string title)
	{
		this.m_label_title.text = title;
		int depth = this.m_bg.depth + 1;
		foreach (SvGachaLineup item in lineup)
		{
			GachaBoxLineupIcon icon = GachaBoxLineupIcon.Create(item, depth);
			icon.transform.parent = this.m_grid.transform;
			icon.transform.localScale = Vector3.one;
			icon.transform.localPosition = Vector3.zero;
		}
		this.m_grid.Reposition();
	}

	public void SetSpriteName(string sprite_name)
	{
		this.m_bg.spriteName = sprite_name;
	}

	/// <summary>
	/// Scale and position are reset after reparenting so the table lays it out at the parent's
	/// scale.
	/// </summary>
	public void SetParent(Transform parent)
	{
		base.transform.parent = parent;
		base.transform.localScale = Vector3.one;
		base.transform.localPosition = Vector3.zero;
	}
}
