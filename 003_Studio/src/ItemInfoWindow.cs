using UnityEngine;

/// <summary>
/// Window with one item (or ship): its icon, name and explanation, with an optional answer
/// button.
/// </summary>
public class ItemInfoWindow : DataContainerWindowBase
{
	private const string PREFAB_PATH = "Assets/Resources/Prefabs/Interfaces/Common/item_info_window.prefab";

	public Transform m_icon_root;
	public UILabel m_name;
	public UICustomLabel m_explanation;

	private ItemIcon m_icon;

	/// <summary>
	/// item may be null and set later with SetItem; open_default opens it at once.
	/// </summary>
	public static ItemInfoWindow Create(SvItemData item, bool open_default, bool with_button)
	{
		Object content = ResourceLoader.Load(PREFAB_PATH);
		GameObject instance = (GameObject)Object.Instantiate(content);
		var window = instance.GetComponent<ItemInfoWindow>();
		window.m_open_default = open_default;
		window = WindowBase.Create<ItemInfoWindow>(instance, UIManager.GetAnchorTransform(PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center));
		if (item != null) {
			window.SetItem(item, with_button);
		} else {
			window.SetButtonVisible(with_button);
		}
		return window;
	}

	public void SetItem(SvItemData item, bool with_button)
	{
		SetItem(item.category, item.id, item.num, with_button);
	}

	public void SetItem(int item_kind, int item_id, int num, bool with_button)
	{
		GetIcon().SetItem(item_kind, item_id, num);
		m_name.text = ItemUtil.GetItemName(item_kind, item_id);
		m_explanation.SetTagText(ItemUtil.GetItemExplanation(item_kind, item_id));
		SetButtonVisible(with_button);
	}

	/// <summary>
	/// A ship is shown as the ship item of that id; level is shown with its name.
	/// </summary>
	public void SetShip(int ship_id, int level, bool with_button)
	{
		SetItem(ItemDef.SHIP, ship_id, 1, with_button);
		m_name.text = ItemUtil.GetItemName(ItemDef.SHIP, ship_id) + " Lv" + level;
	}

	private ItemIcon GetIcon()
	{
		if (m_icon == null) {
			m_icon = IconBase.Create<ItemIcon>(IconType.Item);
			m_icon.transform.parent = m_icon_root;
			m_icon.transform.localPosition = Vector3.zero;
			m_icon.transform.localScale = Vector3.one;
		}
		return m_icon;
	}
}
