/*
 * Consumes gold and offers to cover a shortage with CP, following the same path as food. Unlike
 * food, it also hands the caller's error handler to the nested CpConsume. The shortfall is priced
 * and shown in a possession dialog; on acceptance the nested consumer sends the caller's request
 * in sync mode, and a successful spend ends the gold sequence as consumed.
 */
using System;
using System.Collections.Generic;

public class GoldConsume : ResourceConsumeBase
{
    public override ConsumeType Type { get{ return ConsumeType.Gold; } }

    /// <summary>
    /// CP price of the missing gold, reused by the nested spend and by analytics.
    /// </summary>
    private int m_fill_cp = 0;

    public GoldConsume()
    {
    }

    protected override void BeginShortageInstruction(int value)
    {
        int keep = ( value - UserDataManager.Param.gold );
        string context = Localization.Get("DIALOG_LESS_GOLD_CONTEXT");
        context = string.Format( context , SimFunc.GetResourcesStr( keep ) );

        // Prices only the shortfall: needing 1000 with 400 held converts keep 600.
        this.m_fill_cp = ResourceConsumeManager.GetExchangeResult( ExchangeType.GOLD , keep );
        if ( this.m_dialog == null ) {
            this.m_dialog = new UIDialogData( Localization.Get("DIALOG_LESS_GOLD_TITLE") ,
                                              context ,
                                              DialogBase.Type.Confirm ,
                                              "<icon=font_gem_icon_32>" + SimFunc.GetResourcesStr(this.m_fill_cp) );
        }

        DialogPossessResource.Open( this.m_dialog , 
                                    null , 
                                    OnDialogClosed , 3 , UserDataManager.Cp.cp_total , false , UIAnchor.Side.Center , PANEL_TYPE.UI_DIALOG , true );
    }

    private void OnDialogClosed( WindowResponse.Reply rep )
    {
        if ( rep == WindowResponse.Reply.POSITIVE ) {
            this.m_cp_consumer = new CpConsume();
            this.m_cp_consumer.SetConnection(this.m_request , this.m_responce , true );
            // Server errors during the CP spend are handled by the caller's handler.
            this.m_cp_consumer.SetErrorHandler( this.m_err_handler );
            this.m_cp_consumer.Consume( this.m_fill_cp , OnGemShopClosed );
        }
        else {
            this.EndInstruction( false , 0 );
        }
    }

    private void OnGemShopClosed( bool purchased )
    {        
        if ( purchased ) {
            // s_auto_subtract is still false from the nested sync reply here, so the gold amount
            // passed is not subtracted.
            this.EndInstruction( true , UserDataManager.Param.gold );

            GoAnalytics.TrackEvent("Buy_gold",
                                    new Dictionary<string, object>(){
                                        {"category" , "Gem_Spend"},
                                        {"value" , m_fill_cp}
                                    }
                                    );
        }
        else {
            this.EndInstruction( false , 0 );
        }
    }

    protected override void EndInstruction( bool consume , int consume_value )
    {
        // Skipped when CP paid, since the nested consumer has already played the CP sound.
        if ( consume && this.m_cp_consumer == null ) {
            ResourceConsumeManager.PlayConsumeSe( ConsumeType.Gold );
        }

        base.EndInstruction( consume , consume_value );
    }
}
