/*
 * Covers a stamina shortage with a choice between a CP purchase of a refill product and using an
 * item. The purchase runs a nested CpConsume with its own purchase request and the stamina
 * discount. The item path sends a use request and only lowers the local item count. Every reply
 * ends this sequence as not consumed, and a purchase is followed by an analytics event.
 */
using System;
using System.Collections.Generic;

public class StaminaConsume : ResourceConsumeBase
{
    public override ConsumeType Type { get{ return ConsumeType.Stamina; } }

    private int m_fill_cp = 0;
    private int m_stamina_gem_full_id;

    public StaminaConsume()
    {
    }

    protected override void BeginShortageInstruction( int value )
    {
        // スタミナの補充用の商品IDを取得する
        SvShopProduct[] pro = BaseDataManager.GetBaseData().shopProductList;
        SvShopProduct product = Array.Find( pro, ( SvShopProduct a ) => a.item.category == 19 && a.item.id == 0 );

        this.m_fill_cp = product.req_gem;
        this.m_stamina_gem_full_id	= product.product_id;

        // The dialog is given the undiscounted price; the stamina discount is applied only to the
        // CP amount spent.
        StaminaRecoveryDialog.Open( this.m_fill_cp , null , false , false , false , OnDialogClosed );
    }

    private void OnDialogClosed( StaminaRecoveryDialog.Reply rep )
    {
        if ( rep == StaminaRecoveryDialog.Reply.UseCp ) {
            this.m_cp_consumer = new CpConsume();
            // The purchase request replaces any caller request and has no response callback.
            this.m_cp_consumer.SetConnection( GamePurchaseProductRequest.Create( this.m_stamina_gem_full_id , CampaignUtil.GetCampaignID( CampaignTypeDef.STAMINA_DISCOUNT_RATE ) ) , null , true );
            this.m_cp_consumer.Consume( CampaignUtil.GetCost( this.m_fill_cp , CampaignTypeDef.STAMINA_DISCOUNT_RATE ) , OnGemShopClosed );
        }
        else if ( rep == StaminaRecoveryDialog.Reply.UsePotion ) {
            SvItemData stamina_potion = UserDataManager.GetItemData( 8 , 0 );
            if ( stamina_potion != null && stamina_potion.num > 0 ) {
                this.m_connecting = new ConnectBase();
                // Tracked in m_connecting, so IsConnecting is true until the use reply arrives.
                this.m_connecting.Request( GameUseItemRequest.Create( 8 , 0 , 1 ) , ( bool success , ServerWebResponse res ) =>
                {
                    if ( success ) {
                        // 他の場所から減らされていた場合は反映されず注意
                        stamina_potion.num -= 1;
                    }
                    // Unlike the PvP and GA cost variants, no stamina value is written locally
                    // here.
                    this.EndInstruction( false , 0 );
                } , false , true , null , null );
            }
        }
        else {
            this.EndInstruction( false , 0 );
        }
    }

    private void OnGemShopClosed( bool purchased )
    {        
        // The caller is notified as not consumed even after a purchase; the event is sent
        // afterwards.
        this.EndInstruction( false , 0 );

        if ( purchased ) {
            GoAnalytics.TrackEvent("Refill_stamina",
                        new Dictionary<string, object>(){
                            {"category" , "Gem_Spend"},
                            {"value" , m_fill_cp}
                        }
                    );
        }
    }
}
