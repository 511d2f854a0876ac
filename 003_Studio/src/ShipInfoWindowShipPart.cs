/*
 * Shows one owned ship in the ship info window: its name, total HP gauge, type and level, plus two
 * rows of equipment icons, and lets the player upgrade equipment with gold. SetData fills the text
 * parts right away and then hands control to m_Proc, which Update runs every frame. The procedure
 * first waits for the ShipInfoWindow animation and fades both icon panels in, then builds the icon
 * rows once. Clicking a ship-object icon opens SimObjInfoWindow; confirming it spends gold, and
 * the upgrade callback changes the stored object data, the matching icon, the live SimShip and the
 * HP gauge.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

public class ShipInfoWindowShipPart : ShipInfoWindowPartBase
{
    [SerializeField] UILabel m_ship_name;
    [SerializeField] UILabel m_ship_total_hp_label;
    [SerializeField] UILabel m_ship_total_hp_value;
    [SerializeField] UISprite m_ship_total_hp_gauge_bg;
    [SerializeField] UISprite m_ship_total_hp_gauge;
    [SerializeField] UILabel m_ship_type;

    [SerializeField] SetUIParam m_set_ui;

    [SerializeField] UILabel m_baseobj_label;
    [SerializeField] UIGrid m_baseobj_grid;
    [SerializeField] UIPanel m_baseobj_panel;
    [SerializeField] UIScrollView m_baseobj_view;
    [SerializeField] UISprite m_baseobj_bg;

    [SerializeField] UILabel m_shipobj_label;
    [SerializeField] UIGrid m_shipobj_grid;
    [SerializeField] UISprite m_shipobj_bg;
    [SerializeField] UIScrollView m_shipobj_view;
    [SerializeField] UIPanel m_shipobj_panel;

    /// <summary>
    /// Fixed scale for the HP gauge: both the gauge background width and the fill amount are
    /// measured against this value, not against the ship's own maximum.
    /// </summary>
    int m_ship_hp_max = 100000;

    /// <summary>
    /// Number of base-equipment icons pooled by CreateBaseObjIcons and scanned in
    /// cl_level_data.base_obj, so that array needs at least this many entries.
    /// </summary>
    int m_baseobj_max = 4;
    /// <summary>
    /// Number of ship-object icons pooled; SetShipObj asks each icon for slots 0 to 2.
    /// </summary>
    int m_shipobj_max = 3;

    Procedure m_Proc = new Procedure();

    SvShipAllData m_user_ship_data;
    /// <summary>
    /// Holds the object being upgraded between StartUpgrade and the asynchronous CallBackUpgrade,
    /// which reads it and then clears it.
    /// </summary>
    SvShipObjectOne m_last_upgrade_obj_data;
    
    ShipObjIcon[] m_baseobj_icon;
    ShipObjIcon[] m_shipobj_icon;

    /// <summary>
    /// Icons placed in the base grid during the current SetBaseObj; its Count gives the next free
    /// icon for the cannon entry.
    /// </summary>
    List<ShipObjIcon> m_used_baseobj_icons;
    
	public ShipInfoWindowShipPart()
	{

	}

    void Awake()
	{
        // Saves the gauge background width from the prefab before SetShipHp changes it, so each
        // later resize scales from the original width and not from the previous result.
        m_init_gauge_bg_width = m_ship_total_hp_gauge_bg.width;

        m_shipobj_label.text = Localization.Get("SHIP_OBJ_SUB_LIST");
        m_baseobj_label.text = Localization.Get("SHIP_OBJ_LIST_TITLE");
	}

    int m_init_gauge_bg_width;

    void Update()
    {      
        m_Proc.Execute();
    }

    /// <summary>
    /// window閉じた時に開放
    /// </summary>
    public void OnClosed()
    {
        if (m_baseobj_icon != null)
        {
            foreach (ShipObjIcon obj in m_baseobj_icon)
            {
                GameObject.Destroy(obj.gameObject);
            }
            m_baseobj_icon = null;
        }
        if (m_shipobj_icon != null)
        {
            foreach (ShipObjIcon obj in m_shipobj_icon)
            {
                GameObject.Destroy(obj.gameObject);
            }
            m_shipobj_icon = null;
        }
    }

    //========================================
    //表示開始
    //========================================
    bool m_is_button;

    /// <summary>
    /// An id that is not in UserDataManager.Ships leaves m_user_ship_data null and returns before
    /// the procedure starts, so the icon rows are not built for that call.
    /// </summary>
    public override void SetData(long id, bool is_button)
    {
        if (UserDataManager.Ships.ContainsKey(id))
        {
            m_user_ship_data = UserDataManager.Ships[id];
        }
        else
        {
            m_user_ship_data = null;
            return;
        }

        SetShipName();
        SetShipHp();
        SetShipType();        
        SetLevel();

        m_is_button = is_button;

        // Only the equipment icons wait for the window animation; the name, HP, type and level
        // above are set at once.
        m_Proc.FuncExec = WaitWindowAnimation;
    }

    /// <summary>
    /// Runs every frame through m_Proc. While the window animation plays, both panels are kept
    /// fully transparent. After it ends, a 0.2 second fade to alpha 1 starts, and the procedure
    /// moves on to SetObjIcons.
    /// </summary>
    void WaitWindowAnimation()
    {
        // ウィンドウアニメ終了待ち
        if (ShipInfoWindow.Instance.GetComponent<Animation>().isPlaying == true)
        {
            m_baseobj_panel.alpha = 0f;
            m_shipobj_panel.alpha = 0f;
            return;
        }

        // ウィンドウアニメ終了後に表示
        if (m_baseobj_panel.alpha < 1f)
        {
            TweenAlpha.Begin(m_baseobj_panel.gameObject, 0.2f, 1f);
        }

        if (m_shipobj_panel.alpha < 1f)
        {
            TweenAlpha.Begin(m_shipobj_panel.gameObject, 0.2f, 1f);
        }

        m_Proc.FuncExec = SetObjIcons;
    }

    void SetObjIcons()
    {
        // The icons are built only after both tweens have raised both panel alphas above zero, so
        // this check can repeat over several frames.
        if (m_shipobj_panel.alpha > 0f && m_baseobj_panel.alpha > 0f)
        {
            m_Proc.Func = null;
            SetBaseObj();
            SetShipObj(m_is_button);
        }
    }

    /// <summary>
    /// 艦名表示
    /// </summary>
    void SetShipName()
    {
        SvShipData data = BaseDataManager.GetSvShipData(m_user_ship_data.ship_id);
        m_ship_name.text = data.ship_name;
    }

    /// <summary>
    /// 艦ステータス表示
    /// </summary>
    void SetShipHp()
    {
        m_ship_total_hp_label.text = Localization.Get("SHIP_INFO_SHIP_TOTAL_HP");

        int hp = ShipUtil.CalcHP(m_user_ship_data);
        m_ship_total_hp_value.text = hp.ToString();

        int hp_max = ShipUtil.CalcMaxHP(m_user_ship_data);
        // Example: if m_init_gauge_bg_width is 400 and hp_max is 50000, the background becomes 400
        // * 0.5 = 200 wide. With hp 25000 the fill is 25000 / 100000 = 0.25, which is half of that
        // background.
        m_ship_total_hp_gauge_bg.width = (int)(m_init_gauge_bg_width * ((float)(hp_max) / (float)(m_ship_hp_max)));
        m_ship_total_hp_gauge.fillAmount =  (float)(hp) / (float)(m_ship_hp_max);
    }

    /// <summary>
    /// 艦種表示
    /// </summary>
    void SetShipType()
    {
        ClShipData cl_data = DataTableManager.GetData<ClShipData>(m_user_ship_data.ship_id);
        string fmt = Localization.Get("SHIP_INFO_SHIP_TYPE");
        m_ship_type.text = string.Format(fmt, DataTableManager.GetText(cl_data.ship_type_name_uid));
    }

    /// <summary>
    /// レベル表示
    /// </summary>
    void SetLevel()
    {
        m_set_ui.SetShip(m_user_ship_data.ship_id, m_user_ship_data.level);
    }

    //========================================
    //艤装関係
    //========================================
    void SetBaseObj()
    {
        m_baseobj_label.text = Localization.Get("SHIP_OBJ_LIST_TITLE");

        if (m_baseobj_icon == null)
        {
            CreateBaseObjIcons();
        }

        // Takes every pooled icon out of the grid and hides it, so icons from a previous ship stay
        // hidden unless this ship's level data uses them again.
        BaseObjInit();

        //装備中IDObjを割り当てていく

        m_used_baseobj_icons = new List<ShipObjIcon>();

        // The equipped base objects come from the ship's level data table for its current level,
        // not from the user's owned-object list.
        ClShipLevelData cl_level_data = DataTableManager.GetLevelData<ClShipLevelData>(m_user_ship_data.ship_id, m_user_ship_data.level);

        for (int i = 0; i < m_baseobj_max; i++)
        {
            // An id of 0 means the slot is empty; its icon stays hidden and nothing is added to
            // the grid for it.
            int id = cl_level_data.base_obj[i];
            if (id != 0)
            {
                AddUsedIcon(m_baseobj_icon[i]);
                m_baseobj_icon[i].SetBaseObj(id, m_user_ship_data.level, i, m_user_ship_data.ship_id, m_user_ship_data.level);
            }
        }
        // The cannon gets the pooled icon at the index equal to the number of icons already placed
        // in the grid.
        if (IsHaveCannon(cl_level_data))
        {
            int index = m_used_baseobj_icons.Count;
            AddUsedIcon(m_baseobj_icon[index]);
            m_baseobj_icon[index].SetCannon(m_user_ship_data.ship_id, m_user_ship_data.level);
        }

        // Scroll position and grid layout are reset after the children change, so the grid lays
        // out only the icons that were re-added.
        m_baseobj_view.ResetPosition();
        m_baseobj_grid.repositionNow = true;
    }

    /// <summary>
    /// Parents the icon to the grid, restores unit scale after reparenting, shows it and records it
    /// as used. The order of icons in the grid follows the order of these calls.
    /// </summary>
    private void AddUsedIcon(ShipObjIcon icon)
    {
        m_baseobj_grid.AddChild(icon.transform);
        icon.transform.localScale = Vector3.one;
        icon.gameObject.SetActive(true);
        m_used_baseobj_icons.Add(icon);
    }

    /// <summary>
    /// Returns true once any cannon id is above zero; an empty or all-zero cannon array gives
    /// false.
    /// </summary>
    private bool IsHaveCannon(ClShipLevelData level_data)
    {
        foreach (int id in level_data.cannon)
        {
            if (id > 0) return true;
        }
        return false;
    }

    #region BaseObj

    void CreateBaseObjIcons()
    {
        m_baseobj_icon = new ShipObjIcon[m_baseobj_max];
        for (int i = 0; i < m_baseobj_max; i++)
        {
            m_baseobj_icon[i] = ShipObjIcon.Create();
            m_baseobj_icon[i].transform.parent = m_baseobj_panel.transform;
            // SetDepth is given the panel background sprite, so icon draw depth is set relative to
            // it.
            m_baseobj_icon[i].SetDepth(m_baseobj_bg);

            m_baseobj_icon[i].Extend_TouchInfoFrame();
        }
    }

    void BaseObjInit()
    {
        // Icons are added by hand with AddChild, so the grid's child list is emptied here before
        // the icons are taken out of the grid below.
        m_baseobj_grid.GetChildList().Clear();//手動追加しているので、子のリストは空に

        m_used_baseobj_icons = null;

        for (int i = 0; i < m_baseobj_icon.Length; i++)
        {
            m_baseobj_icon[i].transform.parent = m_baseobj_panel.transform;//Gridの子から外して、アイコンを直接親に
            m_baseobj_icon[i].gameObject.SetActive(false);
        }
    }

    #endregion

    #region ShipObj

    void SetShipObj(bool is_button)
    {
        m_shipobj_label.text = Localization.Get("SHIP_OBJ_SUB_LIST");

        if (m_shipobj_icon == null)
        {
            CreateShipObjIcons();
        }

        // Each ship-object icon gets slot i and the button flag, and then its click listener is
        // replaced by OpenObjInfo.
        for (int i = 0; i < m_shipobj_max; i++)
        {
            m_shipobj_icon[i].SetShipObj(m_user_ship_data, i, is_button);
            m_shipobj_icon[i].eventClicked = OpenObjInfo;//両方に削除用のリスナが登録されているので、上書き
        }

        m_shipobj_view.ResetPosition();
        m_shipobj_grid.repositionNow = true;
    }

    void CreateShipObjIcons()
    {
        m_shipobj_icon = new ShipObjIcon[m_shipobj_max];
        for (int i = 0; i < m_shipobj_max; i++)
        {
            m_shipobj_icon[i] = ShipObjIcon.Create();
            // Unlike base icons, ship-object icons are added to the grid once at creation and
            // never taken out.
            m_shipobj_grid.AddChild(m_shipobj_icon[i].transform);
            m_shipobj_icon[i].transform.localScale = Vector3.one;
            //初期化時のリスナを上書きするため、SetShipObjの後にリスナを設定する
            m_shipobj_icon[i].SetDepth(m_shipobj_bg);
        }
    }

    #endregion

    /// <summary>
    /// SimObjInfoWindow表示
    /// </summary>
    void OpenObjInfo(IconBase icon)
    {
        // Looks through the ship's objdata for the entry whose index equals the clicked icon's
        // slot. If no entry matches, no window opens.
        ShipObjIcon obj_icon = (ShipObjIcon)icon;

        SvShipObjectOne obj_data = null;
        foreach (SvShipObjectOne one in m_user_ship_data.objdata)
        {
            if (one.index == obj_icon.m_slot)
            {
                obj_data = one;
                break;
            }
        }
        if (obj_data != null)
        {
            // The lambda keeps obj_data, so an Ok reply upgrades the object that was clicked even
            // if another icon is clicked later.
            System.Action<WindowResponse.Reply> func = (WindowResponse.Reply rep) =>
            {
                if (rep == WindowResponse.Reply.Ok)
                {
                    StartUpgrade(obj_data);
                }
            };

            SimObjInfoWindow.Open(obj_data, null, func);
        }
    }

    void StartUpgrade(SvShipObjectOne obj_data)
    {
        m_last_upgrade_obj_data = obj_data;

        // Looks up the data for the next level. If the table has none, for example at the highest
        // level, no gold is spent and no request is sent.
        SvShipObjectLevelData next_level_data = BaseDataManager.GetSvShipObjectLevelData(obj_data.obj_id, obj_data.level +1);
        if (next_level_data != null)
        {
            // ResourceConsumeManager spends next_level_data.gold together with the server upgrade
            // request built from the object's id and current level, and reports the result to
            // CallBackUpgrade.
            ResourceConsumeManager.Consume(ConsumeType.Gold, next_level_data.gold, null, true,
                                        GameUpgradeUserShipObjRequest.Create(obj_data.user_ship_obj_id, obj_data.level),
                                        CallBackUpgrade);
        }
    }

    void CallBackUpgrade(bool success, ServerWebResponse response)
    {
        if (success)
        {
            SeManager.PlayJingle("ME_03");
            SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("SHIP_OBJ_COMP_UPGRADE"),ColorType.InstMessage_Accept);

            //装備情報更新
            SvShipObjectOne obj = m_last_upgrade_obj_data;
            // After success the local object is raised one level and takes its atk and hp from
            // that level's table row, without reloading them from the server.
            obj.level++;

            SvShipObjectLevelData data = BaseDataManager.GetSvShipObjectLevelData(obj.obj_id, obj.level);
            obj.atk = data.atk;
            obj.hp = data.hp;

            // Stores the changed object in user data under its owning ship id.
            UserDataManager.UpdateShipobj(obj, obj.user_ship_id);
            m_last_upgrade_obj_data = null;

            //装備アイコン更新
            foreach (ShipObjIcon icon in m_shipobj_icon)
            {
                // Finds the icon for the upgraded slot and redraws only that icon.
                if (icon.m_slot == obj.index)
                {
                    icon.SetShipObj(obj.obj_id, obj.level, icon.m_slot);
                    break;
                }
            }

            //リアルタイムに艦隊情報を更新するため
            SimShip[] sim_ships = FleetSetManager.SimShipList.ToArray();
            foreach (SimShip sim_ship in sim_ships)
            {
                if (sim_ship.m_user_ship_id == obj.user_ship_id)
                {
                    sim_ship.UpdateShipObject(obj);
                    break;
                }
            }

            // Redraws the HP value and gauge, since the upgrade changed the object's hp.
            SetShipHp();      

            // 改修強化:課金要素分析イベント
            string eventName = "upgrade_ship_equipment";
            // data is the row for the new level, so data.gold is the gold amount StartUpgrade
            // looked up and spent for this upgrade.
            object[] eventArgs =  new object[] 
                {
                    new Dictionary<string,object> ()
                    {
                        { "category", "Gold_Spend" },
                        { "value", data.gold }
                    }
                };

            GoAnalytics.TrackEvent(eventName, eventArgs);
        }
    }
}
