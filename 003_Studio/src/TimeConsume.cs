/*
 * Converts a time value into a CP price and offers to pay it. The price is shown in a confirm
 * dialog. On acceptance, a nested CpConsume sends the caller's request in sync mode, and a
 * successful spend ends the sequence as consumed with value 0.
 */
using System;
using System.Collections.Generic;

public class TimeConsume : ResourceConsumeBase
{
    public override ConsumeType Type { get{ return ConsumeType.Time; } }

    private int m_fill_cp = 0;

    public TimeConsume()
    {
    }

    protected override void BeginShortageInstruction(int value)
    {
        // Unlike food and gold, the whole value is priced, not value minus a held amount.
        this.m_fill_cp = ResourceConsumeManager.GetExchangeResult( ExchangeType.TIME , value );

        string context = Localization.Get("DIALOG_COMPLETE_NOW_CONTEXT");
        context = string.Format( context , SimFunc.GetResourcesStr( this.m_fill_cp ) );
        
        if ( this.m_dialog == null ) {
            this.m_dialog = new UIDialogData( Localization.Get("DIALOG_COMPLETE_NOW_TITLE") ,
                                              context ,
                                              DialogBase.Type.Confirm ,
                                              "<icon=font_gem_icon_32>" + SimFunc.GetResourcesStr(this.m_fill_cp) );
        }
        DialogMessage.Open( this.m_dialog , 
                            null , 
                            OnDialogClosed , false , UIAnchor.Side.Center , PANEL_TYPE.UI_DIALOG , true );
    }

    private void OnDialogClosed( WindowResponse.Reply rep )
    {
        if ( rep == WindowResponse.Reply.POSITIVE ) {
            this.m_cp_consumer = new CpConsume();
            // Hands the caller's request and response to the nested consumer, which sends them as
            // part of the CP spend.
            this.m_cp_consumer.SetConnection( this.m_request , this.m_responce , true );
            this.m_cp_consumer.Consume( this.m_fill_cp , OnGemShopClosed );
        }
        else {
            this.EndInstruction( false , 0 );
        }
    }

    private void OnGemShopClosed( bool purchased )
    {
        // Value 0 means nothing is subtracted locally, even on a consumed end.
        this.EndInstruction( purchased , 0 );
        if( purchased ) {
            GoAnalytics.TrackEvent("Instant_complete_a_building",
                                    new Dictionary<string, object>(){
                                        {"category" , "Gem_Spend"},
                                        {"value" , m_fill_cp}
                                    }
                                    );
        }
    }
}
