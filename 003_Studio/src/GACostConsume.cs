/*
 * Covers a GA cost shortage by offering either a CP purchase of a refill product or the use of an
 * item. The purchase runs a nested CpConsume with its own purchase request and no response
 * callback, while the item path sends a use request. Each reply ends this sequence as not
 * consumed, so the caller gets false even after a refill.
 */
using System;

public class GACostConsume : ResourceConsumeBase
{
    public override ConsumeType Type { get{ return ConsumeType.GACost; } }

    private int m_fill_cp = 0;
    private int m_stamina_gem_full_id;

    public GACostConsume()
    {
    }

    protected override void BeginShortageInstruction( int value )
    {
        // 燃料の補充用の商品IDを取得する
        SvShopProduct[] pro = BaseDataManager.GetBaseData().shopProductList;
        SvShopProduct product = Array.Find( pro , ( SvShopProduct a ) => a.item.category == 31 && a.item.id == 0 );
        
        // With no matching product, m_fill_cp and the product id keep their previous values, which
        // are zero on a fresh instance.
        if( product != null ){
        	this.m_fill_cp = product.req_gem;
        	this.m_stamina_gem_full_id	= product.product_id;
		}

        StaminaRecoveryDialog.Open( this.m_fill_cp , null , false , false , true , OnDialogClosed );
    }

    private void OnDialogClosed( StaminaRecoveryDialog.Reply rep )
    {
        if ( rep == StaminaRecoveryDialog.Reply.UseCp ) {
            this.m_cp_consumer = new CpConsume();
            // The purchase request carries the campaign id for the GA cost discount, and the CP
            // amount on the next line uses the same campaign's cost.
            this.m_cp_consumer.SetConnection( GamePurchaseProductRequest.Create( this.m_stamina_gem_full_id , CampaignUtil.GetCampaignID( CampaignTypeDef.GACOST_DISCOUNT_RATE ) ) , null , true );
            this.m_cp_consumer.Consume( CampaignUtil.GetCost( this.m_fill_cp , CampaignTypeDef.GACOST_DISCOUNT_RATE ) , OnGemShopClosed );
        }
        else if ( rep == StaminaRecoveryDialog.Reply.UsePotion ) {
            SvItemData stamina_potion = UserDataManager.GetItemData( 30 , 0 );
            if ( stamina_potion != null && stamina_potion.num > 0 ) {
                this.m_connecting = new ConnectBase();
                // The use request is tracked in m_connecting, so IsConnecting, and with it
                // IsFinished, reflects it until the reply arrives.
                this.m_connecting.Request( GameUseItemRequest.Create( 30 , 0 , 1 ) , ( bool success , ServerWebResponse res ) =>
                {
                    if ( success ) {
                        // 他の場所から減らされていた場合は反映されず注意
                        stamina_potion.num -= 1;

                        // コストは一時的なデータなので、現在値に最大値を入れておく
                        UserDataManager.Param.ga_cost = UserDataManager.Param.ga_cost_max;
                    }
                    
                    // Reached on both success and failure of the use request.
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
        this.EndInstruction( false , 0 );
    }
}
