/*
 * Consumes CP through the base sequence. A shortage opens a confirm dialog, and accepting it opens
 * the shop window. Declining the dialog and closing the shop both end the sequence as not
 * consumed.
 */
using System;

public class CpConsume : ResourceConsumeBase
{
    public override ConsumeType Type { get{ return ConsumeType.CP; } }

    public CpConsume()
    {
    }

    protected override void BeginShortageInstruction( int value )
    {
        // Text passed through SetDialogContexts is kept; the built-in text is used only when none
        // was given.
        if ( this.m_dialog == null ) {
			this.m_dialog = new UIDialogData( Localization.Get("DIALOG_LESS_GEM_TITLE") ,
                                              Localization.Get("DIALOG_LESS_GEM_CONTEXT") ,
                                              DialogBase.Type.Confirm ,
                                              Localization.Get("DIALOG_LESS_GEM_BUTTON") );
        }
        DialogMessage.Open( this.m_dialog , 
                            null , 
                            OnDialogClosed , false , UIAnchor.Side.Center , PANEL_TYPE.UI_DIALOG , true );
    }

    private void OnDialogClosed( WindowResponse.Reply rep )
    {
        if ( rep == WindowResponse.Reply.POSITIVE ) {
            ShopWindow.Open( null , OnGemShopClosed );
        }
        else {
            this.EndInstruction( false , 0 );
        }
    }

    private void OnGemShopClosed( ShopWindow.Reply rep )
    {
        // The shop reply is ignored, so the caller receives false even after a purchase in the
        // shop.
        this.EndInstruction( false , 0 );
    }

    protected override void EndInstruction( bool consume , int consume_value )
    {
        if ( consume ) {
            // The CP sound plays only on a consumed end, before the base subtracts the amount and
            // notifies the caller.
            ResourceConsumeManager.PlayConsumeSe( ConsumeType.CP );
        }

        base.EndInstruction( consume , consume_value );
    }
}
