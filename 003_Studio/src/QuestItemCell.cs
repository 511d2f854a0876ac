/*
 * Builds one row of the quest drop list: it creates an item icon, parents it at the icon root with
 * zero position, identity rotation and unit scale, shows the item's name and toggles the
 * fixed-drop marker.
 */
using UnityEngine;

/// <summary>
/// クエストダイアログのドロップ物資アイテムセル。
/// </summary>
public class QuestItemCell : MonoBehaviour
{
	[SerializeField] protected Transform m_icon_root = null;
	[SerializeField] protected UILabel m_name = null;
	[SerializeField] protected GameObject m_fixed_item = null;

	public void SetData(SvItemData item, bool fixed_item)
	{
		ItemIcon icon = IconBase.Create<ItemIcon>(IconType.Item);
		icon.SetItem(item, false);
		icon.Extend_TouchInfoFrame();

		// アイコンをルートに合わせる。
		GameObject icon_go = icon.gameObject;
		Transform t = icon_go.transform;
		t.parent = this.m_icon_root;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;

		this.m_name.text = ItemUtil.GetItemName(item.category, item.id);
		m_fixed_item.SetActive( fixed_item ); 
	}
}
