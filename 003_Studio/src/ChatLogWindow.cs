/*
 * Shows the chat log of the selected tab in a virtualised list and sends new messages.
 * CreateAndOpen creates the prefab, then Load selects a tab, fills the channel list, runs
 * OnMessageUpdated once and registers it with ChatManager so that later messages rebuild the view;
 * DestroyWindow and OnDestroy remove that registration. OnMessageUpdated turns the manager's
 * messages into m_msg_work_list with a starting line for each entry and passes the counts to
 * UIDynamicContentChat. That component calls ScrollInEvent and ScrollOutEvent to set up and
 * dispose the pooled ChatLogCell rows by list index. Tab changes and sends set m_force_scroll_end,
 * so the next rebuild jumps to the newest line.
 */
using System.Collections.Generic;
using System;
using LinqWrapper;
using HarmonyPacket = ChatMessageProcessor.Tag.ParseData;

public class ChatLogWindow : WindowContentBase
{
    public class TabIndex
    {
        public const int Channel = 0;
        public const int All = 1;
        public const int Alliance = 2;
        public const int Empty_01 = 3;
        public const int Empty_02 = 4;

        /// <summary>
        /// Categories without a tab of their own fall back to the channel tab, index 0.
        /// </summary>
        public static int CategoryToTabIndex( ChatCategory cat )
        {
            switch( cat )
            {
            case ChatCategory.Channel: return 0;
            case ChatCategory.All: return 1;
            case ChatCategory.Alliance: return 2;
            }

            return 0;
        }
    }

    [System.Serializable]
    public class Toggle
    {
        [UnityEngine.SerializeField]
        private UIToggle m_toggle;
        [UnityEngine.SerializeField]
        private UILabel m_label;
        [UnityEngine.SerializeField]
        private UIPlayAnimation m_animatin;

        private ChatRoomData m_room_data;

        public void Set( bool value )
        {
            m_toggle.value = value;
        }

        public bool IsSelected() { return m_toggle.value; }
        public void SetRoomData( ChatRoomData m_room_data ){ this.m_room_data = m_room_data; }
        public void SetLabelText( string label_text ) { m_label.text = label_text; }

        /// <summary>
        /// The closure reads m_toggle.value and m_room_data when the toggle changes, not when it is
        /// registered, so it also fires on deselection and sees the latest SetRoomData.
        /// </summary>
        public void SetChangeEvent( Action<bool, ChatRoomData> change_event ){ EventDelegate.Add( m_toggle.onChange, () => { change_event( m_toggle.value, m_room_data ); } ); }

        public void PlayAnimation(){ m_animatin.Play( true, false ); }

        public void SetButtonEnable( bool is_enable )
        {
            m_toggle.gameObject.GetComponent<UIButton>().isEnabled = is_enable;
        }

        /// <summary>
        /// A hidden tab is unselected, loses its collider and is deactivated, so it cannot be
        /// toggled.
        /// </summary>
        public void Hide()
        {
            m_toggle.value = false;
            m_toggle.GetComponent<UnityEngine.Collider>().enabled = false;
            m_toggle.gameObject.SetActive( false );
        }
    }

    [System.Serializable]
    public class ScrollList
    {
        [UnityEngine.SerializeField]
        private UIScrollView m_scroll_view;
        [UnityEngine.SerializeField]
        private UIScrollBar m_scroll_bar;
        [UnityEngine.SerializeField]
        private UIGrid m_ui_grid;

        public bool CanScroll { get { return m_scroll_view.shouldMoveVertically; } }

        public void AddChild( UnityEngine.Transform child )
        {
            m_ui_grid.AddChild( child );
            child.localPosition = UnityEngine.Vector3.zero;
            child.localScale = UnityEngine.Vector3.one;
            child.localRotation = UnityEngine.Quaternion.identity;
        }

        public void RemoveChild( UnityEngine.Transform child )
        {
            m_ui_grid.RemoveChild( child );
            UnityEngine.Object.Destroy( child.gameObject );
        }

        public void RemoveChildAll( )
        {
            foreach( var child in m_ui_grid.GetChildList() ) RemoveChild( child );
        }

        public void RepostionNow() { m_ui_grid.repositionNow = true; }

        public void ResetPostion(){ m_scroll_view.ResetPosition(); }
        public void SetScrollBarValue( float val ){ m_scroll_bar.value = val; }
        public void SetDisableDragIfFits( bool is_enable ){ m_scroll_view.disableDragIfFits = is_enable; }

        public void SetCustomSort()
        {
            m_ui_grid.sorting = UIGrid.Sorting.Custom;
            m_ui_grid.onCustomSort = SortItem;
        }

        /// <summary>
        /// Orders rows by UID ascending, and rows with equal UID put the higher Prority first; it
        /// never returns 0.
        /// </summary>
        public int SortItem( UnityEngine.Transform a, UnityEngine.Transform b )
        {
            var cell_a = a.GetComponent<ChatLogCell>();
            var cell_b = b.GetComponent<ChatLogCell>();
            if( cell_a.UID == cell_b.UID )
            {
                return cell_a.Prority >= cell_b.Prority ? -1 : 1;
            }
            else
            {
                return cell_a.UID <= cell_b.UID ? -1 : 1;
            }
        }
    }

    /// <summary>
    /// Pairs a message with its parsed tag segments, so a cell can be set up later without parsing
    /// again.
    /// </summary>
    public class ChatMessageWork
    {
        public ChatMessageWork( SSvChatMessage msg, HarmonyPacket[] tags )
        {
            ChatMsg    = msg;
            ParseTags  = tags;
        }

        public SSvChatMessage       ChatMsg    { get; private set; }
        public HarmonyPacket[]  ParseTags  { get; private set; }
    }

    [UnityEngine.SerializeField]
    private Toggle[] m_toggles;
    [UnityEngine.SerializeField]
    private ScrollList m_chanel_list;
    [UnityEngine.SerializeField]
    private UIInput m_input;
    [UnityEngine.SerializeField]
    private UIButton m_send_button;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_channel_toggle_prefab;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_chat_cell_prefab;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_chat_friend_window;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_chat_hero_window;
    [UnityEngine.SerializeField]
    private UIEventListener m_channel_list_bg;

    [UnityEngine.SerializeField]
    private UIDynamicContentChat m_dynamic_contents;

    private UICustomLabel m_chat_label;

    /// <summary>
    /// Keyed by message uid. In OnMessageUpdated, a client message whose uid is in
    /// m_cl_chat_cell_dict, or any other message whose uid is in m_sv_chat_cell_dict, is left out
    /// of the rebuilt list.
    /// </summary>
    private Dictionary<long, ChatLogCell> m_sv_chat_cell_dict;
    private Dictionary<long, ChatLogCell> m_cl_chat_cell_dict;
    /// <summary>
    /// Rebuilt on every OnMessageUpdated; the index the dynamic content passes to ScrollInEvent is
    /// a position in this list.
    /// </summary>
    private List<ChatMessageWork> m_msg_work_list = new List<ChatMessageWork>();

    private List< long > m_remove_work;
    /// <summary>
    /// Set by Load, by sending and by tab changes; consumed and cleared at the end of
    /// OnMessageUpdated.
    /// </summary>
    private bool m_force_scroll_end = false;
    private bool m_channel_list_first_open = true;
    
    /// <summary>
    /// Trimmed and escaped on each read, so the send-button check and the submitted text use the
    /// same value.
    /// </summary>
    private string ChatInputMsg { get { return InputValidator.Escape( m_input.value.Trim() ); } }

    protected override void Awake()
    {
        base.Awake();

        m_sv_chat_cell_dict = new Dictionary<long, ChatLogCell>();
        m_cl_chat_cell_dict = new Dictionary<long, ChatLogCell>();
        m_remove_work = new List<long>();

        ClearInputValue();

        EventDelegate.Add( m_input.onChange, OnInputChanged );

        m_input.onValidate = InputValidator.OnValidate_HasCharacter;

        // Only rooms with room data and a non-negative tab_index are wired, and that tab_index
        // must be a valid index into m_toggles.
        var id_list = new List<ChatRoomData>();
        foreach( var room in SingletonBase<ChatManager>.Instance.RoomList )
        {
            var m_room_data = ChatViewController.GetChatRoomData( room.cat );
            if( m_room_data != null )
            {
                if( m_room_data.tab_index < 0 ) continue;

                id_list.Add( m_room_data );
            }
        }

        foreach( var id in id_list )
        {
            m_toggles[ id.tab_index ].SetRoomData( id );
            m_toggles[ id.tab_index ].SetLabelText( id.GetRoomName( 0 ) );
            m_toggles[ id.tab_index ].SetChangeEvent( OnClicked_Tab );
        }

        // Slots 3 and 4 are the Empty tabs and are hidden here.
        m_toggles[ 3 ].Hide();
        m_toggles[ 4 ].Hide();

        UIEventListener.Get( m_send_button.gameObject ).onClick = OnClicked_Send;

        m_input.activeTextColor = m_input.label.color;

        // The alliance tab is clickable only while GuildID is positive.
        m_toggles[ 2 ].SetButtonEnable( UserDataManager.GuildID > 0 );

        m_channel_list_bg.onClick = ( obj ) =>
        {
            CloseChannelList();
        };
    }

    /// <summary>
    /// Load must run between Create and Open, so the list is filled and the handler registered
    /// before the window shows.
    /// </summary>
    public static ChatLogWindow CreateAndOpen( ChatCategory select_cat )
    {
        var window = WindowBase.Create<ChatLogWindow>("Assets/Resources/Prefabs/Interfaces/Sim/chat_log_window.prefab");
        window.Load( select_cat );
        window.Open();
        return window;
    }

    public override void DestroyWindow()
    {
        base.DestroyWindow();

        // Also removed in OnDestroy, so the manager drops the handler whether the window is closed
        // or only destroyed.
        SingletonBase<ChatManager>.Instance.OnMessageUpdated -= this.OnMessageUpdated;
    }

    protected override void OnClosed()
    {
        base.OnClosed();
        DestroyWindow();
    }

    protected override void OnOpend()
    {
        base.OnOpend();

        // チュートリアル

        TutorialManager.RequestTutorial_Ingame( new TutorialIngameDef[]{ TutorialIngameDef.SIM_Chat } );
    }

    private void OnDestroy()
    {
        SingletonBase<ChatManager>.Instance.OnMessageUpdated -= this.OnMessageUpdated;
    }

    public void Load( ChatCategory select_cat )
    {
        // Tab 0 shows the currently joined channel rather than a room name.
        m_toggles[ 0 ].SetLabelText( ChatUtil.GetChannelText( ChatViewController.SelectChannel ) );

        var page_index = TabIndex.CategoryToTabIndex( select_cat );
        for( int i = 0; i < m_toggles.Length; ++i )
        {
            m_toggles[ i ].Set( i == page_index );
        }

        m_force_scroll_end = true;

        CreateChannelToggle();
        OnMessageUpdated();

        // Assigned with '=', so this handler replaces whatever the manager held instead of being
        // added alongside it.
        SingletonBase<ChatManager>.Instance.OnMessageUpdated = OnMessageUpdated;
    }

    private void CreateChannelToggle()
    {
        foreach(SSvChatGroupRoom room in SingletonBase<ChatManager>.Instance.GroupRoomList  )
        {
            var obj = Instantiate( m_channel_toggle_prefab ) as UnityEngine.GameObject;
            var toggle = obj.GetComponent<ChatChannelToggle>();
            toggle.Setup( room.chan );
            toggle.eventClicked += OnClicked_Channel;
            m_chanel_list.AddChild( obj.transform );
        }
    }

    /// <summary>
    /// Builds the name-plus-body string used only for counting lines.
    /// </summary>
    private string CombineMsg( SSvChatMessage chat )
    {
        var text = ChatUtil.GetUserNameText( chat.user, ChatColor.Type.ItemLink );
        return text + " " + chat.msg;
    }

    private int CalculateMsgLines( string msg )
    {
        if( m_chat_label == null )
        {
            // Measures with the label inside the cell prefab, found once by its child name "msg"
            // and cached; the count depends on that label's width and font.
            m_chat_label = m_chat_cell_prefab.transform.FindChild( "msg" ).GetComponent<UICustomLabel>();
        }

        m_chat_label.SetTagText( msg );
        return m_chat_label.LineCount;
    }

    private void OnMessageUpdated()
    {
        List<SSvChatMessage> chat_list = null;

        if( ChatManager.USE_CHAT_MSG_LIST )
        {
            // In list mode, the selected room's display categories are fetched, blacklisted users
            // are removed and the rest are sorted by uid ascending; otherwise the manager's full
            // list is filtered by IsDispOK and keeps its order.
            var room_data = ChatViewController.GetSelectRoomData();
            chat_list = SingletonBase<ChatManager>.Instance.GetMessageList( room_data.disp_cats );

            // ブラックリスト/表示OKチャット のみを表示
            chat_list = chat_list.Where( ( SSvChatMessage msg ) => { return !SingletonBase<ChatManager>.Instance.BlackList.Contains( msg.user_id ); } )
                                 .OrderBy( ( SSvChatMessage msg ) => { return msg.uid; } )
                                 .ToList();
        }
        else
        {
            chat_list = SingletonBase<ChatManager>.Instance.MessageList.Where( ( SSvChatMessage msg ) => { return ChatViewController.IsDispOK( msg ); } )
                                      .ToList();
        }

        int msg_line_count = 0;
        int og_msg_line_count = 0;
        // Indexed by position in m_msg_work_list, giving the starting line for each message.
        int[] line_no = new int[ chat_list.Count ];

        if( chat_list != null )
        {
            // The work list is rebuilt from scratch; a message whose TryParse fails gets no row
            // and no line entry.
            m_msg_work_list.Clear();

            foreach( var chat in chat_list )
            {
                if( chat is ClChatMessage ) 
                {
                    if( !m_cl_chat_cell_dict.ContainsKey( chat.uid ) )
                    {
                        HarmonyPacket[] parse_datas = null;
                        if( ChatMessageProcessor.TryParse( chat, out parse_datas ) ) m_msg_work_list.Add( new ChatMessageWork( chat, parse_datas ) );
                    }
                }
                else
                {
                    if( !m_sv_chat_cell_dict.ContainsKey( chat.uid ) )
                    {
                        HarmonyPacket[] parse_datas = null;
                        if( ChatMessageProcessor.TryParse( chat, out parse_datas ) ) m_msg_work_list.Add( new ChatMessageWork( chat, parse_datas ) );
                    }
                }

                // Line offsets are recorded only for messages added to m_msg_work_list.
                if( m_msg_work_list.Count > msg_line_count )
                {
                    // Example: accepted messages of 2, 1 and 3 lines give line_no [0, 2, 3] and a
                    // total of 6 lines.
                    line_no[ msg_line_count ] = og_msg_line_count;
                    og_msg_line_count += CalculateMsgLines( CombineMsg( chat ) );

                    ++msg_line_count;
                }
            }
            // Trims line_no to the accepted messages, since skipped ones left unused slots at the
            // end.
            Array.Resize( ref line_no, msg_line_count );

            // The scroll bar value and scroll view position are captured before Initialize
            // rebuilds the content, so the old view can be restored afterwards.
            float scroll_bar_temp = m_dynamic_contents.ScrollBarValue;
            var localltion_og = m_dynamic_contents.ScrollViewLocallPosition;
            localltion_og.x = 0;
            localltion_og.z = 0;

            m_dynamic_contents.Initialize( m_msg_work_list.Count, og_msg_line_count, line_no, ScrollInEvent, ScrollOutEvent );

            // After this, y holds how far the old view sat from the rebuilt content's position; if
            // that is at least itemHeight times the message count, the old position lies beyond
            // the new content and the list jumps to the end.
            localltion_og.y -= m_dynamic_contents.ScrollViewLocallPosition.y;
            if( localltion_og.y >= m_dynamic_contents.itemHeight * m_msg_work_list.Count )
            {
                m_force_scroll_end = true;
            }

            // A scroll bar at 0.97 or more counts as already at the bottom, so new messages keep
            // the view pinned there; otherwise MoveRelative shifts back by the vertical offset
            // only, because x and z were zeroed.
            if( m_force_scroll_end || scroll_bar_temp >= 0.97f )
            {
                m_dynamic_contents.ScrollToEndLine();
            }
            else
            {
                m_dynamic_contents.MoveRelative( localltion_og );
            }

            // The flag applies to one rebuild only.
            m_force_scroll_end = false;
        }
    }

    private void ScrollInEvent( int index, UnityEngine.Transform go )
    {
        var log_go = go.GetComponent<ChatLogCell>();

        // Priority is passed as 0. The handlers added below are cleared again when ScrollOutEvent
        // disposes the cell, so a reused row does not stack them.
        log_go.Setup( m_msg_work_list[ index ].ChatMsg, m_msg_work_list[ index ].ParseTags, 0 );
        log_go.eventOpenFriendDialog += OnOpenFriendDialog;
        log_go.eventOpenHeroDialog += OnOpenHeroDialog;
        log_go.eventOpenQuestDialog += OnOpenQuestDialog;
    }

    private void ScrollOutEvent( int index, UnityEngine.Transform go )
    {
        var log_go = go.GetComponent<ChatLogCell>();

        log_go.Dispose();
    }

    private void ClearInputValue()
    {
        m_input.value = string.Empty;
        OnInputChanged();
    }

    /// <summary>
    /// Send is enabled only while the chat manager is available and the trimmed, escaped input is
    /// non-empty.
    /// </summary>
    private void OnInputChanged() { m_send_button.isEnabled = SingletonBase<ChatManager>.Instance.IsAvaliable && ChatInputMsg.Length > 0; }

    private void OnClicked_Send( UnityEngine.GameObject obj )
    {
        // Set before submitting, so the next rebuild scrolls to the newest line.
        m_force_scroll_end = true;
        SingletonBase<ChatViewController>.Instance.SubmitMessage( ChatInputMsg );
        ClearInputValue();
    }

    private void OnClicked_Tab( bool is_selected, ChatRoomData room )
    {
        // onChange also fires for the tab being deselected; only the newly selected tab switches
        // category and rebuilds.
        if( is_selected )
        {
            ChatViewController.ChangeCategory( ChatCategoryName.TypeToName( room.cat_type ) );
            m_force_scroll_end = true;
            OnMessageUpdated();
        }
    }

    private void OnClicked_Channel( int chan )
    {
        // Joining is skipped for the current channel. After a join, channel messages are removed
        // from the manager and tab 0 shows the new channel.
        if( ChatViewController.SelectChannel != chan )
        {
            SingletonBase<ChatViewController>.Instance.JoinGroupRoom( chan, () =>
                {
                    SingletonBase<ChatManager>.Instance.RemoveCategoryMessage( ChatCategoryName.CHANNEL );
                    m_toggles[ 0 ].SetLabelText( ChatUtil.GetChannelText( chan ) );
                }
            );
        }

        // The first click after the window opens positions the list at the selected channel
        // instead of closing it; later clicks close it by playing tab 0's animation.
        if( m_channel_list_first_open )
        {
            m_chanel_list.ResetPostion();
            m_chanel_list.SetScrollBarValue( CalcChannelList_FirstScrollValue() );
            m_channel_list_first_open = false;
        }
        else
        {
            CloseChannelList();
        }
    }

    private float CalcChannelList_FirstScrollValue()
    {
        // The float cast avoids integer division; e.g. channel 5 of 20 rooms gives 0.25, and
        // 0.2525 after the extra 1%.
        float percent = (float)ChatViewController.SelectChannel / SingletonBase<ChatManager>.Instance.GroupRoomList.Count;
        percent += ( percent * 0.01f ); // 切り捨て誤差
        return percent;
    }

    private void CloseChannelList()
    {
        m_toggles[ 0 ].PlayAnimation();
    }

    private void OnOpenFriendDialog( int user_id, object[] options )
    {
        SingletonBase<ChatViewController>.Instance.OpenFriendDialog( user_id );
    }

    private void OnOpenHeroDialog( int hero_id, object[] options )
    {
        // options must hold four boxed ints in this order: kind level, job id, form index and
        // awakening type; any other boxed type throws InvalidCastException on unboxing.
        var kind_lv = ( int )options[ 0 ];
        var job_id = ( int )options[ 1 ];
        var form_index = ( int )options[ 2 ];
        var awk_type = ( int )options[ 3 ];

        ChatHeroWindow.CreateAndOpen( hero_id, form_index, kind_lv, job_id, HeroUtil.IsAwoken( ( HeroAwakeningTypeDef )awk_type ), 0, true );
    }

    private void OnOpenQuestDialog( int quest_id, object[] options )
    {
        var data = QuestUtil.GetBaseQuestByID( quest_id );
        // options[0] must be a boxed long holding the share's finish time; once that time has
        // passed, a time-up dialog is shown and no jump happens.
        var finish_time = ( long )options[ 0 ];

        if( TimeUtil.GetDateTime( finish_time, true ) <= TimeUtil.Now )
        {
            DialogMessage.Open( DIALOG_KIND.FRIEND_SHARE_QUEST_TIMEUP, null, null );
            return;
        }

        // Otherwise jumps to the hub at the quest's area and position, taken from its base data.
        QuestUtil.JumpFriendShareHub( data.area_id, data.position_id );
    }
}
