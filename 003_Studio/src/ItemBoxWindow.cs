/*
 * Hosts the item box as a three-tab scroll window whose tabs are the item, wanted poster and
 * drawing tab objects in m_tabs. CreateAndOpen builds the window from its prefab and calls Load,
 * which labels the tabs, hooks OnClickTab and then selects the item tab. Each tab selection
 * disables the other tabs, reloads the selected tab's data and builds its cells into the shared
 * dynamic content. It also hands the tab callbacks to rebuild the list or close the window.
 */
using UnityEngine;

/// <summary>
/// アイテムボックスWindow.
/// </summary>
public class ItemBoxWindow : MonoBehaviour
{
    /// <summary>
    /// ウインドウタイトル表示用テキスト
    /// </summary>
    [SerializeField]
    public UILabel m_title;

    /// <summary>
    /// 動的コンテンツ
    /// </summary>
    [SerializeField]
    public UIDynamicContent m_dynamic_content;

    /// <summary>
    /// アイテムのセル
    /// </summary>
    [SerializeField]
    public ItemBoxCell m_cell;

    /// <summary>
    /// These indexes serve both the toggles and m_tabs, so the order of m_tabs must match these
    /// values.
    /// </summary>
    struct TabType
    {
        public const int Item           = 0;    // アイテム
        public const int WantedPoster   = 1;    // 賞金
        public const int Drawing        = 2;    // 入手アイテム
    }

    private ScrollListWithTabWindow m_window = null;

    // タブコンテンツ
    private ItemBoxTab[] m_tabs = new ItemBoxTab[] { 
        new ItemBoxTabItem(),
        new ItemBoxTabWantedPoster(),
        new ItemBoxTabDrawing(),
    };

    static public ItemBoxWindow CreateAndOpen()
    {
        // The prefab carries both the ScrollListWithTabWindow and this component on the same
        // object.
        var window = (ScrollListWithTabWindow)FullWindowBase.CreateContentAndFullWindow("Assets/Resources/Prefabs/Interfaces/Sim/item_box_list.prefab");
        window.SetDelegate();
		window.SetTabLayout(ScrollListWithTabWindow.TabLayout.Three);
		ItemBoxWindow itembox_window = window.gameObject.GetComponent<ItemBoxWindow>();
        itembox_window.Load();
        itembox_window.SetActive(true);
        itembox_window.Open();
        return itembox_window;
    }

    /// <summary>
    /// ロード後に呼ばれる
    /// </summary>
    public void Load()
    {
        m_window = GetComponent<ScrollListWithTabWindow>();
        m_window.OpenedDelegate += OnOpen;
        m_window.ClosedDelegate += OnClose;

        // Tabタイトル
        m_window.SetToggleText((int)TabType.WantedPoster, Localization.Get("ITEM_BOX_CAPTION_WANTED_POSTER"));
        m_window.SetToggleText((int)TabType.Drawing,      Localization.Get("ITEM_BOX_CAPTION_DRAWING"));
        m_window.SetToggleText((int)TabType.Item,         Localization.Get("ITEM_BOX_CAPTION_ITEM"));

        // Tab
        m_window.SetToggleMarkNum((int)TabType.WantedPoster, 0);
        m_window.SetToggleMarkNum((int)TabType.Drawing, 0);
        m_window.SetToggleMarkNum((int)TabType.Item, 0);

		// onClickイベント
		m_window.SetToggleChangeEvent((int)TabType.WantedPoster, OnClickTab);
		m_window.SetToggleChangeEvent((int)TabType.Drawing, OnClickTab);
		m_window.SetToggleChangeEvent((int)TabType.Item, OnClickTab);

		// アイテムリストタブ
		// 現在選択中のタブをItemに選択しスクロールリストを表示する
		m_window.SelectToggle((int)TabType.Item);
        m_window.SelectReserve((int)TabType.Item);
	}

    public void SetActive(bool is_active)
    {
        m_window.m_full_window.gameObject.SetActive(is_active);
    }

    public void Open()
    {
        SetActive(true);
        m_window.Open();
    }

    /// <summary>
    /// windowのリストをOpenする度に呼ばれる
    /// </summary>
    private void OnOpen()
    {

    }

    /// <summary>
    /// 閉じたあとに呼ばれる
    /// </summary>
    private void OnClose()
    {
        // Closing destroys the full window object, so showing the box again needs a new
        // CreateAndOpen.
        UIManager.DestroyUIObject(m_window.m_full_window.gameObject);
    }

    private void OnClickTab(bool b)
    {
        // Toggle events also fire with false for the toggle being turned off; only the newly
        // selected one does any work.
        if (b) {
            int i = m_window.GetSelectedToggleIndex();
            for (int index = 0; index < 3; index++) {
                if (index != i) {
                    m_tabs[index].DisableTab();
                }
            }
            m_title.text = m_window.GetToggleText(i);
			m_tabs[i].LoadItemData();
            if (m_tabs[i].CreateCell(m_cell, m_dynamic_content.transform) == false) {
                // Empty-text keys are in tab index order; CreateCell returns false for an empty
                // tab, and this label is shown in place of the list.
                string[] cationID = {
                    "ITEM_BOX_EMPTY_TEXT_ITEM",
                    "ITEM_BOX_EMPTY_TEXT_WANTED_POSTER",
                    "ITEM_BOX_EMPTY_TEXT_DRAWING" };
                m_window.SetCenterLabelText(Localization.Get(cationID[i]));
            } else {
                m_window.HideCenterLabel();
			}
            // Callbacks are set after the cells are built; they are only invoked later, from user
            // actions inside the tab.
            m_tabs[i].m_refesh_callback = ListRefreshCallback;
            m_tabs[i].m_close_callback = CloseRequestCallback;
		}
    }

    private void ListRefreshCallback()
    {
        // Rebuilds the current tab by disabling it and running the same path as a fresh selection.
        int i = m_window.GetSelectedToggleIndex();
        m_tabs[i].DisableTab();
        OnClickTab(true);
    }

    private void CloseRequestCallback()
    {
        m_window.Close();
    }
}
