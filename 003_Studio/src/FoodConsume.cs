/*
 * Consumes food and offers to cover a shortage with CP. The missing amount is priced and a
 * possession dialog shows the price. On acceptance, a nested CpConsume takes over the caller's
 * request and response callback in sync mode, so the food request is sent only as part of the CP
 * spend. When that spend succeeds, the food sequence ends as consumed.
 */
using System;
using System.Collections.Generic;

public class FoodConsume : ResourceConsumeBase
{
    public override ConsumeType Type { get{ return ConsumeType.Food; } }

    /// <summary>
    /// CP price of the missing food, set in BeginShortageInstruction and reused for the nested
    /// spend and for analytics.
    /// </summary>
    private int m_fill_cp = 0;

    public FoodConsume()
    {
    }

    protected override void BeginShortageInstruction( int value )
    {
        // Only the shortfall is priced: needing 500 with 320 held gives keep 180.
        int keep = ( value - UserDataManager.Param.food );
        string context = Localization.Get("DIALOG_LESS_FOOD_CONTEXT");
        context = string.Format( context , SimFunc.GetResourcesStr( keep ) );

        this.m_fill_cp = ResourceConsumeManager.GetExchangeResult( ExchangeType.FOOD , keep );
        if ( this.m_dialog == null ) {
            this.m_dialog = new UIDialogData( Localization.Get("DIALOG_LESS_FOOD_TITLE") , 
                                              context ,
                                              DialogBase.Type.Confirm , 
                                              "<icon=font_gem_icon_32>" + SimFunc.GetResourcesStr( this.m_fill_cp ) );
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
            this.m_cp_consumer.Consume( this.m_fill_cp , OnGemShopClosed );
        }
        else {
            this.EndInstruction( false , 0 );
        }
    }

    private void OnGemShopClosed( bool purchased )
    {
        if ( purchased ) {
            // This runs inside the nested consumer's EndInstruction, before that method resets the
            // options. s_auto_subtract is therefore still false from the sync reply, and no food
            // is subtracted here.
            this.EndInstruction( true , UserDataManager.Param.food );

            GoAnalytics.TrackEvent("Buy_rum",
                                        new Dictionary<string, object>(){
                                            {"category" , "Gem_Spend"},
                                            {"value" , this.m_fill_cp}
                                        }
                                    );
        }
        else {
            this.EndInstruction( false , 0 );
        }
    }

    protected override void EndInstruction( bool consume , int consume_value )
    {
        // When a nested CP consumer paid, its CP sound has already played, so the food sound is
        // skipped.
        if ( consume && this.m_cp_consumer == null ) {
            ResourceConsumeManager.PlayConsumeSe( ConsumeType.Food );
        }

        base.EndInstruction( consume , consume_value );
    }
}
