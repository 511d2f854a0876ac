/*
 * Renders one shop product cell. Awake caches the collider, hooks up the click and hides the bonus
 * and sale parts. SetItem then fills the labels according to item.type, shows the limited-item
 * message as a sale label and loads the product texture from ASSETBUNDLE_FILE_PATH. A click plays
 * the select sound and passes the stored item to eventCellClicked, but only when a listener is
 * set.
 */
using UnityEngine;
using System;


public class ShopItemCell : MonoBehaviour
{
	/// <summary>
	/// 商品画像アセットバンドルファイルパス
	/// </summary>
	public const string ASSETBUNDLE_FILE_PATH = "Assets/Download/Textures/Shop/";

	[SerializeField] UILabel m_title;
	[SerializeField] UICustomLabel m_total_num;
	[SerializeField] UILabel m_breakdown;
	[SerializeField] UILabel m_label_price;
	[SerializeField] UIEventListener m_button;
	[SerializeField] GameObject m_omake;
	[SerializeField]UILabel m_omake_name;
	[SerializeField]UICustomLabel m_omake_num;

	[SerializeField]GameObject m_sale;
	[SerializeField]UILabel m_sale_label;
	 

	[SerializeField] UITexture m_texture;
	public Action<Shop.ShopItem> eventCellClicked;
	Shop.ShopItem m_item;

	BoxCollider m_collider;

	void Awake() {
		// Takes the first BoxCollider among the children; SetColliderWidth later changes only its
		// x size.
		m_collider = GetComponentInChildren<BoxCollider>();

		m_button.onClick = OnCellClicked;

		// おまけ説明は一旦消す.
		m_omake.gameObject.SetActive(false);

		m_sale.SetActive(false);
	}

	public void SetColliderWidth( float width )
	{
		// size is a struct, so it is copied, changed and assigned back.
		var t = m_collider.size;
		t.x = width;
		m_collider.size = t;
	}

	/// <summary>
	/// セルにアイテムぶち込む.
	/// </summary>
	public void SetItem(Shop.ShopItem item)
	{
		m_item = item;
		m_label_price.text = item.price;
		// The title stays hidden unless the item-pack branch turns it on.
		m_title.gameObject.SetActive(false);

		// まとめて非表示にしたんだがw
		m_omake.SetActive(false);


		if( item.type == CpShopItemDef.NOAH_OFFER ){
			// g景画像となります.別タイプ登場.
			m_total_num.SetTagText(string.Empty);
			m_total_num.inspectorText = string.Empty;
			
			m_breakdown.text = string.Empty;
			
			// テクスチャは楽天限定ですが、そこしか使うところがない.
			m_texture.mainTexture = ResourceLoader.Load(ASSETBUNDLE_FILE_PATH + "shop_gem_free_img.png") as Texture2D;
			// This early return skips the limited-item message and the img_name texture for this
			// type.
			return;
		}

		// Paid and free counts are summed before formatting. For example, 100 paid and 20 free
		// give 120 inside the SHOP_GEM_UNIT format.
		string total_num = string.Format(Localization.Get("SHOP_GEM_UNIT"),SimFunc.GetResourcesStr(item.num_pay+item.num_free));

		if( item.type == CpShopItemDef.GEM ){

			string total = "<icon=font_gem_icon_24>"+total_num;
			m_total_num.SetTagText(total);
			m_total_num.inspectorText = total;
			
			// With the same numbers, the breakdown reads "(100+20" followed by the SHOP_OMAKE text
			// and ")".
			string breakdown = string.Format("({0}+{1}{2})",item.num_pay,item.num_free,Localization.Get("SHOP_OMAKE"));
			m_breakdown.text = breakdown;
			
			if( item.prizes != null && 0 < item.prizes.Length ) {
				m_omake.SetActive(true);
				
				// Only the first prize is shown, even when there are several.
				SvCpPrizepackData pack = item.prizes[0];
				
				m_omake_name.text = pack.prize_name;
				string tag = IconTagDef.Get_20(pack.prize_type, pack.prize_id);
				m_omake_num.SetTagText("+" +tag + pack.prize_num);
			}
		} else if(item.type == CpShopItemDef.ITEM_PACK)
		{
			m_breakdown.gameObject.SetActive(false);
			string total = string.Empty;
			int num = item.num_pay+item.num_free;
			if(0 < num)
			{
				total = "<icon=font_gem_icon_20>"+total_num;
			}
			
			if( item.prizes != null && 0 < item.prizes.Length ) {
				total += "\n<icon=font_item_itemset_icon_20>" + Localization.Get("SHOP_ITEMSET");
			}
			
			m_total_num.SetTagText(total);
			m_total_num.inspectorText = total;
			
			// The breakdown label is hidden, so the total is moved into its position.
			m_total_num.transform.localPosition = m_breakdown.transform.localPosition;
			
			if( item.type == CpShopItemDef.ITEM_PACK ) {
				m_title.gameObject.SetActive(true);
				m_title.text = item.name;
			}
		} else if(item.type == CpShopItemDef.OMAKE)
		{
			m_breakdown.gameObject.SetActive(false);
			string total = string.Empty;
			int num = item.num_pay+item.num_free;
			if(0 < num)
			{
				total += "<icon=font_gem_icon_24>"+total_num +"\n";
			}
			
			if( item.prizes != null && 0 < item.prizes.Length ) {
				SvCpPrizepackData pack = item.prizes[0];
				total +=  IconTagDef.Get_20(pack.prize_type, pack.prize_id) + string.Format(Localization.Get("SHOP_GEM_UNIT"), pack.prize_num);
				total += "\n";
			}
			
			// Each part ends with a newline, and this removes the trailing one. With no gems and
			// no prizes, total stays empty.
			total = total.TrimEnd('\n');
				
			m_total_num.SetTagText(total);
			m_total_num.inspectorText = total;
			
			m_total_num.transform.localPosition = m_breakdown.transform.localPosition;
			

		}
		else if(item.type == CpShopItemDef.SHOP_OFFER)
		{
			m_breakdown.text =string.Empty;
			m_total_num.SetTagText(string.Empty);
		}else if(item.type == CpShopItemDef.MONTHLY_CARD){
			m_breakdown.gameObject.SetActive(false);
			//item.num_payには、defineからgemの数をセットしているので無視
			string total = "<icon=font_item_itemset_icon_20>"+Localization.Get("SHOP_ITEMSET");
			
			m_total_num.SetTagText(total);
			m_total_num.inspectorText = total;
			
			m_total_num.transform.localPosition = m_breakdown.transform.localPosition;
			
			m_sale.SetActive(true);
			// The day count adds one to the whole days left. For example, 2 days and 5 hours
			// remaining show as 3.
			if(SingletonBase<InAppPurchaseControl>.Instance.GetMonthlyCardDeadLine > TimeManager.CurrentTime){
				string labelFormat = Localization.Get("SHOP_MONTHLYCARD_REMAINING_DAY");
				TimeSpan restSpan = TimeUtil.GetDateTime(SingletonBase<InAppPurchaseControl>.Instance.GetMonthlyCardDeadLine,true) - TimeUtil.Now;
				string label = string.Format(labelFormat,restSpan.Days+1);
				m_sale_label.text = label;
			}else{
				m_sale_label.text = Localization.Get("SHOP_MONTHLYCARD_TITLE");
			}
		}
		
		
		
		// A limited-item message replaces any sale text set above, including the monthly card
		// label.
		if(item.limited_item.message != string.Empty){
			m_sale.SetActive(true);
			m_sale_label.text = item.limited_item.message;
		}
		
		
		// テクスチャセット.
		m_texture.mainTexture = ResourceLoader.Load(ASSETBUNDLE_FILE_PATH + item.img_name + ".png") as Texture2D;
	}

	void OnCellClicked(GameObject go)
	{
		// The select sound plays only when a listener is set, so a cell with no listener is
		// silent.
		if(eventCellClicked != null)
		{
			SeManager.PlaySelect();
			eventCellClicked(m_item);
		}
	}
}
