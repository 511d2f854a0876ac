/*
 * Lists the user's items stored under key 17 of the item table that have a nonzero count, in a
 * scrolling list whose rows ScrollInCallBack fills as they come into view. A usable item gets the
 * complete background and a use button. Otherwise the button text shows how to obtain the item,
 * and the button is live only when a quest source exists; that quest is stored in m_quests by item
 * id. Clicks come back to OnClickButtonDelegate, which either opens a ship upgrade window or
 * changes scene toward the recorded quest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemBoxTabDrawing : ItemBoxTab
{
    /// <summary>
    /// Quest sources found while filling rows, keyed by item id. Only rows that have been scrolled
    /// in add entries, and entries are never removed.
    /// </summary>
    private Dictionary<int, SvQuestData> m_quests = new Dictionary<int, SvQuestData>();

    public override void LoadItemData()
    {
        m_items = new List<SvItemData>();

        if (UserDataManager.Items.ContainsKey(17))
        {
            foreach (var item in UserDataManager.Items[17].Values)
            {
                // Items with a zero count get no row.
                if (item.num == 0)
                {
                    continue;
                }

                m_items.Add(item);
            }
        }

        base.LoadItemData();
    }

    public override bool CreateCell(UnityEngine.Object prefab, Transform parent)
    {
        if (m_items == null)
        {
            return false;
        }
        if (!base.CreateCell(prefab, parent))
        {
            return false;
        }

        UIDynamicContent content = parent.GetComponent<UIDynamicContent>();
        content.Initialize(m_items.Count, ScrollInCallBack, null, 0, null);
        // Returns true only when at least one row exists.
        return m_items.Count > 0;
    }

    private void ScrollInCallBack(int index, Transform t)
    {
        var item = m_items[index];
        var cell = t.GetComponent<ItemBoxCell>();
        CreateCellOne(cell, item);

        string method;
        if (ItemUtil.CanUse(item))
        {
            cell.SetCompleteBG();
            cell.EnableButton();
            cell.SetButtonText(ItemUtil.GetUseButtonText(item));
            cell.SetButtonDelegate(OnClickButtonDelegate);
        }
        else
        {
            cell.SetDefaultBG();
            var quest = ItemUtil.GetMethodString(item, out method);
            cell.SetButtonText(Localization.Get("ITEM_BOX_BUTTON_GET_METHOD") + "\n" + method);
            if (quest != null)
            {
                m_quests[item.id] = quest;
                cell.EnableButton();
                cell.SetButtonDelegate(OnClickButtonDelegate);
            }
            else
            {
                cell.DisableButton();
            }
        }

        // The denominator is the smallest nonzero next-level drawing requirement among the user's
        // ships with this id whose level is above zero and below the maximum. For ships at levels
        // 3 and 5 needing 10 and 20, the label reads num/10. With no such ship it falls back to 0.
        var max = Int32.MaxValue;
        foreach (var ship in UserDataManager.Ships.Values)
        {
            if (ship.level <= 0 || ship.level >= SimDef.SHIP_LEVEL_MAX || ship.ship_id != item.id)
            {
                continue;
            }
            var sv_ship = BaseDataManager.GetSvShipLevelData(item.id, ship.level + 1);
            if (sv_ship.req_drawings != 0 && sv_ship.req_drawings < max)
            {
                max = sv_ship.req_drawings;
            }
        }

        if (max == Int32.MaxValue)
        {
            max = 0;
        }

        cell.SetNumFractional(item.num, max);
    }

    public override void OnClickButtonDelegate(GameObject go)
    {
        base.OnClickButtonDelegate(go);

        // The button sits two transforms below its ItemBoxCell, so the grandparent holds the row.
        var cell = go.transform.parent.parent.GetComponent<ItemBoxCell>();
        var item = cell.GetItem();

        if (ItemUtil.CanUse(item))
        {
            // Takes the first qualifying ship whose next level this item count already covers. If
            // none is found, the click ends here after the select sound has already played.
            long user_ship_id = 0;
            foreach (var ship in UserDataManager.Ships.Values)
            {
                if (ship.level <= 0 || ship.level >= SimDef.SHIP_LEVEL_MAX || ship.ship_id != item.id)
                {
                    continue;
                }
                var sv_ship = BaseDataManager.GetSvShipLevelData(item.id, ship.level + 1);
                if (sv_ship.req_drawings != 0 && item.num >= sv_ship.req_drawings)
                {
                    user_ship_id = ship.key;
                    break;
                }
            }

            if (user_ship_id == 0)
            {
                return;
            }

            // The item box is closed through the callback before the upgrade window opens.
            m_close_callback();

            // Runs when the upgrade window finishes. It upgrades the ship through its fleet sim
            // object if one exists, and otherwise by its key in the dock.
            Action onEndUpgrade = () =>
            {
                var userShip = SimMain.GetSimMain().GetFleetSetManager.GetSimShip(user_ship_id);
                if (userShip != null)
                {
                    SimMain.GetSimMain().GetFleetSetManager.StartUpgradeUserShip(userShip, null);
                }
                else
                {
                    SimMain.GetSimMain().GetFleetSetManager.StartUpgradeUserShipInDock(user_ship_id);
                }
            };

            ShipUpgradeInfoWindow.Open(user_ship_id, onEndUpgrade, null);
        }
        else if (m_quests.ContainsKey(item.id))
        {
            if (m_quests[item.id].type == 8
             || m_quests[item.id].type == 7)
            {
                SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(Scene.event_map));
            }
            else if (m_quests[item.id].type == 9)
            {
                SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(Scene.expedition_map));
            }
            else
            {
                QuestUtil.JumpAreaMap(m_quests[item.id].id, false, DIALOG_KIND.NONE);
            }
        }
    }
}
