/*
 * Covers a PvP cost shortage with a choice between a CP purchase of a refill product and using an
 * item. The purchase runs a nested CpConsume with its own purchase request and discount. The item
 * path sends a use request and, on success, refills pvp_cost locally. Both paths end this sequence
 * as not consumed.
 */
using System;
using System.Collections.Generic;

public class PvPCostConsume : ResourceConsumeBase
{
    public override ConsumeType Type { get{ return ConsumeType.PvPCost; } }

    private int m_fill_cp = 0;
    /// <summary>
    /// Product id of the refill product, sent in the purchase request.
    /// </summary>
    private int m_stamina_gem_full_id;

    public PvPCostConsume()
    {
    }

    protected override void BeginShortageInstruction( int value )
    {
        // スタミナの補充用の商品IDを取得する
        SvShopProduct[] pro = BaseDataManager.GetBaseData().shopProductList;
        SvShopProduct product = Array.Find( pro, ( SvShopProduct a ) => a.item.category == 25 && a.item.id == 0 );

        this.m_fill_cp = product.req_gem;
        this.m_stamina_gem_full_id	= product.product_id;

        // The dialog is given m_fill_cp as found; the campaign discount is applied separately when
        // the CP spend starts.
        StaminaRecoveryDialog.Open( this.m_fill_cp , null , false , true , false , OnDialogClosed );
    }

    private void OnDialogClosed( StaminaRecoveryDialog.Reply rep )
    {
        if ( rep == StaminaRecoveryDialog.Reply.UseCp ) {
            this.m_cp_consumer = new CpConsume();
            // The purchase request replaces any caller request and carries the PvP cost discount
            // campaign id.
            this.m_cp_consumer.SetConnection( GamePurchaseProductRequest.Create( this.m_stamina_gem_full_id , CampaignUtil.GetCampaignID( CampaignTypeDef.PVPCOST_DISCOUNT_RATE ) ) , null , true );
            this.m_cp_consumer.Consume( CampaignUtil.GetCost( this.m_fill_cp , CampaignTypeDef.PVPCOST_DISCOUNT_RATE ) , OnGemShopClosed );
        }
        else if ( rep == StaminaRecoveryDialog.Reply.UsePotion ) {
            SvItemData stamina_potion = UserDataManager.GetItemData( 9 , 0 );
            if ( stamina_potion != null && stamina_potion.num > 0 ) {
                this.m_connecting = new ConnectBase();
                // Tracked in m_connecting, so IsConnecting stays true until the use reply arrives.
                this.m_connecting.Request( GameUseItemRequest.Create( 9 , 0 , 1 ) , ( bool success , ServerWebResponse res ) =>
                {
                    if ( success ) {
                        // 他の場所から減らされていた場合は反映されず注意
                        stamina_potion.num -= 1;

                        // PvPコストは一時的なデータなので、現在値に最大値を入れておく
                        UserDataManager.Param.pvp_cost = UserDataManager.Param.pvp_cost_max;
                    }
                    
                    // Ends as not consumed on both success and failure of the use request.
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
        // The caller is notified before the analytics event is sent; purchased only decides
        // whether the event is sent.
        this.EndInstruction( false , 0 );

        if ( purchased ) {
            GoAnalytics.TrackEvent("Refill_duel_stamina",
                        new Dictionary<string, object>(){
                            {"category" , "Gem_Spend"},
                            {"value" , m_fill_cp}
                        }
                    );
        }
    }
}
