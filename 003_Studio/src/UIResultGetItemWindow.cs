using UnityEngine;

/// <summary>
/// The touch info window of an item icon: the item's name and the number held.
/// </summary>
public class UIResultGetItemWindow : TouchInfoFrameBase
{
	[SerializeField]
	protected UILabel m_name;
	[SerializeField]
	protected UILabel m_num;

	/// <summary>
	/// Made hidden and unmanaged; the caller shows it through Open.
	/// </summary>
	public static UIResultGetItemWindow Create()
	{
		GameObject go = UIManager.Create("Assets/Resources/Prefabs/Interfaces/Common/result_get_item_window.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, null);
		UIManager.Unmanage(go);
		UIResultGetItemWindow instance = go.GetComponent<UIResultGetItemWindow>();
		go.SetActive(false);
		return instance;
	}

	public override void Open(IconBase target_icon)
	{
		SvItemData item = ((ItemIcon)target_icon).SvData;
		if (item == null) {
			return;
		}
		m_name.text = ItemUtil.GetItemName(item.category, item.id);
		m_num.text = "×" + item.num;
	}

	public override void Close()
	{
		gameObject.SetActive(false);
	}
}
