/*
 * Lists the user's items stored under key 18 of the item table that have a nonzero count.
 * ScrollInCallBack fills each scrolled-in row, showing its count against the wanted_poster value
 * of the hero-list entry for the item id. A usable item gets a use button with a tutorial lock.
 * Otherwise the row shows how to get the item, and its button is live only when the user owns the
 * quest's area and the map list has an entry for it. OnClickButtonDelegate passes the row's item
 * and recorded quest to the static EvalJumpQuest, which relies on EvalJumpQuestDialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemBoxTabWantedPoster : ItemBoxTab
{
    private Dictionary<int, SvQuestData> m_quests = new Dictionary<int, SvQuestData>();

    public override void LoadItemData()
    {
        m_items = new List<SvItemData>();

        if (UserDataManager.Items.ContainsKey(18))
        {
            foreach (var item in UserDataManager.Items[18].Values)
            {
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
        return m_items.Count > 0;
    }

    private void ScrollInCallBack(int index, Transform t)
    {
        var item = m_items[index];
        var cell = t.GetComponent<ItemBoxCell>();

        CreateCellOne(cell, item);
        // Looked up by item id; its wanted_poster value becomes the count denominator at the end.
        var ship = BaseDataManager.GetBaseData().heroList[item.id];

        string method;
        if (ItemUtil.CanUse(item))
        {
            // SetLock runs before EnableButton, and EnableButton resets the colors only when the
            // button was disabled.
            cell.SetLock(TutorialIngameDef.SIM_Scout);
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
                // Both checks must pass for the jump to be offered; otherwise the button is
                // disabled and no quest is recorded.
                var has_area = UserDataManager.Areas.ContainsKey(quest.area_id);
                var map_data = Array.Find(BaseDataManager.GetBaseData().mapList, i => i.area_id == quest.area_id);
                if (has_area && map_data != null)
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
            else
            {
                cell.DisableButton();
            }
        }

        cell.SetNumFractional(item.num, ship.wanted_poster);
    }

    public override void OnClickButtonDelegate(GameObject go)
    {
        base.OnClickButtonDelegate(go);

        var cell = go.transform.parent.parent.GetComponent<ItemBoxCell>();
        var item = cell.GetItem();

        // Rows without a reachable quest give null here.
        var quest = m_quests.ContainsKey(item.id) ? m_quests[item.id] : null;
        EvalJumpQuest(item, quest, true);
    }

    public static void EvalJumpQuest(SvItemData item, SvQuestData quest, bool scoutJumpEnable = true)
    {
        // A usable item goes to the scout scene unless scoutJumpEnable is false. If the scout jump
        // is skipped and the quest is null, nothing happens.
        if (ItemUtil.CanUse(item) && scoutJumpEnable != false)
        {
            SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(Scene.scout));
        }
        else if (quest != null)
        {
            EvalJumpQuestDialog(quest);
        }
    }

    public static void EvalJumpQuestDialog(SvQuestData quest)
    {
        // The area title is registered as a format string before the jump that opens the confirm
        // dialog.
        DialogBase.SetContextFormatStrings(new string[] { DataTableManager.GetData<MapArea>(quest.area_id).GetTitle() });
        // When QuestUtil.CanPlayQuest returns true, the jump targets the quest map, otherwise the
        // area map; both use the item confirm dialog.
        var isClearedQuest = QuestUtil.CanPlayQuest(quest.id);
        if (!isClearedQuest)
        {
            QuestUtil.JumpAreaMap(quest.id, true, DIALOG_KIND.QUEST_JUMP_ITEM_CONFIRM);
        }
        else
        {
            QuestUtil.JumpQuestMap(quest.id, true, DIALOG_KIND.QUEST_JUMP_ITEM_CONFIRM);
        }
    }
}
