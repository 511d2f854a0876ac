/*
 * Builds one entry of a box gacha lineup. Create instantiates the lineup icon prefab and calls
 * Set, which makes a hero icon or an item icon for the entry, parents it under iconNode and writes
 * a remaining-count text into leftLabel. Hero data is checked before item data. An entry with
 * neither destroys the lineup icon's own object and leaves the label unchanged.
 */
using System;
using UnityEngine;

public class GachaBoxLineupIcon : MonoBehaviour
{
	public Transform iconNode;

	public UILabel leftLabel;

	public GachaBoxLineupIcon()
	{
	}

	public void Set(SvGachaLineup item, int depth)
	{
		string empty = string.Empty;
		GameObject gameObject = null;
		if (item.hero_data != null)
		{
			HeroIcon heroIcon = HeroIcon.Create();
			SvGachaHero heroData = item.hero_data;
			heroIcon.SetHero(heroData.hero_id, heroData.level, HeroUtil.IsAwoken(heroData.hero_id), HeroUtil.GetEventSpecialPoint(heroData.hero_id), HeroUtil.GetEventSpecialExp(heroData.hero_id), true);
			heroIcon.SetActiveHeroLevel(false);
			heroIcon.Extend_OpenPictureBook(false);
			heroIcon.SetDepth(depth);
			gameObject = heroIcon.gameObject;
			// num_max of -1 picks the unlimited text. Otherwise the localized format gets the
			// current and max counts, e.g. num_crnt 2 and num_max 5 fill {0} with 2 and {1} with
			// 5. A count below 1 switches to the zero key and marks the icon unselectable.
			if (item.num_max != -1)
			{
				string str = "GACHA_BOX_LEFT_HERO";
				if (item.num_crnt < 1)
				{
					str = "GACHA_BOX_LEFT_HERO_ZERO";
					heroIcon.Extend_UnableSelect(HeroIconExtend_UnableSelect.Situation.GachaBoxLeftZero);
				}
				empty = string.Format(Localization.Get(str), item.num_crnt, item.num_max);
			}
			else
			{
				empty = Localization.Get("GACHA_BOX_INFINITE_HERO");
			}
		}
		else if (item.item_data == null)
		{
			// With neither hero nor item data the whole lineup icon object is destroyed. Unity
			// defers Destroy to the end of the frame, and Create still returns the component.
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			ItemIcon itemIcon = IconBase.Create<ItemIcon>(IconType.Item);
			itemIcon.SetItem(item.item_data, false);
			itemIcon.Extend_SimpleItemInfoNoButton(false, true);
			itemIcon.SetDepth(depth);
			gameObject = itemIcon.gameObject;
			if (item.num_max != -1)
			{
				string str1 = "GACHA_BOX_LEFT_ITEM";
				if (item.num_crnt < 1)
				{
					str1 = "GACHA_BOX_LEFT_ITEM_ZERO";
					itemIcon.Extend_UnableSelect(ItemIconExtend_UnableSelect.Situation.GachaBoxLeftZero);
				}
				empty = string.Format(Localization.Get(str1), item.num_crnt, item.num_max);
			}
			else
			{
				empty = Localization.Get("GACHA_BOX_INFINITE_ITEM");
			}
		}
		// The label is written only when a branch produced an icon, so the destroyed case leaves
		// it as the prefab had it.
		if (gameObject != null)
		{
			gameObject.transform.parent = this.iconNode;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			this.leftLabel.text = empty;
		}
	}

	public static GachaBoxLineupIcon Create(SvGachaLineup item, int depth)
	{
		UnityEngine.Object prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Gacha/box_gacha_lineup_icon.prefab");
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(prefab);
		GachaBoxLineupIcon component = gameObject.GetComponent<GachaBoxLineupIcon>();
		component.Set(item, depth);
		return component;
	}
}
