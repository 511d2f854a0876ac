/*
 * Renders one chat message into a pooled row and makes its clickable parts raise events. Setup
 * stores the message and its parsed tag segments and calls Process, which looks up the room by
 * category, lays out either the tagged segments or a plain name-plus-body line, and then resizes
 * the row's BoxCollider to the label's line count. Child colliders and button labels come from
 * fixed serialized pools, handed out by advancing indices. Dispose calls Reset, which rewinds
 * those indices, hides the pooled objects and drops every event subscriber, so a cell must be
 * disposed before it is set up again.
 */
using UnityEngine;
using System.Collections.Generic;
using HarmonyPacket = ChatMessageProcessor.Tag.ParseData;

public class ChatLogCell : MonoBehaviour
{
    private const string SPACE = " ";

    /// <summary>
    /// Subscribers receive the id and option array bound to the clicked segment through
    /// OpenFriendDialog, OpenHeroDialog and OpenQuestDialog; Reset clears all three events.
    /// </summary>
    public event System.Action<int, object[]> eventOpenFriendDialog = null;
    public event System.Action<int, object[]> eventOpenHeroDialog   = null;
    public event System.Action<int, object[]> eventOpenQuestDialog  = null;

    [SerializeField] private UICustomLabel      m_label;
    [SerializeField] private Collider[]         m_colls;
    [SerializeField] private UICustomLabel[]    m_btn_labels;

    private SSvChatMessage m_chat_msg;
    private HarmonyPacket[] m_parse_datas;
    public UICustomLabel Label { get { return m_label; } }
    public SSvChatMessage ChatMessage { get { return m_chat_msg; } }
    public long             UID      { get { return ChatMessage.uid; } }
    public int  Prority { get { return m_priority; } }

    private int m_priority;

    private int m_coll_index;
    private int m_btn_label_index;
    private int m_icon_index;

    /// <summary>
    /// Setup does not call Reset itself, so the pool indices keep counting from their last values
    /// unless Dispose ran in between.
    /// </summary>
    public void Setup( SSvChatMessage chat_msg, HarmonyPacket[] parse_datas, int priority )
    {
        m_chat_msg     = chat_msg;
        m_parse_datas  = parse_datas;
        
        Process();
    }

    public void Dispose()
    {
        Reset();
    }

    /// <summary>
    /// Forwards press, drag and scroll from a link's listener to this cell's own GameObject via
    /// SendMessage, so components on the cell react as if the row itself were touched;
    /// DontRequireReceiver keeps this silent when nothing handles them.
    /// </summary>
    public void SetScrollEvent( UIEventListener listener )
    {
        listener.onPress = ( go, state ) => { this.SendMessage( "OnPress", state, SendMessageOptions.DontRequireReceiver); };

        listener.onDrag = ( go, delta ) => { this.SendMessage( "OnDrag", delta, SendMessageOptions.DontRequireReceiver); };

        listener.onScroll = ( go, delta ) => { this.SendMessage( "OnScroll", delta, SendMessageOptions.DontRequireReceiver); };
    }

    /// <summary>
    /// Raises the event only when it has subscribers; the hero and quest variants below follow the
    /// same pattern.
    /// </summary>
    public void OpenFriendDialog( int user_id, object[] options )
    {
        if( eventOpenFriendDialog != null )
        {
            eventOpenFriendDialog( user_id, options );
        }
    }

    public void OpenHeroDialog( int hero_id, object[] options )
    {
        if( eventOpenHeroDialog != null )
        {
            eventOpenHeroDialog( hero_id, options );
        }
    }

    public void OpenQuestDialog( int quest_id, object[] options )
    {
        if( eventOpenQuestDialog != null )
        {
            eventOpenQuestDialog( quest_id, options );
        }
    }

    /// <summary>
    /// Clearing the events matters because the window adds its handlers on every scroll-in; without
    /// this, handlers would pile up and one click would open a dialog several times.
    /// </summary>
    private void Reset()
    {
        this.eventOpenFriendDialog  = null;
        this.eventOpenHeroDialog    = null;
        this.eventOpenQuestDialog   = null;

        m_coll_index = 0;
        m_btn_label_index = 0;

        m_label.Clear();
        foreach( var coll in m_colls ) coll.gameObject.SetActive( false );
        foreach( var label in m_btn_labels ) { label.Clear(); label.gameObject.SetActive( false ); }
    }

    /// <summary>
    /// Hands out the next collider from m_colls, moved to the cell origin and activated. There is
    /// no bounds check, so one Setup may use at most m_colls.Length colliders.
    /// </summary>
    private Collider GetCollider()
    {
        var coll = m_colls[ m_coll_index ];
        coll.transform.localPosition = Vector3.zero;
        coll.gameObject.SetActive( true );
        m_coll_index++;
        return coll;
    }

    /// <summary>
    /// Same pooling for button labels, limited by m_btn_labels.Length.
    /// </summary>
    private UICustomLabel GetButtonLabel()
    {
        var label = m_btn_labels[ m_btn_label_index ];
        label.transform.localPosition = Vector3.zero;
        label.gameObject.SetActive( true );
        m_btn_label_index++;
        return label;
    }

    private void Process()
    {
        // When the category has no room data, nothing is drawn and the hitbox keeps its previous
        // size.
        var rooom_data = ChatViewController.GetChatRoomData( m_chat_msg.cat );
        if( rooom_data != null )
        {
            if( ChatMessageProcessor.ContainsChatTag( m_chat_msg.msg ) ) Process_TagMessage();
            else Process_SimpleMessage( rooom_data.color );

            // 当たり判定
            {
                if( boxCollider == null ) boxCollider = GetComponent<BoxCollider>();
                // The hitbox grows downward from the first line at 32 units per line; with
                // LineCount 3, center y is -16*2 = -32 and height is 96, so it spans +16 to -80.
                boxCollider.center = new Vector3( boxCollider.center.x, ( -16 * ( ( m_label.LineCount - 1 ) ) ), 0 );
                boxCollider.size = new Vector3( boxCollider.size.x, 32 * m_label.LineCount, 0 );
            }
        }
    }

    private void Process_TagMessage()
    {
        // Without parse data, the label stays as Reset left it.
        if( m_parse_datas == null ) return;
        string message = string.Empty;

        Vector2 total_size = Vector2.zero;
        var objs = new List<GameObject>( m_parse_datas.Length );

        // Each segment is measured with a trailing space, placed at the running offset total_size,
        // and appended to message, which is rendered as one label at the end; the pooled buttons
        // and colliders only sit over the matching stretch of text to catch clicks.
        foreach( var hp in m_parse_datas ) {
            string msg = hp.message + SPACE;
            string msg2 = TranslateCustomLabel( msg, m_label );
            var size = CalculatePrintedSize( msg2, m_label );

            // 改行
            if( total_size.x + size.x > m_label.width )
            {
                // On wrap, every object placed so far is lifted by half the label height and the
                // cursor drops by the same amount; e.g. a height of 64 moves earlier objects up 32
                // and sets total_size.y to -32 for the next line.
                var height = m_label.height * 0.5f;
                for( int i = 0; i < objs.Count; ++i ) 
                {
                    var pos = objs[ i ].transform.localPosition;
                    pos.y += height;
                    objs[ i ].transform.localPosition = pos;
                }

                total_size.x = 0;
                total_size.y -= height;
            }

            GameObject obj = null;
            if( hp.cell_type == ChatMessageProcessor.Tag.CellType.Button )
            {
                var label = GetButtonLabel();
                obj = label.gameObject;

                label.SetTagText( msg );
                // The width leaves out the trailing space measured with the segment, so the button
                // covers only the visible text.
                label.width = Mathf.CeilToInt( size.x - GetSpaceWidth() );
                var og_pos = obj.transform.localPosition;
                og_pos.x += total_size.x;
                og_pos.y += total_size.y;
                obj.transform.localPosition = og_pos;
            }
            else if( hp.cell_type == ChatMessageProcessor.Tag.CellType.Image )
            {
                var col = GetCollider();
                obj = col.gameObject;

                var widget = obj.GetComponent<UIWidget>();
                // Image segments get no label; the collider's widget takes the full measured
                // width, space included.
                widget.width = Mathf.CeilToInt( size.x );

                var og_pos = obj.transform.localPosition;
                og_pos.x += total_size.x;
                og_pos.y += total_size.y;
                obj.transform.localPosition = og_pos;
            }

            if( obj != null ) objs.Add( obj );

            total_size.x += size.x;
            message += msg;

            UIEventListener listener = null;

            // Segments of type None get no click handler. User links take the listener on the
            // object itself, while hero and quest links also search its children.
            switch( hp.tag_type ) {
                case ChatMessageProcessor.Tag.Type.None:
                    continue;

                case ChatMessageProcessor.Tag.Type.User:
                    listener = obj.GetComponent<UIEventListener>();
                    SetDelegate( listener, ( int user_id, object[] options ) => { OpenFriendDialog( user_id, options ); }, hp.id, hp.options);
                    SetScrollEvent( listener );
                    break;

                case ChatMessageProcessor.Tag.Type.Hero:
                    listener = obj.GetComponentInChildren<UIEventListener>();
                    SetDelegate( listener, ( int hero_id, object[] options ) => { OpenHeroDialog( hero_id, options ); }, hp.id, hp.options );
                    SetScrollEvent( listener );
                    break;

                case ChatMessageProcessor.Tag.Type.Quest:
                    listener = obj.GetComponentInChildren<UIEventListener>();
                    SetDelegate( listener, ( int quest_id, object[] options ) => { OpenQuestDialog( quest_id, options ); }, hp.id, hp.options );
                    SetScrollEvent( listener );
                    break;
            }
        }

        // cleanup
        for( int i = 0; i < m_label.transform.childCount; ++i ) m_label.transform.GetChild( i ).gameObject.SetActive( false );
        // Children still under the main label are hidden and detached before the combined text is
        // set.
        m_label.transform.DetachChildren();

        m_label.SetTagText( message );
    }


    private void Process_SimpleMessage( ChatColor.Type color_type )
    {
        var user_name = SetColorTag( ChatUtil.GetUserNameText( m_chat_msg.user, color_type ), color_type );
        var body = SetColorTag( m_chat_msg.msg, color_type );
        var coll = GetCollider();
        var widget = coll.GetComponent<UIWidget>();

        // 当たり判定設定
        var size = CalculatePrintedSize( user_name, m_label );
        // The collider is made as wide as the printed user name, so only the name is clickable and
        // tapping the body does nothing.
        widget.width = Mathf.CeilToInt( size.x );

        m_label.SetTagText( user_name + SPACE + body );

        var listener = coll.GetComponent<UIEventListener>();
        SetDelegate( listener, ( int user_id, object[] options ) => { OpenFriendDialog( user_id, options ); }, m_chat_msg.user_id );
        SetScrollEvent( listener );
    }

    BoxCollider boxCollider;

    /// <summary>
    /// onClick is cleared before adding, so a reused listener never keeps a handler from an earlier
    /// message; id and options are captured when this runs.
    /// </summary>
    private static void SetDelegate( UIEventListener listener, System.Action<int, object[]> delg, int id, object[] options = null )
    {
        if( listener != null )
        {
            listener.onClick = null;
            listener.onClick += ( go ) =>
            {
                if( delg != null ) delg( id, options );
            };
        }
    }

    /// <summary>
    /// Width of the space glyph (character code 32) under whatever NGUIText settings were applied
    /// last, which here come from the preceding CalculatePrintedSize call on m_label.
    /// </summary>
    private static float GetSpaceWidth() { return NGUIText.GetGlyphWidth( 32, 0 ); }

    private static string SetColorTag( string text, ChatColor.Type color_type ){ return ChatMessageProcessor.SetColorTag( text, color_type ); }
    /// <summary>
    /// Strings containing '&lt;' go through StringTagProcessor with the label as context, and the
    /// label is cleared afterwards so that pass leaves no text on it; other strings are returned
    /// unchanged.
    /// </summary>
    private static string TranslateCustomLabel( string str, UICustomLabel label )
    {
        if( str.Contains( "<" ) ) {
            string message;
            var result = StringTagProcessor.Process( str, label, out message );

            label.Clear();
            return result;
        }
        else {
            return str;
        }
    }

    private static Vector2 CalculatePrintedSize( string str, UICustomLabel label )
    {
        // NGUIText is shared static state, so the label's settings must be pushed into it before
        // measuring.
        label.UpdateNGUIText();
        return NGUIText.CalculatePrintedSize( str );
    }

}
