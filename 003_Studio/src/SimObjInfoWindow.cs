/*
 * Dialog that shows one ship object's current and next level and its upgrade cost, and reports the
 * player's choice to the caller. Open builds the window from its prefab, stores the optional
 * callback, opens it and then fills it through SetInfo. At max level the upgrade button is
 * disabled. Otherwise the next level's gold cost is shown and the click is wired. Upgrade reports
 * Accept and Close reports Deny, and both close the inner window. OnClosed then clears the static
 * instance and the callback and destroys the window.
 */
using UnityEngine;
using System;

public class SimObjInfoWindow : WindowContentBase
{
    private static SimObjInfoWindow instance;

    // Public Parameter
    [SerializeField]
    public ShipObjInfoCell m_obj_info_cell;
    [SerializeField]
    public UIButton m_upgrade_button;
    [SerializeField]
    public UILabel m_upgrade_label;
    [SerializeField]
    public UICustomLabel m_upgrading_label;
    [SerializeField]
    public UICustomLabel m_upgrade_cost;
    [SerializeField]
    private UILabel m_now_level;
    [SerializeField]
    private UILabel m_next_level;

    public SvShipObjectOne m_obj_data;
    public SimShipInfoSubObjCell m_sub_obj_cell;


    // Event-Handler
    public event Action<WindowResponse.Reply> eventWindowResponce;

    public static SimObjInfoWindow Instance
    {
        get { return instance; }
    }

    // Mono-Method
    protected override void Awake()
    {
        base.Awake();

        // Only the first window registers as Instance, and any later copy destroys its own
        // GameObject while one is still registered.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    protected override void OnOpend()
    {
        base.OnOpend();
    }

    protected override void OnClosed()
    {
        base.OnClosed();

        // Clearing the instance lets the next Open register again. Clearing the event stops a
        // stale callback from outliving this window.
        instance = null;
        eventWindowResponce = null;

        DestroyWindow();
    }


    // =====================
    // Method(Public)
    // =====================
    public static SimObjInfoWindow Open(SvShipObjectOne obj_data, SimShipInfoSubObjCell cell, Action<WindowResponse.Reply> closed = null)
    {
        SimObjInfoWindow window = Create<SimObjInfoWindow>("Assets/Resources/Prefabs/Interfaces/Sim/sim_obj_info_window.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, null);
        if (closed != null)
        {
            window.eventWindowResponce = closed;
        }
        // The window is opened before its content is filled, so SetInfo writes into a window that
        // is already open.
        window.Open();
        window.SetInfo(obj_data, cell);

        return window;
    }

    public void SetInfo(SvShipObjectOne obj_data, SimShipInfoSubObjCell cell)
    {
        m_obj_data = obj_data;
        m_sub_obj_cell = cell;

        m_obj_info_cell.SetupInfo(obj_data.obj_id, obj_data.level);
        SvShipObjectData master = BaseDataManager.GetSvShipObjectData(obj_data.obj_id);
        // The max level equals the length of the master level array. With 5 entries, level 5 takes
        // the max branch and level 4 shows the cost of level 5.
        int max_level = master.level.Length;
        if (obj_data.level == max_level)
        {
            SetLevelMax();
        }
        else
        {
            SetUpgradeButton(obj_data);
        }
        SetLevel(obj_data.level, max_level);

        string title = Localization.Get("SHIP_OBJ_TITLE");
        SetTitle(string.Format(title, ShipObjectUtil.GetObjName(obj_data.obj_id)));
    }

    // =====================
    // Method(Private)
    // =====================
    private void SetLevel(int now_level, int max_level)
    {
        string label = Localization.Get("SHIP_OBJ_LEVEL");
        m_now_level.text = string.Format(label, now_level);

        // The next level is clamped to the max, so at 5 of 5 both labels read 5.
        int next_level = now_level + 1 <= max_level ? now_level + 1 : max_level;
        m_next_level.text = string.Format(label, next_level);
    }

    private void SetUpgradeButton(SvShipObjectOne obj_data)
    {
        // If there is no data for the next level, nothing here changes, and the button and labels
        // keep whatever state they already had.
        SvShipObjectLevelData master = BaseDataManager.GetSvShipObjectLevelData(obj_data.obj_id, obj_data.level + 1);
        if (master != null)
        {
            m_upgrading_label.gameObject.SetActive(false);
            m_upgrade_label.gameObject.SetActive(true);
            m_upgrade_label.text = Localization.Get("SHIP_OBJ_UPGRADE");

            string upgrade_cost = Localization.Get("SHIP_OBJ_UPGRADE_COST");
            m_upgrade_cost.SetTagText(string.Format(upgrade_cost, SimFunc.GetResourcesStr(master.gold)));


            // Assigning onClick replaces any earlier handler, so calling SetInfo again does not
            // stack handlers.
            UIEventListener.Get(m_upgrade_button.gameObject).onClick = this.OnClickUpgradeBtn;
        }
    }

    private void SetLevelMax()
    {
        m_upgrade_label.gameObject.SetActive(false);
        m_upgrade_cost.gameObject.SetActive(false);
        m_upgrading_label.gameObject.SetActive(true);
        m_upgrading_label.SetTagText(Localization.Get("SHIP_OBJ_LEVEL_MAX"));
        // The button is disabled and its handler cleared, so a click at max level cannot report
        // Accept.
        SetActiveButotn(m_upgrade_button.gameObject, false);
        UIEventListener.Get(m_upgrade_button.gameObject).onClick = null;
    }

    private void SetActiveButotn(GameObject button_obj, bool active)
    {
        // Only UIButton components on this exact GameObject are switched, not those on its
        // children.
        UIButton[] buttons = button_obj.GetComponents<UIButton>();
        foreach (var button in buttons)
        {
            button.isEnabled = active;
        }
    }

    // ==================================
    // Event Handler
    // ==================================
    protected void OnClickUpgradeBtn(GameObject go)
    {
        // The caller hears Accept before the window closes, so it can act while this window still
        // exists.
        SeManager.PlaySelect();
        if (eventWindowResponce != null)
        {
            eventWindowResponce(WindowResponse.Reply.Accept);
        }
        m_window.Close();
    }

    /// <summary>
    /// Every other way of closing goes through here and reports Deny with the cancel sound.
    /// </summary>
    public override void Close()
    {
        SeManager.PlayCancel();
        if (eventWindowResponce != null)
        {
            eventWindowResponce(WindowResponse.Reply.Deny);
        }
        m_window.Close();
    }

}
