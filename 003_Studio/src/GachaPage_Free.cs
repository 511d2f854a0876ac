/*
 * Free-tab page: the shared gacha page with the Free tab id plus a badge routine over its
 * contents.
 */
using UnityEngine;
using System;

public class GachaPage_Free : GachaPageBase
{
	public override GachaTabDef Tab{ get{ return GachaTabDef.Free; } }

	[SerializeField] GameObject badge;
	[SerializeField] UILabel badge_label;
	
	[SerializeField] GameObject ev_badge;
	[SerializeField] UICustomLabel ev_badge_icon;
	[SerializeField] UILabel ev_badge_num;
	

	public void CalcBadgeNum()
	{
		int normal_cnt = 0;
		int visible_cnt = 0;
		bool enable = false;
		if (enable == false) return;
		
		// For each pack the cost state is state_2 when GachaUtil.UseGachaType2 says so, else
		// state_1; categories 32 and 26 each keep the highest playable count across packs rather
		// than a sum, e.g. 2 and 4 give 4.
		foreach( var cont in Contents )
		{
			foreach( var data in cont.GachaPack )
			{
				if (GachaUtil.UseGachaType2(data))
				{
					if (data.state_2.item_category == 32 )
					{
						visible_cnt = Mathf.Max(visible_cnt, GachaUtil.GetPlayableNumPerResource(data.state_2));
					}
					else if (data.state_2.item_category == 26)
					{
						normal_cnt = Mathf.Max( normal_cnt ,  GachaUtil.GetPlayableNumPerResource( data.state_2 ) );
					}
				}
				else
				{
					if (data.state_1.item_category == 32 )
					{
						visible_cnt = Mathf.Max(visible_cnt, GachaUtil.GetPlayableNumPerResource(data.state_1));
					}
					else if (data.state_1.item_category == 26)
					{
						normal_cnt = Mathf.Max( normal_cnt , GachaUtil.GetPlayableNumPerResource( data.state_1 ));
					}
				}
			}
		}
		
		// 表示割り込み
		if (0 < visible_cnt)
		{
			// A nonzero category-32 count takes over the display: the plain badge hides, and the
			// event badge shows an icon and the localized count with trailing spaces trimmed.
			badge.SetActive (false);
			
			ev_badge.SetActive (true);
			ev_badge_icon.Clear();
			ev_badge_icon.SetTagText("<icon=ab_travel_icon_20>");
			
			string num_str = string.Format(Localization.Get("GACHA_NUM"), visible_cnt);
			num_str = num_str.TrimEnd(' ');
			ev_badge_num.text = num_str;
			
		}
		else
		{
			// Otherwise the plain badge shows the category-26 count and hides when it is 0.
			ev_badge.SetActive (false);
			badge_label.text = normal_cnt.ToString();
			badge.SetActive( normal_cnt!=0 );
		}
	}
	
}
