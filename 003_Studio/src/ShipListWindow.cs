/*
 * A full-screen dock window with two tabs: owned ships and design drawings that can be exchanged
 * for dock points. CreateAndOpen loads the prefab and calls OpenShipListWindow. SetToggle
 * registers a change handler on each tab and selects the requested one, and the selection shows
 * that tab's root and fills its list. The dock-point label is refreshed when the window opens and
 * again by the drawing list after each exchange. The closed callback is called after the window is
 * destroyed.
 */
using System;

using UnityEngine;

public class ShipListWindow : FullWindowBase
{
    public enum TabType
    {
        Ship,
        Drawing,
    }

    /// <summary>
    /// Wraps one tab: the UIToggle, its caption, and a badge with a number.
    /// </summary>
    [System.Serializable]
    public class Toggle
    {
        [SerializeField] private UIToggle m_toggle = null;
        [SerializeField] private UILabel m_label = null;
        [SerializeField] private GameObject m_mark_root = null;
        [SerializeField] private UILabel m_marl_label = null;

        public void Select()
        {
            m_toggle.value = true;
        }

        public bool IsSelected()
        {
            return m_toggle.value;
        }

        public void SetLabelText(string label_text)
        {
            m_label.text = label_text;
        }

        public string GetLabelText()
        {
            return m_label.text;
        }

        /// <summary>
        /// EventDelegate.Add appends the handler, so each call adds one more handler to the toggle.
        /// The handler plays the select sound only when the toggle turns on and passes the new
        /// value on.
        /// </summary>
        public void SetChangeEvent(Action<bool> change_event)
        {
            EventDelegate.Add(m_toggle.onChange, () =>
            {
                if (m_toggle.value) SeManager.PlaySelect();

                change_event.Invoke(m_toggle.value);
            });
        }

        public void SetMarkLabelNum(int num)
        {
            // The badge root shows only for a count above zero, while the number text is always
            // set. Both parts are optional in the inspector.
            if (m_mark_root) m_mark_root.SetActive(num > 0);

            if (m_marl_label) m_marl_label.text = num.ToString();
        }

        /// <summary>
        /// Enables or disables every UIButton under the toggle, including inactive ones, and tints
        /// the caption with the first button's normal or disabled color.
        /// </summary>
        public void SetEnable(bool is_enable)
        {
            UIButton[] buttons = m_toggle.GetComponentsInChildren<UIButton>(true);

            if (buttons != null)
            {
                foreach (var button in buttons)
                {

                    button.isEnabled = (is_enable);
                }

                m_label.color = (is_enable) ? buttons[0].defaultColor : buttons[0].disabledColor;
            }

            m_toggle.enabled = is_enable;
        }

        public void SetGroup(int group)
        {
            m_toggle.group = group;
        }
    }
    /// <summary>
    /// Indexed by the TabType value, so element 0 must be the ship tab and element 1 the drawing
    /// tab.
    /// </summary>
    [SerializeField] private Toggle[] m_toggles = null;
    [SerializeField] private UILabel m_title_label;
    [SerializeField] private UICustomLabel m_point_label;
    [SerializeField] private UICustomLabel m_point_unit_label;

    [SerializeField] private GameObject m_ship_root;
    [SerializeField] private GameObject m_drawing_root;

    [SerializeField] private ShipListWindow_Ship m_list_ship;
    [SerializeField] private ShipListWindow_Drawing m_list_drawing;

    [SerializeField] private UICustomLabel m_none_label;

    private TabType m_tab_type = TabType.Ship;

    private System.Action m_closed_ship_list = null;
    /// <summary>
    /// 生成と開く処理
    /// </summary>
    public static ShipListWindow CreateAndOpen(TabType type = TabType.Drawing, Action closed = null)
    {
        var window = (ShipListWindow)CreateContentAndFullWindow("Assets/Resources/Prefabs/Interfaces/Dockyard/item_ship_list.prefab", PANEL_TYPE.UI_DIALOG);
        window.OpenShipListWindow(type, closed);
        return window;
    }

    public void OpenShipListWindow(TabType type, Action closed)
    {
        SetToggle(type);
        SetActiveFullWindow(true);
        SetDelegate();
        Open();
        // The closed callback is stored after Open, so it is not set yet while Open runs.
        m_closed_ship_list = closed;
    }

    protected override void OnClosed()
    {
        base.OnClosed();
        // The base close logic runs first, then the full window is destroyed, and only then is the
        // caller's callback invoked.
        DestroyFullWindow();
        if (m_closed_ship_list != null)
            m_closed_ship_list();
    }

    public void SetToggle(TabType type)
    {
        SetPoint();

        m_tab_type = type;

        
        m_toggles[(int)(TabType.Ship)].SetLabelText(Localization.Get("DOCKYARD_POINT_EXCHANGE_SHIP_LIST"));
        m_toggles[(int)(TabType.Ship)].SetMarkLabelNum(0);
        
        m_toggles[(int)(TabType.Ship)].SetChangeEvent((bool b) =>
        {
            if(b)SetShipList();
        });

        m_toggles[(int)(TabType.Drawing)].SetLabelText(Localization.Get("DOCKYARD_POINT_EXCHANGE_DRAWING_LIST"));
        m_toggles[(int)(TabType.Drawing)].SetMarkLabelNum(0);

		m_toggles[(int)(TabType.Drawing)].SetChangeEvent((bool b) =>
        {
            if(b)SetDrawingList();
        });

        // Turning the toggle on fires the change handler above, which fills the matching list. The
        // other tab's handler gets false and does nothing.
        m_toggles[(int)type].Select();
    }

    private void SetShipList()
    {
        m_ship_root.SetActive(true);
        m_drawing_root.SetActive(false);
        m_list_ship.SetList();

        SetTitle(Localization.Get("DOCKYARD_POINT_EXCHANGE_SHIP_TITLE"));
    }

    private void SetDrawingList()
    {
        m_ship_root.SetActive(false);
        m_drawing_root.SetActive(true);
        // SetPoint is passed in so the point label refreshes after each exchange.
        m_list_drawing.SetList(SetPoint);

        SetTitle(Localization.Get("DOCKYARD_POINT_EXCHANGE_DRAWING_TITLE"));
    }

    public void SetTitle(string title)
    {
        m_title_label.text = title;
    }

    public void SetPoint()
    {
        // Shows the user's current dock points formatted by SimFunc.GetResourcesStr.
        var point = UserDataManager.Param.dockyard_point;

        m_point_label.text = SimFunc.GetResourcesStr(point);
        m_point_unit_label.text = Localization.Get("DOCKYARD_POINT_EXCHANGE_POINT");
    }
}
