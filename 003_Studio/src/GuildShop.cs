/*
 * Fills a grid with guild shop cells, for either the item lineup or the command lineup, and
 * handles purchases made from them. Both create methods instantiate one cell per entry under the
 * grid, then reposition it and reset the scroll view; item taps open a shared item info window and
 * command taps open a confirmation dialog. Each purchase checks the local balance first, then
 * sends the request through ResourceConsumeManager.Consume, and its first callback subtracts the
 * price locally when the purchase succeeds. Successful replies rebind the tapped cell to the
 * returned data and play the thanks voice callback; command purchases also pass the new active
 * command list to the other cells.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildShop : MonoBehaviour
{
	public UIGrid m_grid;

	public GameObject m_cell_prefab;

	public UIScrollView m_scroll_view;

	private ItemInfoWindow m_item_window;

	private List<SvGuildShopItem> m_items;

	private List<SvGuildShopCommand> m_commands;

	private SvGuildCampagin[] m_active_commands;

	/// <summary>
	/// Every cell from either create method is appended here.
	/// </summary>
	private List<GuildShopCell> m_cells = new List<GuildShopCell>();

	private Action m_thanks_voice_callback;

	public void CreateCellItemShop(List<SvGuildShopItem> items, Action thanks_voice_callback)
	{
		// One item window is created per call and reused for every item tap.
		this.m_item_window = ItemInfoWindow.Create(null, false, true);
		this.m_items = items;
		this.m_thanks_voice_callback = thanks_voice_callback;
		Transform transform = this.m_grid.transform;
		for (int i = 0; i < items.Count; i++)
		{
			GameObject gameObject = (GameObject)SceneManager.Instantiate(this.m_cell_prefab);
			Transform transform2 = gameObject.transform;
			transform2.parent = transform;
			transform2.localPosition = Vector3.zero;
			transform2.localScale = Vector3.one;
			GuildShopCell component = gameObject.GetComponent<GuildShopCell>();
			component.SetupItemShopCell(items[i], new Action<GuildShopCell>(this.OnClickItemCell));
			this.m_cells.Add(component);
		}
		// Setting repositionNow and resetting the scroll view lays the new cells out and starts
		// the list at the top.
		this.m_grid.repositionNow = true;
		this.m_scroll_view.ResetPosition();
	}

	private void OnClickItemCell(GuildShopCell cell)
	{
		ConnectBase _Connector = new ConnectBase();
		SvGuildShopItem item = cell.m_item;
		this.m_item_window.SetItem(item.item, true);
		DataContainerWindowBase.SetButtonText_GuildShop(this.m_item_window, item.point_type, item.price);
		// The handler is replaced on every tap, so it refers to the most recently tapped item and
		// cell.
		this.m_item_window.eventWindowResponse = delegate(WindowResponse.Reply reply, DataContainerWindowBase window)
		{
			ConsumeType consumeType = ResourceConsumeManager.ConvertConsumeTypeFromItemDef(item.point_type);
			// With too few points, a message naming the currency is shown and the window stays
			// open.
			if (!ResourceConsumeManager.HasEnough(consumeType, item.price))
			{
				SingletonBase<UIInstantMessage>.Instance.Add(string.Format(Localization.Get("GUILD_SHOP_LESS_POINT"), ItemUtil.GetItemName(item.point_type, 0)));
				return;
			}
			// The first callback receives the outcome; the window closes whether or not the
			// purchase succeeded.
			ResourceConsumeManager.Consume(consumeType, item.price, delegate(bool b)
			{
				if (b)
				{
					ResourceConsumeManager.Subtract(consumeType, item.price);
				}
				this.m_item_window.Close();
			}
			, true, GamePurchaseGuildShopItemRequest.Create(cell.m_item.lineup_id), delegate(bool b, ServerWebResponse resp)
			{
				if (b)
				{
					GamePurchaseGuildShopItemResponse gamePurchaseGuildShopItemResponse = (GamePurchaseGuildShopItemResponse)resp;
					// The matching lineup entry in Guild.ShopItemData is replaced by the reply,
					// but its local priority is kept.
					for (int i = 0; i < Guild.ShopItemData.Length; i++)
					{
						if (Guild.ShopItemData[i].lineup_id == gamePurchaseGuildShopItemResponse.result.lineup_id)
						{
							int priority = Guild.ShopItemData[i].priority;
							Guild.ShopItemData[i] = gamePurchaseGuildShopItemResponse.result;
							Guild.ShopItemData[i].priority = priority;
							break;
						}
					}
					// Rebinding shows the updated entry on the tapped cell.
					cell.SetupItemShopCell(gamePurchaseGuildShopItemResponse.result, new Action<GuildShopCell>(this.OnClickItemCell));
					if (this.m_thanks_voice_callback != null)
					{
						this.m_thanks_voice_callback();
					}
				}
			}, null, new ServerWebAccessManager.ErrorMessageHandler(Guild.GuildErrorHandler));
		};
		// The tapped cell is stored as the window's Data.
		this.m_item_window.Data = cell;
		this.m_item_window.Open();
	}

	public void CreateCellCommandShop(List<SvGuildShopCommand> commands, bool enable, Action thanks_voice_callback)
	{
		// This snapshot of active commands is handed to every cell built below.
		this.m_active_commands = Guild.ActiveCommands;
		this.m_commands = commands;
		this.m_thanks_voice_callback = thanks_voice_callback;
		Transform transform = this.m_grid.transform;
		for (int i = 0; i < commands.Count; i++)
		{
			GameObject gameObject = (GameObject)SceneManager.Instantiate(this.m_cell_prefab);
			Transform transform2 = gameObject.transform;
			transform2.parent = transform;
			transform2.localPosition = Vector3.zero;
			transform2.localScale = Vector3.one;
			GuildShopCell component = gameObject.GetComponent<GuildShopCell>();
			// enable applies to all cells at creation; after a purchase the bought cell is rebound
			// with true.
			component.SetupCommandShopCell(commands[i], this.m_active_commands, new Action<GuildShopCell>(this.OnClickCommandCell), enable);
			this.m_cells.Add(component);
		}
		this.m_grid.repositionNow = true;
		this.m_scroll_view.ResetPosition();
	}

	private void OnClickCommandCell(GuildShopCell cell)
	{
		ConnectBase _Connector = new ConnectBase();
		SvGuildShopCommand command = cell.m_command;
		// The confirm text is the start message, a newline, the currency icon tag and the price.
		UIDialogData data = new UIDialogData(command.command_name, command.command_detail, DialogBase.Type.Confirm, Localization.Get("GUILD_SHOP_COMMAND_START") + "\n" + IconTagDef.Get_24(command.point_type, 0) + command.price, null);
		DialogMessage.Open(data, null, delegate(WindowResponse.Reply rep)
		{
			// Only the positive button continues to the purchase.
			if (rep != WindowResponse.Reply.PositiveButton)
			{
				return;
			}
			ConsumeType consumeType = ResourceConsumeManager.ConvertConsumeTypeFromItemDef(command.point_type);
			// A short balance shows a message naming the currency, and nothing is sent.
			if (!ResourceConsumeManager.HasEnough(consumeType, command.price))
			{
				SingletonBase<UIInstantMessage>.Instance.Add(string.Format(Localization.Get("GUILD_SHOP_LESS_POINT"), ItemUtil.GetItemName(command.point_type, 0)));
				return;
			}
			ResourceConsumeManager.Consume(consumeType, command.price, delegate(bool b)
			{
				if (!b)
				{
					return;
				}
				ResourceConsumeManager.Subtract(consumeType, command.price);
			}
			, true, GamePurchaseGuildShopCommandRequest.Create(command.command_id), delegate(bool b, ServerWebResponse resp)
			{
				if (b)
				{
					GamePurchaseGuildShopCommandResponse gamePurchaseGuildShopCommandResponse = (GamePurchaseGuildShopCommandResponse)resp;
					// The new active list replaces both this shop's copy and the one stored on
					// Guild.
					this.m_active_commands = gamePurchaseGuildShopCommandResponse.active_commands;
					Guild.ActiveCommands = this.m_active_commands;
					// The campaign from the reply is registered as a one-element array.
					UserDataManager.SetUserCampaign(new SvCampaignData[]
					{
						gamePurchaseGuildShopCommandResponse.occur_campaign
					}, false);
					cell.SetupCommandShopCell(gamePurchaseGuildShopCommandResponse.result, this.m_active_commands, new Action<GuildShopCell>(this.OnClickCommandCell), true);
					foreach (GuildShopCell current in this.m_cells)
					{
						// Every other cell receives the new active list and has its m_timer set to
						// 10.
						if (!(current == cell))
						{
							current.m_timer = 10f;
							current.m_active_commands = this.m_active_commands;
						}
					}
					if (this.m_thanks_voice_callback != null)
					{
						this.m_thanks_voice_callback();
					}
				}
			}, null, new ServerWebAccessManager.ErrorMessageHandler(Guild.GuildErrorHandler));
		}, false, UIAnchor.Side.Center, PANEL_TYPE.UI_DIALOG, true);
	}
}
