/*
 * Ticket-tab page that sets a badge from the ticket plays available across its packs and shows an
 * empty label when it has no contents.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GachaPage_Ticket : GachaPageBase
{
	public override GachaTabDef Tab{ get{ return GachaTabDef.Ticket; } }
	
	[SerializeField] GameObject badge;
	[SerializeField] UILabel badge_label;
	[SerializeField] GameObject empty_label;
	

	public void CalcBadgeNum()
	{
		// Keyed by ticket item id; each id keeps the largest playable count seen across both
		// states of every pack, and the badge shows the sum over ids, e.g. ticket A at 3 and 5
		// plus ticket B at 2 gives 7.
		Dictionary<int, int> tickets = new Dictionary<int, int>();
		foreach( var cont in Contents )
		{
			foreach( var data in cont.GachaPack )
			{
				CountBadge(ref tickets, data.state_1);
				CountBadge(ref tickets, data.state_2);
			}
		}
		if( 0 < tickets.Count )
		{
			int sum = 0;
			foreach( var i in tickets ) sum += i.Value;

			// A sum of 0 hides the badge just as having no tickets does.
			if( sum <= 0 ) {
				badge.SetActive(false);
			} else {
				badge.SetActive( true );
				badge_label.text = sum.ToString();
			}
		} else {
			badge.SetActive( false );
		}
		if (0< Contents.Count) {
			empty_label.SetActive(false);
		} else {
			empty_label.SetActive(true);
		}
	}
	
	private void CountBadge( ref Dictionary<int, int> counter, SvGachaState state )
	{
		// Only ticket-category states count, and only for tickets the user data holds an entry
		// for.
		if( state.item_category == (int)ShopCategory.TICKET )
		{
			var ispossess = UserDataManager.GetItemData((int)ShopCategory.TICKET, state.item_id );
			if( ispossess != null )
			{
				if(counter.ContainsKey(state.item_id))
				{
					int origin_num = counter[state.item_id];
					int new_num = GachaUtil.GetPlayableNumPerResource(state);
					if( origin_num < new_num ) counter[state.item_id] = new_num;
				}
				else
				{
					int add_num = GachaUtil.GetPlayableNumPerResource(state);
					counter[state.item_id] = add_num;
				}
			}
		}
	}
}
