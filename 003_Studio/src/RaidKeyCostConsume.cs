/*
 * Covers a raid key shortage by buying the missing keys with CP. The shortfall is priced per key
 * from the shop list and shown in a possession dialog. On acceptance, a nested CpConsume sends the
 * caller's request in sync mode.
 */
using System;

public class RaidKeyCostConsume : ResourceConsumeBase
{
    public override ConsumeType Type { get{ return ConsumeType.RaidKey; } }

    private int m_fill_cp = 0;
    private int m_gem_full_id;

    public RaidKeyCostConsume()
    {
    }

    protected override void BeginShortageInstruction( int value )
    {
        // レイドキーの補充用の商品IDを取得する
        SvShopProduct[] pro = BaseDataManager.GetBaseData().shopProductList;
        SvShopProduct product = Array.Find( pro , ( SvShopProduct a ) => ( a.item.category == 90 ) );

        this.m_gem_full_id = product.product_id;

        SvItemData itemData = UserDataManager.GetItemData( 90 , 0 );
        // need is the shortfall: needing 3 with 1 held gives 2, and with no item record the whole
        // value is needed.
        int need = ( itemData != null ) ? ( value - itemData.num ) : value;

        string context = Localization.Get("DIALOG_LESS_RAID_KEY_CONTEXT");
        context = string.Format( context , SimFunc.GetResourcesStr( need ) );

        // The price scales with the count: 2 keys at 50 each is 100 CP.
        this.m_fill_cp = (need * product.req_gem);
        if ( this.m_dialog == null ) {
            this.m_dialog = new UIDialogData( Localization.Get("DIALOG_LESS_RAID_KEY_TITLE") ,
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
            this.m_cp_consumer.Consume( this.m_fill_cp , OnGemShopClosed );
        }
        else {
            this.EndInstruction( false , 0 );
        }
    }

    private void OnGemShopClosed( bool purchased )
    {        
        // A successful purchase ends as consumed, but with value 0, so nothing is subtracted
        // locally.
        this.EndInstruction( purchased, 0 );
    }
}
