/*
 * Defines the shared consume sequence for each resource type, plus the global flags that tune it.
 * Consume checks the held amount. With enough held, it sends the configured request or ends at
 * once. When short, it hands off to the subclass's BeginShortageInstruction, or to a capacity
 * guide dialog when the amount exceeds capacity. EndInstruction closes a sequence: it may subtract
 * locally, calls the caller's callback once, clears the dialog and resets ResourceConsumeOption,
 * so the flags hold for one sequence only. The setters must run before Consume.
 */
using System;

/// <summary>
/// Static flags shared by every consumer instance; the end of a nested consumer resets them too.
/// </summary>
public static class ResourceConsumeOption
{
    /// <summary>
    /// When true, a consumed end subtracts the amount locally through ResourceConsumeManager.
    /// </summary>
    public static bool s_auto_subtract = true;
    /// <summary>
    /// Handed to ConnectBase.Request when the configured request is sent.
    /// </summary>
    public static bool s_userdata_pool = false;
    public static bool s_play_se = true;

    /// <summary>
    /// Resets to the defaults that apply after a sequence: auto subtract on, pool off, sound on.
    /// </summary>
    public static void Initialize()
    {
        ResourceConsumeOption.s_userdata_pool = false;
        ResourceConsumeOption.s_auto_subtract = true;
        ResourceConsumeOption.s_play_se = true;
    }
}

public abstract class ResourceConsumeBase
{
    public abstract ConsumeType Type { get; }
    /// <summary>
    /// m_is_under_sequence starts true, so a new instance reads as unfinished until a sequence
    /// ends.
    /// </summary>
    public bool IsFinished { get { return !this.m_is_under_sequence && !this.IsConnecting; } }
    public bool IsConnecting { get { return (this.m_connecting != null && this.m_connecting.IsConnecting); } }

    /// <summary>
    /// Nested consumer that subclasses create to pay a shortage in CP. Their EndInstruction
    /// overrides check it to tell a CP-paid end from a direct one.
    /// </summary>
    protected CpConsume m_cp_consumer;
    protected UIDialogData m_dialog;
    protected Action<bool> m_sequence_finished;
    protected ConnectBase m_connecting;
    
    protected ServerWebRequestFunctions m_request;
    protected Action<bool, ServerWebResponse> m_responce;
    protected ServerWebAccessManager.ErrorMessageHandler m_err_handler;

    protected abstract void BeginShortageInstruction(int value);

    private bool m_is_under_sequence = true;
    /// <summary>
    /// In sync mode the sequence ends only from a server reply, and success is taken from the
    /// server.
    /// </summary>
    private bool m_is_sync;
    /// <summary>
    /// Amount given to Consume; a sync reply ends the sequence with it as the consumed value.
    /// </summary>
    private int m_estimate_consume;

    protected ResourceConsumeBase()
    {
    }

    public void SetDialogContexts(UIDialogData dialog)
    {
        this.m_dialog = dialog;
    }

    public void SetConnection(ServerWebRequestFunctions request, Action<bool, ServerWebResponse> responce, bool is_sync)
    {
        this.m_request = request;
        this.m_responce = responce;
        this.m_is_sync = is_sync;
    }

    public void SetErrorHandler(ServerWebAccessManager.ErrorMessageHandler err_handler)
    {
        this.m_err_handler = err_handler;
    }

    public void Consume(int value, Action<bool> callback)
    {
        this.m_sequence_finished = callback;
        this.m_is_under_sequence = true;
        this.m_estimate_consume = value;

        if ( !ResourceConsumeManager.HasEnough( this.Type , value ) )
        {
            if ( ResourceConsumeManager.IsUnderCapacity( this.Type , value ) )
            {
                this.BeginShortageInstruction( value );
            }
            else
            {
                this.OpenGuidResourceCapacity(this.Type);
            }
        }
        else
        {
            // With enough held, a request is sent if one was set. In sync mode the sequence then
            // waits for the reply; with no request it ends as not consumed.
            if ( this.IsConnectionEnable() ){
                this.BeginConnection();
            }
            else if ( this.m_is_sync ) {
                this.EndInstruction( false , 0 );
            }

            // In async mode the sequence does not wait. The response callback gets false and null
            // at once, then the end counts value as consumed, subtracted locally if auto subtract
            // is on.
            if ( !this.m_is_sync ) {
                this.OnServerResponce( false , null );
                this.EndInstruction( true , value );
            }
        }
    }

    protected bool IsConnectionEnable()
    {
        return ( this.m_request != null );
    }

    protected virtual void EndInstruction( bool consume , int consume_value )
    {
        this.m_is_under_sequence = false;

        // A sync reply clears s_auto_subtract first, so server-confirmed amounts are not
        // subtracted here.
        if ( consume && ResourceConsumeOption.s_auto_subtract ) {
            ResourceConsumeManager.Subtract( this.Type , consume_value );
        }

        // Cleared after the call so a later EndInstruction does not notify the caller twice.
        if ( this.m_sequence_finished != null ) {
            this.m_sequence_finished( consume );
            this.m_sequence_finished = null;
        }

        // For a nested CP consumer, this reset runs after the outer sequence's callback, so the
        // outer end still sees the flags the reply set.
        this.m_dialog = null;
        ResourceConsumeOption.Initialize();
    }
    
    protected void BeginConnection()
    {
        this.m_connecting = new ConnectBase();
        this.m_connecting.Request( this.m_request , OnServerResponce , ResourceConsumeOption.s_userdata_pool , this.m_is_sync , this.m_err_handler );
    }

    private void OnServerResponce( bool success , ServerWebResponse resp )
    {
        // The caller's callback runs, through EndInstruction, before the response callback sees
        // the reply.
        if ( this.m_is_sync ) {
            ResourceConsumeOption.s_auto_subtract = false;
            this.EndInstruction( success , this.m_estimate_consume );
        }

        if ( this.m_responce != null ) {
            this.m_responce( success , resp );
        }
    }

    public void OpenGuidResourceCapacity(ConsumeType resource)
    {
        if ( resource == ConsumeType.Food ||
             resource == ConsumeType.Gold )
        {
            int ship_id = 0;
            // Of all ships above level 0 with the matching resource type, the last one found in
            // the dictionary's enumeration wins.
            foreach ( SvShipAllData data in UserDataManager.Ships.Values )
            {
                if ( data.level == 0 ) continue;

                ClShipData clData = DataTableManager.GetData<ClShipData>( data.ship_id );
                if ( clData == null ) continue;

                if ( resource == ConsumeType.Food && clData.ship_type == BTL_SHIP_TYPE.RESOURCE_FOOD )
                {
                    ship_id = data.ship_id;
                }
                else if ( resource == ConsumeType.Gold && clData.ship_type == BTL_SHIP_TYPE.RESOURCE_GOLD )
                {
                    ship_id = data.ship_id;
                }
            }

            RESOURCE_TYPE type = ( resource == ConsumeType.Food ) ? RESOURCE_TYPE.FOOD : RESOURCE_TYPE.GOLD;

            // Dialog 34 names the found ship; with none found, dialog 35 is shown. In each case
            // {res} is replaced by the resource icon tag.
            if ( ship_id != 0 )
            {
                SvShipData svShip = BaseDataManager.GetSvShipData( ship_id );

                UIDialogData info = DataTableManager.GetData<UIDialogData>( 34 );
                string title = Localization.Get( info.title );
                string context = Localization.Get( info.context );

                context = context.Replace( "{ship}" , svShip.ship_name ).Replace( "{res}" , IconTagDef.Get_24(type) );
                title   = title.Replace( "{ship}" , svShip.ship_name );

                DialogMessage.Open( info.dialog_type,
                                    context,
                                    title,
                                    Localization.Get( info.btn_txt_accept ),
                                    Localization.Get( info.btn_txt_deny ),
                                    (System.Action)null , ( WindowResponse.Reply rep )=>
                {
                    // Any reply ends the sequence as not consumed.
                    EndInstruction( false , 0 );
                } , NGUIText.Alignment.Left , UIAnchor.Side.Center , PANEL_TYPE.UI_DIALOG , true );
            }
            else
            {
                UIDialogData info = DataTableManager.GetData<UIDialogData>( 35 );
                string title = Localization.Get( info.title );
                string context = Localization.Get( info.context );

                context = context.Replace( "{res}" , IconTagDef.Get_24(type) );
                
                DialogMessage.Open( info.dialog_type,
                                    context,
                                    title,
                                    Localization.Get( info.btn_txt_accept ),
                                    Localization.Get( info.btn_txt_deny ),
                                    (System.Action)null , ( WindowResponse.Reply rep )=>
                {
                    EndInstruction( false , 0 );
                } , NGUIText.Alignment.Left , UIAnchor.Side.Center , PANEL_TYPE.UI_DIALOG , true );
            }
        }
        else
        {
            // Other resource types have no guide, so the sequence ends at once as not consumed.
            this.EndInstruction( false , 0 );
        }
    }
}
