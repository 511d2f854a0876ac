/*
 * Drives the dockyard shop screen. After the background and the base shop setup load, it wires the
 * reset and exchange buttons, shows the dockyard point balance and requests the current lineup
 * from the server. The lineup response fills the grid with premium cells first and dockyard cells
 * after, and marks dockyard cells that match an active group-rate campaign. Tapping a cell opens
 * the shared item window with a price; confirming checks the point balance and sends a purchase,
 * after which the balance label and every cell's price display are refreshed. A reset spends gems
 * after a confirm dialog and rebuilds only the dockyard cells, keeping the premium ones.
 */
using LinqWrapper;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DockyardUI : PubShopUIBase {
    [SerializeField]
    private UIEventListener m_reset_button;
    [SerializeField]
    private CampaignPartsBase reset_campagin;
    [SerializeField]
    private UIEventListener m_exchange_button;
    [SerializeField]
    private UISprite m_exchange_bg;
    [SerializeField]
    private UICustomLabel m_exchange_label;
    [SerializeField]
    private UICustomLabel m_point_label;
    [SerializeField]
    private UICustomLabel m_point_unit_label;
    [SerializeField]
    private UILabel m_refresh_time;
    [SerializeField]
    private UISprite m_point_bg;
    /// <summary>
    /// Used only for the lineup request; purchases go through Scout.PurchaseConnection_Dockyard and
    /// resets through ResourceConsumeManager.
    /// </summary>
    ConnectBase m_connector = new ConnectBase();

    /// <summary>
    /// Window opened by the exchange button; its close callback refreshes the points and cell
    /// prices.
    /// </summary>
    ShipListWindow m_ship_list_window;

    /// <summary>
    /// Base gem cost of a reset as last reported by the server. The reset-rate campaign is applied
    /// only when the cost is shown in the confirm dialog and when it is consumed, so this value
    /// stays unadjusted.
    /// </summary>
    int m_need_reset_gem = 0;

    protected override string BG_NAME {
        get { return "bg_43.png"; }
    }

    public UISprite DockyardPointBG {
        get { return m_point_bg; }
    }

    public GameObject ExchangeButton {
        get { return m_exchange_button.gameObject; }
    }

    public UISprite ExchangeButtonBg {
        get { return m_exchange_bg; }
    }

    void Awake() {
    }

    /// <summary>
    /// The lineup is requested only after both coroutines finish and the buttons and point label
    /// are set up.
    /// </summary>
    protected override IEnumerator Start() {
        yield return StartCoroutine(LoadBg());
        yield return StartCoroutine(base.Start());

        this.SetResetButton();
        this.SetExChangeButton();
        this.SetDockPoint();

        this.Connection_GetLineup();
    }

    /// <summary>
    /// On a failed request nothing on screen changes.
    /// </summary>
    void Connection_GetLineup() {
        m_connector.Request(
          request: GameGetDockyardLineupRequest.Create(),
          callback: (bool success, ServerWebResponse response) => {
              if(success) {
                  // The screen may have been destroyed while the request was pending. Unity's
                  // overloaded == makes a destroyed component compare equal to null, so the
                  // callback stops before touching any fields.
                  if(this == null) {
                        return;
                  }
                  var res = (GameGetDockyardLineupResponse)response;

                  // A positive is_renewed shows a one-off notice that the lineup has changed.
                  if(0 < res.is_renewed) {
                      var message = Localization.Get("DOCKYARD_LINEUP_CHANGED");
                      SingletonBase<UIInstantMessage>.Instance.Add(message, ColorType.InstMessage_Accept);
                    }

                  this.SetRefreshTime(m_refresh_time, res.refresh_unix_time);

                  this.SetList(res.dockyard_items, res.premium_items);
                  this.SetResetGemNum(res.reset_cp);
              }
          });
    }

    /// <summary>
    /// Builds the cells for the first time. The list capacity is the filtered dockyard count plus
    /// the premium count, premium cells go into the grid before dockyard cells, and the board is
    /// sized from m_cells.Count once all cells exist.
    /// </summary>
    void SetList(SvUserDockyardItemData[] lineup, SvUserPremiumItemData[] pre_lineup) {
        // Entries with lineup_id 0 are dropped. For example, ids {5, 0, -1} leave {5, -1}; the -1
        // entry survives and becomes a purchased placeholder below.
        lineup = LinqWrapper.Linq.ToArray(LinqWrapper.Linq.Where(lineup,i=>i.lineup_id != 0));

        int count = 0;
        count += (lineup == null) ? 0 : lineup.Length;
        count += (pre_lineup == null) ? 0 : pre_lineup.Length;
        m_cells = new List<ScoutCell>(count);
        SvCampaignData campaign;
        // Only the out value is used and the bool result is ignored, so SetCellAppearanceCampaign
        // relies on its own null check.
        CampaignUtil.HasCampaign(out campaign, CampaignTypeDef.DOCKYARD_GROUP_RATE);

        // プレミアムラインナップ
        if(pre_lineup != null) {
            foreach(var l in pre_lineup) {
                var cell = this.CreateCell();
                this.AddToGrid(cell.gameObject);
                var item = Scout.PremiumShopItem.New(l);
                cell.BuildCell(item);
            }
        }

        // ラインナップ
        if(lineup != null) {
            foreach(var l in lineup) {
                var cell = this.CreateCell();
                this.AddToGrid(cell.gameObject);

                // lineup_id -1 marks a slot that is already bought. It keeps its grid position but
                // gets the purchased layout instead of an item, and it never gets a campaign mark.
                if(l.lineup_id == -1) {
                    cell.BuildCell_Purchased();
                } else {
                    Scout.IScoutItem item = Scout.DockyardItem.New(l);
                    cell.BuildCell(item);

                    this.SetCellAppearanceCampaign(cell, item, campaign);
                }
            }
        }

        this.CalcBoardSize(m_cells.Count);
    }

    /// <summary>
    /// Marks a dockyard cell when the campaign's param2 equals the item's category type and param3
    /// equals its group id. For example, param2 2 and param3 7 mark only items of category type 2
    /// in group 7. Premium items and a null campaign leave the cell unchanged.
    /// </summary>
    void SetCellAppearanceCampaign(ScoutCell cell, Scout.IScoutItem item, SvCampaignData campaign) {
        if(campaign == null) {
            return;
        }

        if(item.PurchaseCategory != Scout.PurchaceCategory.Dockyard) {
            return;
        }

        var dockyard_item = (Scout.DockyardItem)item;

        if(campaign.param2 == dockyard_item.DockyardCategoryType && campaign.param3 == dockyard_item.GroupId) {
            cell.m_campaign_appearance.SetNumber(string.Empty, 0);
        }
    }

    /// <summary>
    /// Rebuilds the grid after a reset. The grid is detached, then dockyard cells, cells without
    /// data and cells not in use are destroyed. The premium cells are re-added in their old order,
    /// and fresh dockyard cells are created from the new lineup.
    /// </summary>
    void RefreshLineup(SvUserDockyardItemData[] lineup) {
        lineup = LinqWrapper.Linq.ToArray(LinqWrapper.Linq.Where(lineup, i => i.lineup_id != 0));

        // Detaching every child first lets the kept premium cells and the new cells be appended in
        // a fresh order.
        m_grid.transform.DetachChildren();

        // ラインナップのみ（プレミアムラインナップは残しておく）
        var delete_cells = LinqWrapper.Linq.ToArray(LinqWrapper.Linq.Where(m_cells, i => i.data == null || i.data.PurchaseCategory == Scout.PurchaceCategory.Dockyard || !i.IsUsing));
        // Purchased placeholders have null data, so the first condition catches them and they are
        // removed too.
        foreach(var cell in delete_cells) {
            UnityEngine.Object.Destroy(cell.gameObject);
            m_cells.Remove(cell);
        }

        // Copied because m_cells is cleared and then refilled while the survivors are iterated.
        var remain_cells = m_cells.ToArray();
        m_cells.Clear();
        // プレミアム
        foreach(var cell in remain_cells) {
            // Survivors of any other category are neither re-added to the grid nor kept in
            // m_cells.
            if(cell.data.PurchaseCategory == Scout.PurchaceCategory.PremiumItem) {
                m_cells.Add(cell);
                this.AddToGrid(cell.gameObject);
            }
        }
        // ラインナップ
        SvCampaignData campaign;
        CampaignUtil.HasCampaign(out campaign, CampaignTypeDef.DOCKYARD_GROUP_RATE);
        // New dockyard cells are appended after the premium ones, which keeps the same order as
        // SetList.
        for(int i=0; i<lineup.Length; ++i) {
            var cell = this.CreateCell();
            Scout.IScoutItem item = Scout.DockyardItem.New(lineup[i]);
            cell.BuildCell(item);
            this.AddToGrid(cell.gameObject);
            this.SetCellAppearanceCampaign(cell, item, campaign);
        }

        // The board is sized from the grid's actual child count.
        this.CalcBoardSize(m_grid.GetChildList().size);
    }

    void SetResetButton() {
        m_reset_button.onClick = this.OnClicked_Reset;
    }

    /// <summary>
    /// Stores the base cost for the confirm dialog and the consume call. The label template puts
    /// the gem icon and {0} under the localized reset text, and SetNumber fills {0} with the
    /// unadjusted cost.
    /// </summary>
    void SetResetGemNum(int gem) {
        m_need_reset_gem = gem;
        var text = Localization.Get("SCOUT_RESET") + "\n<icon=font_gem_icon_24>{0}";
        reset_campagin.SetNumber(text, gem);
    }

    void SetExChangeButton() {
        m_exchange_button.onClick = this.OnClicked_ExChange;

        var text = Localization.Get("DOCKYARD_TOP_EXCHANGE_BUTTON");
        m_exchange_label.SetTagText(text);
    }

    /// <summary>
    /// Reads the balance from UserDataManager on every call, so calling it after an exchange or
    /// purchase shows the updated value.
    /// </summary>
    void SetDockPoint() {
        m_point_label.SetTagText(SimFunc.GetResourcesStr(UserDataManager.Param.dockyard_point));
        m_point_unit_label.SetTagText(Localization.Get("DOCKYARD_TOP_POINT"));
    }

    /// <summary>
    /// The dialog shows the campaign-adjusted cost while m_need_reset_gem keeps the base value.
    /// Only an Ok reply starts the reset request.
    /// </summary>
    void OnClicked_Reset(GameObject go) {
        var dialogdata = new UIDialogData(
            Localization.Get("DOCKYARD_RESET_TITLE"),
            Localization.Get("DOCKYARD_RESET_CONTEXT"),
            DialogBase.Type.Confirm, 
            "<icon=font_gem_icon_32>" + CampaignUtil.GetCost(m_need_reset_gem, CampaignTypeDef.DOCKYARD_RESET_RATE)); 

        DialogMessage.Open(
          dialogdata,
          null,
          delegate(WindowResponse.Reply rep) {
              if(rep == WindowResponse.Reply.Ok) {
                  this.Connection_ResetLineup();
              }
          },
          true
        );
    }

    /// <summary>
    /// Exchanging changes the dockyard points, so when the ship list window calls back, the balance
    /// and every cell's price display are refreshed.
    /// </summary>
    void OnClicked_ExChange(GameObject go) {
        System.Action callback = () => {
          this.SetDockPoint();
          this.ResetCellPrice();
        };

        m_ship_list_window = ShipListWindow.CreateAndOpen(ShipListWindow.TabType.Drawing, callback);
    }

    /// <summary>
    /// Only ship and design-drawing cells open the item window. Other categories, and cells that
    /// are neither premium nor dockyard, return before the window is touched. Premium prices are
    /// shown as they are, while dockyard prices are shown after the purchase-rate campaign is
    /// applied.
    /// </summary>
    protected override void OnClicked_Cell(ScoutCell cell) {
        if(cell.Category == ScoutCategoryDef.Ship || cell.Category == ScoutCategoryDef.DesignDrawing) {
            if(cell.data.PurchaseCategory == Scout.PurchaceCategory.PremiumItem) {
                // プレミアムラインナップ
                var item = (Scout.PremiumShopItem)cell.data;
                // This item type is shown through SetShip with a level; every other type goes
                // through SetItem with a count.
                if(item.ItemType == ItemType.器材で艦を建造) {
                    m_item_window.SetShip(item.ItemId, item.Level, true);
                } else {
                    m_item_window.SetItem(item.ItemType, item.ItemId, item.Num, true);
                }
                DataContainerWindowBase.SetButtonText_Dockyard(m_item_window, ScoutCell.Conv2Enum(item.PointType), item.Price);
            } else if(cell.data.PurchaseCategory == Scout.PurchaceCategory.Dockyard) {
                // ラインナップ
                var item = (Scout.DockyardItem)cell.data;
                if(item.ItemType == ItemType.器材で艦を建造) {
                    m_item_window.SetShip((int)item.ItemId, item.Level, true);
                } else {
                    m_item_window.SetItem(item.ItemType, (int)item.ItemId, item.Num, true);
                }
                DataContainerWindowBase.SetButtonText_Dockyard(m_item_window, item.Resource, CampaignUtil.GetCost(item.Price, CampaignTypeDef.DOCKYARD_PURCHASE_RATE));
            } else {
                return;
            }
        } else { 
            return;
        }

        m_item_window.eventWindowResponse = this.OnWindowResponse;
        // The cell travels with the window so that OnWindowResponse can recover it.
        m_item_window.Data = cell;
        m_item_window.Open();
    }

    /// <summary>
    /// Works out the price and resource the same way OnClicked_Cell does. For dockyard points, a
    /// balance below the price shows a notice and stops; for example, a balance of 80 against a
    /// price of 100 blocks the purchase. Other resources go straight to the purchase.
    /// </summary>
    void OnWindowResponse(WindowResponse.Reply reply, DataContainerWindowBase window) {
        var cell = (ScoutCell)window.Data;
        var item = cell.data;

        // These defaults apply when the category test fails; a price of 0 passes the balance check
        // for any non-negative balance.
        Scout.ReqResource req_resource = Scout.ReqResource.DockyardPoint;
        int price = 0;
        if(cell.Category == ScoutCategoryDef.Ship || cell.Category == ScoutCategoryDef.DesignDrawing) {
            if(item.PurchaseCategory == Scout.PurchaceCategory.PremiumItem) {
                var i = (Scout.PremiumShopItem)item;
                price = i.Price;
                req_resource = ScoutCell.Conv2Enum(i.PointType);
            } else if(item.PurchaseCategory == Scout.PurchaceCategory.Dockyard) {
                var i = (Scout.DockyardItem)item;
                price = CampaignUtil.GetCost(i.Price, CampaignTypeDef.DOCKYARD_PURCHASE_RATE);
                req_resource = i.Resource;
            }
        }

        switch(req_resource) {
            case Scout.ReqResource.DockyardPoint:
                if(UserDataManager.Param.dockyard_point < price) {
                    SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("DOCKYARD_TOP_LESS_DOCKYARD_POINT"));
                    return;
                }
                break;
        }

        this.Connection_Purchase(window);
    }

    void Connection_Purchase(DataContainerWindowBase window) {
        var cell = (ScoutCell)window.Data;
        var item = cell.data;

        // The purchase is carried out by building the connection object; no reference to it is
        // kept here.
        new Scout.PurchaseConnection_Dockyard(
            window,
            delegate(bool success) {
                if(success) {
                    // 必要な物を減らす
                    this.SetDockPoint();
                    // 残りのリソースによって 選択画面のボタンのコストの色を変える
                    this.ResetCellPrice();
                }
            }
        );
    }

    /// <summary>
    /// Cells with null data, such as purchased placeholders, are skipped.
    /// </summary>
    void ResetCellPrice() {
        foreach(var c in m_cells) {
            if(c.data != null) {
                c.ResetPrice();
            }
        }
    }

    /// <summary>
    /// Sends the reset through ResourceConsumeManager with the campaign-adjusted gem cost. menu
    /// stays 0 unless the reset-rate campaign is valid, in which case the request carries 36.
    /// </summary>
    void Connection_ResetLineup() {
        // ドックヤードリセット
        int menu = 0;
        if(CampaignUtil.IsCampaignValid(CampaignTypeDef.DOCKYARD_RESET_RATE)) {
            menu = 36;
        }

        ResourceConsumeManager.Consume(
          type: ConsumeType.CP,
          value:  CampaignUtil.GetCost(m_need_reset_gem, CampaignTypeDef.DOCKYARD_RESET_RATE),
          sequence_finished: null, 
          sync_connection: true,
          request: GameResetUserDockyardLineupRequest.Create(menu),
          responce: (bool success, ServerWebResponse response) => {
              // On success only the dockyard cells are rebuilt and the new base cost is stored; on
              // failure the grid and cost stay as they were.
              if(success) {
                  // ゲーム部のデータをリセットする
                  var res = (GameResetUserDockyardLineupResponse)response;
                  this.RefreshLineup(res.dockyard_items);

                  this.SetResetGemNum(res.reset_cp);
              }
          });
    }
}
