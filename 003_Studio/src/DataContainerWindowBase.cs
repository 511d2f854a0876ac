using System;
using UnityEngine;

/// <summary>
/// Window content that shows one thing (an item, a hero, a crew member) with one answer button.
/// The caller keeps its own data on the window and gets the answer with the window.
/// </summary>
public class DataContainerWindowBase : WindowContentBase
{
	public UIEventListener m_button;
	public UICustomLabel m_button_label;

	public object Data { get; set; }
	public Action<WindowResponse.Reply, DataContainerWindowBase> eventWindowResponse;

	protected override void Awake()
	{
		base.Awake();
		if (m_button != null) {
			m_button.onClick = OnClickButton;
		}
	}

	/// <summary>
	/// The button shows only when there is something to answer.
	/// </summary>
	public void SetButtonVisible(bool visible)
	{
		if (m_button != null) {
			m_button.gameObject.SetActive(visible);
		}
	}

	public void SetButtonText(string text)
	{
		m_button_label.SetTagText(text);
	}

	private void OnClickButton(GameObject go)
	{
		SeManager.PlaySelect();
		if (eventWindowResponse != null) {
			eventWindowResponse(WindowResponse.Reply.Accept, this);
		}
	}

	/// <summary>Price in guild shop points.</summary>
	public static void SetButtonText_GuildShop(DataContainerWindowBase window, int point_type, int price)
	{
		window.SetButtonText(IconTagDef.Get_24(point_type, 0) + price);
	}

	/// <summary>Price in the dockyard's resource.</summary>
	public static void SetButtonText_Dockyard(DataContainerWindowBase window, Scout.ReqResource resource, int price)
	{
		window.SetButtonText(IconTagDef.Get_24(resource) + SimFunc.GetResourcesStr(price));
	}

	/// <summary>Price of a scout lineup or premium item, in its resource.</summary>
	public static void SetButtonText_Scout(DataContainerWindowBase window, ScoutCategoryDef category, Scout.ReqResource resource, int price)
	{
		window.SetButtonText(IconTagDef.Get_24(resource) + SimFunc.GetResourcesStr(price));
	}

	/// <summary>
	/// Shows the hero's wanted poster as the item box does: its use text when enough posters are
	/// held, otherwise where to get them, and returns the quest that drops them (null if none).
	/// </summary>
	public static SvQuestData SetButtonText_WantedPoster(DataContainerWindowBase window, int hero_id)
	{
		SvItemData item = UserDataManager.GetItemData(ItemDef.HERO_WANTED_POSTER, hero_id);
		if (item == null) {
			item = new SvItemData();
			item.category = ItemDef.HERO_WANTED_POSTER;
			item.id = hero_id;
		}
		if (ItemUtil.CanUse(item)) {
			window.SetButtonText(ItemUtil.GetUseButtonText(item));
			return null;
		}
		string method;
		SvQuestData quest = ItemUtil.GetMethodString(item, out method);
		window.SetButtonText(Localization.Get("ITEM_BOX_BUTTON_GET_METHOD") + "\n" + method);
		return quest;
	}
}
