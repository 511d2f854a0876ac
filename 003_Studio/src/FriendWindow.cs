/*
 * Runs a three-tab friends dialog (friend list, received requests, search) on top of a
 * ScrollListWithTabWindow. CreateAndOpen builds the prefab, Load wires the tabs, and the window's
 * opened delegate copies UserDataManager.Friends into m_friend_all_list, which both list tabs
 * filter by status. Each cell button stores a follow-up closure in one of the m_*Func fields and
 * sends a request through the shared m_Connector. On success the callback runs that closure to
 * patch the local lists, then SetContents rebuilds the selected tab. Tab marks come from is_new
 * flags, and leaving a tab, visiting or closing reports read state to the server.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using Sim;
using LinqWrapper;
using Debug = UnityEngine.Debug;

public class FriendWindow : MonoBehaviour
{
    #region TabType

    /// <summary>
    /// Values compared against SvFriendProfileData.status; an entry matching neither constant
    /// appears in no tab and in no mark count.
    /// </summary>
    public class FriendStatus
    {
        public const int RecievedApproval = 2;
        public const int Friend = 3;
    }

    /// <summary>
    /// Tab indices used for the toggles and also as indices into m_friend_contents, so the content
    /// array must follow the same order.
    /// </summary>
    public class TabType {
        public const int FriendList = 0;
        public const int FriendApproval = 1;
        public const int FriendSearch = 2;
    }

    /// <summary>
    /// Values sent by ReadFriendRequest; Both is the sum of the other two.
    /// </summary>
    public class ReadTarget {
        public const int FriendOnly = 1;
        public const int ApprovalOnly = 2;
        public const int Both = 3;
    }
    #endregion

    [SerializeField]
    private ScrollListWithTabWindow m_tab_window;

    [SerializeField]
    private UIDynamicContent m_friend_scroll_list;

    [SerializeField]
    private UIDynamicContent m_approval_scroll_list;

    [SerializeField]
    private FriendSearch m_friend_search;

    /// <summary>
    /// One content root per tab index; SwitchContents shows only the root whose index equals the
    /// selected tab.
    /// </summary>
    [SerializeField]
    private GameObject[] m_friend_contents;

    [SerializeField]
    private GameObject m_friend_list_cell_prefab;

    [SerializeField]
    private GameObject m_approval_remove_info;

    /// <summary>
    /// Friend-status subset of m_friend_all_list, rebuilt on every friend list refresh;
    /// ScrollIn_FriendList indexes it, so it must match the count passed to Initialize.
    /// </summary>
    private List<SvFriendProfileData> m_friend_list;

    private List<SvFriendProfileData> m_approval_list;

    /// <summary>
    /// Sorted copy of the user's friend entries, latest last play first, filled in OnOpen;
    /// SetFriendList and SetFriendApprovalList do nothing while it is null.
    /// </summary>
    private List<SvFriendProfileData> m_friend_all_list;

    /// <summary>
    /// User ids the search result may not be sent a request to: every entry in m_friend_all_list
    /// plus ids requested during this session. CanRequest reads it.
    /// </summary>
    private List<int> m_ignore_request_user_id;

    /// <summary>
    /// Profile from the last successful search; cleared once a friend request to it succeeds.
    /// </summary>
    private SvFriendProfileData m_find_friend;
    /// <summary>
    /// Single cell that shows the search result, created on the first hit and reused afterwards.
    /// </summary>
    private FriendCell m_find_friend_cell;

    /// <summary>
    /// One connector shared by every server call; OnClose aborts it if a request is still in
    /// flight.
    /// </summary>
    private ConnectBase m_Connector = new ConnectBase();
    /// <summary>
    /// Pending success actions. A button handler stores its closure before sending the request, the
    /// matching callback invokes it, and each closure sets its own field back to null.
    /// </summary>
    private Action m_RelasedFunc;
    private Action m_ApprovedFunc;
    private Action m_RequestedFunc;
    private Action m_DenyedFunc;

    /// <summary>
    /// Number of entries with is_new == 1 per tab, recomputed by CalcNewMarkNum and shown as tab
    /// marks.
    /// </summary>
    private int m_friend_new_count = 0;
    private int m_approval_new_count = 0;
    /// <summary>
    /// Set once a tab with new entries has been marked read locally; GetReadTarget turns them into
    /// the value sent to the server.
    /// </summary>
    private bool m_exist_friend_new = false;
    private bool m_exist_approval_new = false;

    #region Load
    /// <summary>
    /// Creates the dialog from the prefab and takes the FriendWindow on the same object. Load runs
    /// before Open because Load subscribes OnOpen to the tab window's opened delegate.
    /// </summary>
    public static FriendWindow CreateAndOpen()
    {
        const string prefab_path = "Assets/Resources/Prefabs/Interfaces/Sim/friend_tab_list.prefab";

        var tab = (ScrollListWithTabWindow)FullWindowBase.CreateContentAndFullWindow(prefab_path, PANEL_TYPE.UI_DIALOG);
        tab.SetDelegate();

        var instance = tab.gameObject.GetComponent<FriendWindow>();
        instance.Load();
		instance.Open();
        return instance;
    }

    /// <summary>
    /// Selects the friend list tab, sets labels and change handlers, and zeroes every mark; OnOpen
    /// later replaces the zeroes with real counts.
    /// </summary>
    public void Load()
    {
        m_tab_window.OpenedDelegate += OnOpen;
        m_tab_window.ClosedDelegate += OnClose;

        m_tab_window.SetTabLayout(ScrollListWithTabWindow.TabLayout.Three);
        m_tab_window.SelectToggle(TabType.FriendList);
        m_tab_window.SetToggleText(TabType.FriendList, Localization.Get("FRIEND_TAB_FRIEND_LIST"));
        m_tab_window.SetToggleText(TabType.FriendApproval, Localization.Get("FRIEND_TAB_FRIEND_APPROVAL"));
        m_tab_window.SetToggleText(TabType.FriendSearch, Localization.Get("FRIEND_TAB_FRIEND_SEARCH"));
        m_tab_window.SetToggleChangeEvent(TabType.FriendList, OnClickFriendListTab);
        m_tab_window.SetToggleChangeEvent(TabType.FriendApproval, OnClickFriendApprovalTab);
        m_tab_window.SetToggleChangeEvent(TabType.FriendSearch, OnClickFriendSearchTab);
        m_tab_window.SetToggleMarkNum(TabType.FriendList, 0);
        m_tab_window.SetToggleMarkNum(TabType.FriendApproval, 0);
        m_tab_window.SetToggleMarkNum(TabType.FriendSearch, 0);
    }
    #endregion

    // hide: false, show: true
    public void SetActive(bool is_active)
    {
        // Toggles the full window's root object, not the object this component sits on.
        m_tab_window.m_full_window.gameObject.SetActive(is_active);
    }

    public void Open() {
        SetActive(true);
        m_tab_window.Open();
    }

    /// <summary>
    /// The list must be copied and sorted before the label, the ignore list and the mark counts are
    /// built from it, and SetContents runs last. The list is a new copy of the dictionary's values,
    /// so release and deny also remove the entry from UserDataManager.Friends.
    /// </summary>
    private void OnOpen()
    {
        m_friend_search.SetMyFriendCode(UserDataManager.FriendCode);
        m_friend_search.eventSearch += SearchFriendRequest;
        m_friend_all_list = new List<SvFriendProfileData>(UserDataManager.Friends.Values);
        m_friend_all_list.Sort(OrderDescByLastPlayTime);
        UpdateFirnedListTabLabel();
        CreateRequestIgnoreUserIdList();
        CalcNewMarkNum();
        SetNewMarkNum();
        SetContents();
    }

    /// <summary>
    /// Aborts any in-flight request, marks the current tab read and reports it, invalidates the
    /// friend menu badge when the badge manager exists, then destroys the window.
    /// </summary>
    private void OnClose() {
        if (m_Connector.IsConnecting) {
            m_Connector.Abort();
        }
        UpdateNewCount();
        if(SingletonBase<SimNewBadgeManager>.Instance != null)
        {
            SingletonBase<SimNewBadgeManager>.Instance.InvalidateBadge(SimNewBadgeKind.MENU_FRIEND);
        }
		UIManager.DestroyUIObject(m_tab_window.m_full_window.gameObject);
    }

    private void OnDestroy()
    {
        // Stops the list-building coroutines if the object goes away before they resume.
        StopAllCoroutines();
    }
    #region requests
    /// <summary>
    /// As with the other request methods here, the callback acts only on success; on failure the
    /// local lists and the stored closure stay unchanged.
    /// </summary>
    private void ReleaseFriendRequest(int user_id)
    {
        m_Connector.Request(
            GameReleaseFriendRequest.Create(user_id),
            CallbackReleaseFriendRequest
            );
    }

    private void CallbackReleaseFriendRequest(bool success, ServerWebResponse response)
    {
        if (success)
        {
            // Runs the closure set by RelaseFriend, which is the only caller of
            // ReleaseFriendRequest.
            m_RelasedFunc();
            SetContents();
        }
    }

    private void AcceptFriendRequest(int user_id)
    {
        m_Connector.Request(
            GameAcceptFriendRequestRequest.Create(user_id),
            CallbackAcceptFriendRequest
            );
    }

    private void CallbackAcceptFriendRequest(bool success, ServerWebResponse response)
    {
        if (success)
        {
            m_ApprovedFunc();
            SetContents();
        }
    }

    private void DenyFriendRequest(int user_id)
    {
        m_Connector.Request(
            GameDenyFriendRequestRequest.Create(user_id),
            CallbackDenyFriendRequest            
            );
    }

    private void CallbackDenyFriendRequest(bool success, ServerWebResponse response)
    {
        if (success)
        {
            m_DenyedFunc();
            SetContents();
        }
    }

    /// <summary>
    /// On success the callback stores the response's friend and refreshes the result cell;
    /// ExistSearchFriend decides whether it counts as a hit.
    /// </summary>
    private void SearchFriendRequest(int friend_code)
    {
        m_Connector.Request(
            GameSearchFriendRequest.Create(friend_code),
            CallbackSearchFriendRequest
            );
    }

    private void CallbackSearchFriendRequest(bool success, ServerWebResponse response)
    {
        if (success)
        {
            var typed_response = (GameSearchFriendResponse)response;
            m_find_friend = typed_response.friend;
            SetFriendSearchResult();
        }
    }

    /// <summary>
    /// Sends the request through FriendUtil's builder, still on the shared connector, with
    /// CallbackRequestFriendRequest as the handler.
    /// </summary>
    private void RequestFriendRequest(int user_id)
    {
        FriendUtil.CreateRequestFriend(m_Connector, CallbackRequestFriendRequest)
                  .SendRequest(user_id, 1);
    }

    private void CallbackRequestFriendRequest(bool success, ServerWebResponse response)
    {
        if (success)
        {
            m_RequestedFunc();
            SetContents();
        }
    }

    /// <summary>
    /// Takes a ReadTarget value. The callback ignores the result, so a failed read is not sent
    /// again by this code.
    /// </summary>
    private void ReadFriendRequest(int target)
    {
        m_Connector.Request(GameReadFriendRequest.Create(target),
                            CallbackReadFriendRequest,
                            false,
                            false
                            );
    }

    private void CallbackReadFriendRequest(bool success, ServerWebResponse response){}
    #endregion requests
    #region Tab

    /// <summary>
    /// Selecting the tab shows and rebuilds the friend list. Deselecting clears is_new for friends,
    /// so the mark is gone when the user comes back.
    /// </summary>
    private void OnClickFriendListTab(bool is_selected)
    {
		if (is_selected)
		{
            m_tab_window.HideCenterLabel ();
            SwitchContents(TabType.FriendList);
            SetFriendList();
		}
		else
		{
		    UpdateNewCount(TabType.FriendList);
		}
    }

	private void OnClickFriendApprovalTab(bool is_selected) {
        if (is_selected)
		{
            m_tab_window.HideCenterLabel ();
            SwitchContents(TabType.FriendApproval);
            SetFriendApprovalList();
		}
		else
		{
		    UpdateNewCount(TabType.FriendApproval);
		}
    }

	/// <summary>
	/// There is no deselect branch, so leaving the search tab marks nothing as read.
	/// </summary>
	private void OnClickFriendSearchTab(bool is_selected) {
        if (is_selected)
		{
            m_tab_window.HideCenterLabel ();
            SwitchContents(TabType.FriendSearch);
			SetFriendSearch();
		}
    }

    /// <summary>
    /// Counts new entries per status. For example, two new friends and one new incoming request
    /// give 2 and 1.
    /// </summary>
    private void CalcNewMarkNum()
    {
        m_friend_new_count = 0;
        m_approval_new_count = 0;

        foreach(var item in m_friend_all_list)
        {
            if(item.status == FriendStatus.Friend)
            {
                if(item.is_new == 1)
                {
                    m_friend_new_count++;
                }
            }
            else if(item.status == FriendStatus.RecievedApproval)
            {
                if(item.is_new == 1)
                {
                    m_approval_new_count++;
                }
            }
        }
    }

    private void SetNewMarkNum()
    {
        m_tab_window.SetToggleMarkNum(TabType.FriendList, m_friend_new_count);
        m_tab_window.SetToggleMarkNum(TabType.FriendApproval, m_approval_new_count);
    }
    #endregion

    /// <summary>
    /// Shows and rebuilds whichever tab is selected; called from OnOpen and after every successful
    /// action.
    /// </summary>
    private void SetContents()
    {
        int tab_index = m_tab_window.GetSelectedToggleIndex();
		SwitchContents(tab_index);
        switch (tab_index){
            case TabType.FriendList: SetFriendList(); break;
            case TabType.FriendApproval: SetFriendApprovalList(); break;
            case TabType.FriendSearch: SetFriendSearch(); break;
        }
    }

    #region FriendList

    private void SetFriendList() {
        if(m_friend_all_list == null)
        {
            return;
        }

        StartCoroutine(_SetFriendList());
    }

    /// <summary>
    /// The rebuild is deferred by one frame and re-filters the master list each time, so it
    /// reflects removals and status changes made by the action closures. When the list is empty,
    /// the centre label shows a support message; the tab handlers hide it on the next switch.
    /// </summary>
    private IEnumerator _SetFriendList() {
        yield return null;

        m_friend_list = m_friend_all_list.Where(item => {return item.status == FriendStatus.Friend;}).ToList();
        m_friend_scroll_list.Initialize(m_friend_list.Count(), ScrollIn_FriendList, ScrollOut_FriendList);
        if(m_friend_list.Count() < 1)
        {
            SetUserSupportText(Localization.Get("FRIEND_ZERO_SUPPORT_MSG"));
        }
    }

    /// <summary>
    /// Called by the dynamic scroll list for each row index that comes into view. Init runs before
    /// the handlers are attached: the main action releases the friend and the sub action opens the
    /// friend's share quest.
    /// </summary>
    private void ScrollIn_FriendList(int index, Transform go) {
        SvFriendProfileData friend_profile_data = m_friend_list[index];

        var friend_cell = go.GetComponent<FriendCell>();
        friend_cell.Init ();
        friend_cell.SetFrinedData (friend_profile_data, m_tab_window.GetSelectedToggleIndex());
        friend_cell.eventVisitAction += VisitFriend;
        friend_cell.eventMainAction += RelaseFriend;
        friend_cell.eventSubAction += JumpFriendShare;
    }

    /// <summary>
    /// Rows leaving the view have their cell disposed.
    /// </summary>
    private void ScrollOut_FriendList(int index, Transform go) {
        var friend_cell = go.GetComponent<FriendCell> ();
        friend_cell.Dispose ();
    }

    #endregion FriendList

    #region FriendApprovalList

    private void SetFriendApprovalList() {
        if(m_friend_all_list == null)
        {
            return;
        }

        StartCoroutine(_SetFriendApprovalList());
    }

    private IEnumerator _SetFriendApprovalList() {
        yield return null;

        // Approved entries change status rather than leaving the master list, so an approved
        // request drops out of this filter and shows up in the friend list.
        m_approval_list = m_friend_all_list.Where(item => {return item.status == FriendStatus.RecievedApproval;}).ToList();
        m_approval_scroll_list.Initialize(m_approval_list.Count(), ScrollIn_FriendApprovalList, ScrollOut_FriendApprovalList);
        if(m_approval_list.Count() > 0)
        {
            m_approval_remove_info.SetActive(true);
        }
        else
        {
            SetUserSupportText(Localization.Get("FRIEND_APPROVAL_ZERO_SUPPORT_MSG"));
            m_approval_remove_info.SetActive(false);
        }
    }

    /// <summary>
    /// Same row setup as the friend list, but here the main action approves the request and the sub
    /// action denies it.
    /// </summary>
    private void ScrollIn_FriendApprovalList(int index, Transform go) {
        SvFriendProfileData friend_profile_data = m_approval_list[index];

        var friend_cell = go.GetComponent<FriendCell>();
        friend_cell.Init ();
        friend_cell.SetFrinedData(friend_profile_data, m_tab_window.GetSelectedToggleIndex());
        friend_cell.eventVisitAction += VisitFriend;
        friend_cell.eventMainAction += ApprovedFriend;
        friend_cell.eventSubAction += DenyFriend;
    }

    private void ScrollOut_FriendApprovalList(int index, Transform go) {
        var friend_cell = go.GetComponent<FriendCell>();
        friend_cell.Dispose();
    }
    #endregion FriendApprovalList

    #region FriendSearch

	private void SetFriendSearch()
	{		
	}

    /// <summary>
    /// A hit needs a positive user id and a non-empty name. The cell gets CanRequest so it can
    /// check the ignore list, and its main action sends a friend request. On a miss the cell is
    /// only hidden.
    /// </summary>
    private void SetFriendSearchResult()
	{
		if (ExistSearchFriend())
		{
            if(m_find_friend_cell == null)
            {
                var obj = SceneManager.Instantiate(m_friend_list_cell_prefab) as GameObject;
    		    m_find_friend_cell = obj.GetComponent<FriendCell>();
    		    m_friend_search.AddCell(m_find_friend_cell.transform);
            }

            m_find_friend_cell.Init ();
            m_find_friend_cell.CanRequest += CanRequest;
    		m_find_friend_cell.SetFrinedData(m_find_friend, m_tab_window.GetSelectedToggleIndex());
            m_find_friend_cell.eventVisitAction += VisitFriend;
            m_find_friend_cell.eventMainAction += RequestedFriend;
            m_find_friend_cell.SetActive(true);
	    	m_friend_search.SetSearchResult(true);

		}
		else
		{
            if(m_find_friend_cell != null)
            {
                m_find_friend_cell.SetActive(false);
            }
            m_friend_search.SetSearchResult(false);
		}
    }

    #endregion FriendSearch

    #region ButtonEvent

    /// <summary>
    /// Marks the current tab read and reports it before handing off to the visit.
    /// </summary>
    private void VisitFriend(SvFriendProfileData data){
        UpdateNewCount();
        FriendUtil.VisitFriend(data, m_Connector);
    }

    /// <summary>
    /// The closure captures the profile. On success it removes the entry from the master list, the
    /// friend sublist, the ignore list and UserDataManager.Friends, so the user can be searched and
    /// requested again, then refreshes the label and marks.
    /// </summary>
    private void RelaseFriend(SvFriendProfileData data){
        m_RelasedFunc = ()=>{
            var user_id = data.user_id;
            m_friend_all_list.Remove(data);
            m_friend_list.Remove(data);
            m_ignore_request_user_id.Remove(user_id);
            UserDataManager.Friends.Remove(user_id);
            UpdateFirnedListTabLabel();
            CalcNewMarkNum();
            SetNewMarkNum();
            m_RelasedFunc = null;
        };

        ReleaseFriendRequest(data.user_id);
    }

    /// <summary>
    /// On success the entry stays in the master list as a new Friend. The friend count in the label
    /// rises by one, the friend tab mark counts it, and the approval sublist drops it.
    /// </summary>
    private void ApprovedFriend(SvFriendProfileData data){
        m_ApprovedFunc = ()=>{
            data.status = FriendStatus.Friend;
            data.is_new = 1;
            m_approval_list.Remove(data);
            UpdateFirnedListTabLabel();
            CalcNewMarkNum();
            SetNewMarkNum();
            m_ApprovedFunc = null;
        };

        AcceptFriendRequest(data.user_id);
    }

    /// <summary>
    /// On success the requester is removed everywhere, including the ignore list, so a later search
    /// allows a new request to them.
    /// </summary>
    private void DenyFriend(SvFriendProfileData data){
        m_DenyedFunc = ()=>{
            m_friend_all_list.Remove(data);
            m_ignore_request_user_id.Remove(data.user_id);
            UserDataManager.Friends.Remove(data.user_id);
            CalcNewMarkNum();
            SetNewMarkNum();
            m_DenyedFunc = null;
        };

        DenyFriendRequest(data.user_id);
    }

    /// <summary>
    /// On success the found profile joins the master and ignore lists and the list is re-sorted.
    /// The completion dialog opens, the result cell's button is updated, and m_find_friend is
    /// cleared so ExistSearchFriend reports no hit.
    /// </summary>
    private void RequestedFriend(SvFriendProfileData data){
        m_RequestedFunc = ()=>{
            m_friend_all_list.Add(data);
            m_ignore_request_user_id.Add(data.user_id);
            m_friend_all_list.Sort(OrderDescByLastPlayTime);
            FriendUtil.OpenRequestedCompleteDialog(data.name);
            m_find_friend_cell.UpdateButtonState(0, false);
            m_find_friend = null;
            m_RequestedFunc = null;
        };

        RequestFriendRequest(data.user_id);
    }

    /// <summary>
    /// Jumps to the friend's share quest only when FriendUtil allows it; otherwise shows the
    /// time-up dialog.
    /// </summary>
    private void JumpFriendShare(SvFriendProfileData data)
    {
        if(FriendUtil.CanPlayShareQuest(data))
        {
            UpdateNewCount();
            QuestUtil.JumpFriendShareHub(data.share_quest_area_id, data.share_quest_position_id);            
        }
        else
        {
            DialogMessage.Open(DIALOG_KIND.FRIEND_SHARE_QUEST_TIMEUP, null, null);
        }
    }

    #endregion ButtonEvent

    /// <summary>
    /// An index outside the array, such as -1, hides every content root.
    /// </summary>
    private void SwitchContents(int tab_index) {
        for(int i = 0; i < m_friend_contents.Length; i++) {
            m_friend_contents[i].gameObject.SetActive(i == tab_index);
        }
    }


    /// <summary>
    /// Seeds the ignore list with every user id in the master list, whatever its status.
    /// </summary>
    private void CreateRequestIgnoreUserIdList()
    {
        m_ignore_request_user_id = new List<int>(m_friend_all_list.Count);
        foreach(var item in m_friend_all_list)
        {
            m_ignore_request_user_id.Add(item.user_id);
        }
    }

    /// <summary>
    /// Returns false until the ignore list exists, so no request can be made before OnOpen.
    /// </summary>
    private bool CanRequest(int user_id)
    {
        return m_ignore_request_user_id != null && !m_ignore_request_user_id.Contains(user_id);
    }

    #region utility

    private bool ExistSearchFriend()
    {
        if(m_find_friend != null)
        {
            return m_find_friend.user_id > 0 && !string.IsNullOrEmpty(m_find_friend.name);
        }
        return false;
    }

    /// <summary>
    /// Maps the two flags to a ReadTarget value. Only the friend tab read gives 1, both tabs give
    /// 3, and neither gives -1, which UpdateNewCount skips.
    /// </summary>
    private int GetReadTarget()
    {
        if(m_exist_friend_new && m_exist_approval_new)
        {
            return ReadTarget.Both;
        }
        else if(m_exist_friend_new)
        {
            return ReadTarget.FriendOnly;
        }
        else if(m_exist_approval_new)
        {
            return ReadTarget.ApprovalOnly;
        }
        return -1;
    }

    /// <summary>
    /// Clears is_new for the selected tab, then sends one read request. The flags stay set after
    /// sending, so each later call also includes tabs marked read earlier.
    /// </summary>
    private void UpdateNewCount()
    {
        int tab_index = m_tab_window.GetSelectedToggleIndex();;

        UpdateNewCount(tab_index);
        int readTarget = GetReadTarget();
        if(readTarget > 0)
        {
            ReadFriendRequest(readTarget);
        }

    }

    /// <summary>
    /// Acts only when the tab has new entries: it sets that tab's flag, zeroes is_new locally on
    /// every entry of the tab's status, and refreshes the marks. The search tab never sets
    /// needsUpdate.
    /// </summary>
    private void UpdateNewCount(int tab_index)
    {
        bool needsUpdate = false;
        int target = 0;
        switch (tab_index)
        {
            case TabType.FriendList:
                needsUpdate = m_friend_new_count > 0;
                target = FriendStatus.Friend;
                break;
            case TabType.FriendApproval:
                needsUpdate = m_approval_new_count > 0;
                target = FriendStatus.RecievedApproval;
                break;
            case TabType.FriendSearch:
                break;
        }

        if(needsUpdate)
        {
            if(target == FriendStatus.Friend)
            {
                m_exist_friend_new = true;
            }

            if(target == FriendStatus.RecievedApproval)
            {
                m_exist_approval_new = true;
            }

            foreach(var item in m_friend_all_list)
            {
                if(item.status == target)
                {
                    item.is_new = 0;
                }
            }
            CalcNewMarkNum();
            SetNewMarkNum();
        }
    }

    /// <summary>
    /// Appends friend count over the server maximum to the tab name. For example, 12 friends with a
    /// maximum of 50 gives "(12/50)"; the maximum is 0 when no summary is loaded.
    /// </summary>
    private void UpdateFirnedListTabLabel()
    {
        var friend_count = 0;
        foreach (var item in m_friend_all_list)
        {
            if (item.status == FriendStatus.Friend)
            {
                friend_count++;
            }
        }

        var friend_max = UserDataManager.FriendSummary == null ? 0 : UserDataManager.FriendSummary.friend_num_max;
        string txt = Localization.Get("FRIEND_TAB_FRIEND_LIST");
        txt += string.Format("({0}/{1})", friend_count, friend_max);
        m_tab_window.SetToggleText(TabType.FriendList, txt);
    }

    /// <summary>
    /// Comparison for List.Sort that puts later play first: a at 200 and b at 100 returns -1, so a
    /// sorts ahead of b.
    /// </summary>
    private int OrderDescByLastPlayTime(SvFriendProfileData a, SvFriendProfileData b)
    {
        if (a == b)
        {
            return 0;
        }
        return a.last_play_time <= b.last_play_time ? 1 : -1;
    }

    #endregion utility

    /// <summary>
    /// Writes to the tab window's centre label, which each tab handler hides again on selection.
    /// </summary>
    private void SetUserSupportText(string text)
    {
        m_tab_window.SetCenterLabelText(text);
    }

}
