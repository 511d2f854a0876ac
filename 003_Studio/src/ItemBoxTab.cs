/*
 * Base for item box tabs. Subclasses fill m_items in LoadItemData and build their list in
 * CreateCell; the base CreateCell returns true so the overrides can continue. CreateCellOne gives
 * a recycled cell its item, a new icon styled as a non-button, and the item's name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemBoxTab
{
    public Action m_refesh_callback;
    public Action m_close_callback;
    protected List<SvItemData> m_items;
    private UnityEngine.Object m_prefab;

    public virtual void LoadItemData() { }
    public virtual bool CreateCell(UnityEngine.Object prefab, Transform parent)
    { return true; }
    public virtual ItemBoxCell CreateCellOne(ItemBoxCell cell, SvItemData item)
    {
        cell.SetItem(item);
        var icon = IconBase.Create<ItemIcon>(IconType.Item);
        icon.SetItem(item, false);
        icon.SetButtonStyle(false);
        icon.Extend_TouchInfoFrame();
        cell.SetIcon(icon);
        cell.SetName(ItemUtil.GetItemName(item.category, item.id));
        return cell;
    }
    public virtual void DisableTab() { }
    public virtual void OnClickButtonDelegate(GameObject go)
    {
        SeManager.PlaySelect();
    }
}
