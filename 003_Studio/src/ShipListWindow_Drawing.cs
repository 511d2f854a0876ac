/*
 * Lists the user's design drawings in a recycling scroll view and lets each one be exchanged for
 * dock points. SetList builds the drawing list once from the user's items and gives its length to
 * UIDynamicContent, which calls ScrollInEvent and ScrollOutEvent as rows enter and leave the view.
 * Each visible row gets a single-exchange button and, when more than one copy is owned, a bulk
 * button. A confirmed exchange is sent to the server; on success the local count goes down and the
 * row is redrawn, or the list is rebuilt when the drawing runs out. The exchanged callback runs
 * one frame later.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class ShipListWindow_Drawing : MonoBehaviour
{
    /// <summary>
    /// Cap on how many copies the bulk button exchanges at once.
    /// </summary>
    private const int EXCHANGE_MAX = 10;
    /// <summary>
    /// Key under which drawings are stored in UserDataManager.Items; it is also passed as the item
    /// category when names are looked up.
    /// </summary>
    private const int DRAWING_TYPE_ID = 17;

    /// <summary>
    /// Recycling scroll view that tells this class by index which row entered or left the view.
    /// </summary>
    [SerializeField] private UIDynamicContent m_content = null;

    private List<DrawingCell> m_drawing_list = null;

    private ConnectBase m_connector = new ConnectBase();

    private Action EventExchanged = null;

    public void SetList(Action exchanged = null)
    {
        // A null argument keeps the earlier callback, so the internal SetList call after a drawing
        // runs out still notifies the window.
        if (exchanged != null) EventExchanged = exchanged;
        //初回生成
        if (m_drawing_list == null)
        {
            // Built only when the list is null; drawings with a count of zero or less are left
            // out. Later calls reuse the cached list and only re-initialize the scroll view.
            m_drawing_list = new List<DrawingCell>();

            if(UserDataManager.Items.ContainsKey(DRAWING_TYPE_ID) == true)
            {
                var values = UserDataManager.Items[DRAWING_TYPE_ID].Values;

                foreach(var value in values)
                {
                    if (value.num > 0)
                    {
                        DrawingCell cell = new DrawingCell();
                        cell.item_data = value;
                        m_drawing_list.Add(cell);
                    }
                }
            }
        }

        m_content.Initialize(m_drawing_list.Count, ScrollInEvent, ScrollOutEvent);
    }
    private void ScrollInEvent(int index, Transform parent)
    {
        // The stored cell is cleared first, so an entry keeps no reference to a row that now shows
        // another index.
        m_drawing_list[index].cell = null;

        if (parent.childCount > 0)
        {
            // The ItemBoxCell is read from the row parent itself, but only when that parent has at
            // least one child.
            ItemBoxCell cell = parent.GetComponent<ItemBoxCell>();
            if (cell != null)
            {
                SvItemData dat = m_drawing_list[index].item_data;

                cell.Init();
                cell.SetItem(dat);
                cell.SetName(ItemUtil.GetItemName(dat.category, dat.id));

                // A new item icon is made and given to the cell each time a row scrolls into view.
                ItemIcon icon = IconBase.Create<ItemIcon>(IconType.Item);
                icon.SetItem(dat, false);
                icon.SetButtonStyle(false);
                icon.Extend_TouchInfoFrame();
                cell.SetIcon(icon);

                cell.SetNumMultiply(dat.num);

                SetCellButton(cell, dat);

                m_drawing_list[index].cell = cell;
            }
        }
    }

    private void SetCellButton(ItemBoxCell cell, SvItemData dat)
    {
        SvDockyardExchageData ex_data = null;

        // Finds the exchange entry for this drawing by a linear search over the base data. A
        // drawing with no entry gets a disabled button with a cannot-exchange label.
        foreach (var value in BaseDataManager.GetBaseData().dockyardExchageList)
        {
            if (value.drawing_id == dat.id)
            {
                ex_data = value;
                break;
            }

        }

        if (ex_data != null)
        {
            string text = string.Format(Localization.Get("DOCKYARD_POINT_EXCHANGE_SINGLE"), SimFunc.GetResourcesStr(ex_data.point));
            int count = dat.num;
            // Example: owning 14 copies at 50 points each gives a bulk count of 10 and a bulk
            // price of 500. Owning 1 copy gives a count of 1, so no bulk handler is created.
            if (count >= EXCHANGE_MAX) count = EXCHANGE_MAX;
            string text2 = string.Format(Localization.Get("DOCKYARD_POINT_EXCHANGE_MULTIPLE"), count, SimFunc.GetResourcesStr(ex_data.point * count));

            var eventFunc1 = new UIEventListener.VoidDelegate(go =>
                            {
                                ExchangeDesignDrawing(ex_data, 1);
                            });

            UIEventListener.VoidDelegate eventFunc2 = null;

            if (count > 1)
            {
                eventFunc2 = new UIEventListener.VoidDelegate(go =>
                {
                    ExchangeDesignDrawing(ex_data, count);
                });
            }

            cell.SetButtonTwo(text, eventFunc1, text2, eventFunc2);
        }
        else
        {
            cell.DisableButton();
            cell.SetButtonText(Localization.Get("DOCKYARD_POINT_CANT_EXCHANGE"));
        }
    }

    /// <summary>
    /// Shows a Yes/No dialog with the drawing name, the count and the total points. Only an Ok
    /// reply sends the request, so cancelling changes nothing.
    /// </summary>
    private void ExchangeDesignDrawing(SvDockyardExchageData exchange_data, int num)
    {
        if (exchange_data == null) return;

        string item_name = ItemUtil.GetItemName(DRAWING_TYPE_ID, exchange_data.drawing_id);
        int point = exchange_data.point * num;

        UIDialogData data = new UIDialogData(
                Localization.Get("DOCKYARD_POINT_EXCHANGE_CONFIRM_TITLE"),
                string.Format(Localization.Get("DOCKYARD_POINT_EXCHANGE_CONFIRM_TEXT"), item_name, num, point),
                DialogBase.Type.YesNo,
                Localization.Get("DOCKYARD_POINT_EXCHANGE_CONFIRM_BUTTON_TEXT"),
                Localization.Get("DOCKYARD_POINT_EXCHANGE_CONFIRM_BUTTON_CANCEL"));

        Action<WindowResponse.Reply> func = (WindowResponse.Reply rep) =>
        {
            if (rep != WindowResponse.Reply.Ok) return;

            Connection_Exchange(exchange_data.drawing_id, num);
        };

        DialogMessage.Open(data, null, func, true, UIAnchor.Side.Center, PANEL_TYPE.UI_DIALOG);
    }

    private void Connection_Exchange(int drawing_id, int num)
    {
        // On failure nothing local changes. On success the owned count is updated here without
        // reloading items from the server.
        m_connector.Request(GameExchageDockyardPointRequest.Create(drawing_id, num), (bool success, ServerWebResponse response) =>
        {
            if (success)
            {
                //リアルタイムに数を更新するため
                bool isDrain = false;

                var values = UserDataManager.Items[DRAWING_TYPE_ID].Values;
                foreach (var value in values)
                {
                    if (value.id == drawing_id)
                    {
                        // Example: 3 owned and 5 exchanged gives -2, which is clamped to 0 and
                        // marks the drawing as used up.
                        value.num -= num;
                        if (value.num <= 0)
                        {
                            value.num = 0;
                            isDrain = true;
                        }
                        break;
                    }

                }

                //リストを更新
                if (isDrain)
                {
                    // Clearing the cache makes SetList rebuild from user items, which drops the
                    // emptied drawing and re-initializes the scroll view.
                    m_drawing_list = null;
                    SetList();
                }
                else
                {
                    // Otherwise only the visible row for this drawing gets its new count and
                    // buttons, so the bulk count is recalculated from the smaller total.
                    foreach (var value in m_drawing_list)
                    {
                        if (value.cell != null && value.item_data.id == drawing_id)
                        {
                            value.cell.SetNumMultiply(value.item_data.num);
                            SetCellButton(value.cell, value.item_data);
                            break;
                        }
                    }
                }
                StartCoroutine(Exchanged());
            }
        });
    }

    /// <summary>
    /// Waits one frame before calling the exchanged callback, which the window uses to refresh its
    /// point label.
    /// </summary>
    private IEnumerator Exchanged()
    {
        yield return null;

        if(EventExchanged != null) EventExchanged.Invoke();
    }

    /// <summary>
    /// The row no longer shows this index, so its stored cell reference is dropped.
    /// </summary>
    private void ScrollOutEvent(int index, Transform parent)
    {
        m_drawing_list[index].cell = null;
    }

    /// <summary>
    /// Pairs an owned drawing with the visible row showing it; cell is null while the row is off
    /// screen.
    /// </summary>
    public class DrawingCell
    {
        public SvItemData item_data;
        public ItemBoxCell cell;
    }
}
