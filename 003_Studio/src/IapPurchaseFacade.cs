/*
 * Wraps one in-app purchase so that callers only supply a product id, a bool callback and an
 * optional offer item uid. The constructor stores these and starts the purchase at once.
 * ProcessBuy attaches this instance's handlers to the shared InAppPurchaseControl singleton and
 * then calls SelectProduct. When the singleton asks for age confirmation, RedistAge opens the age
 * window and, on acceptance, runs ProcessBuy again. Success reports true and failure reports
 * false; failure also shows a dialog, and for two error codes CloseProduct strips bonus and
 * limited entries from the product list once that dialog closes.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 外から課金処理呼び出ししやすい用の形成のえっくすばーと.
/// </summary>
public class IapPurchaseFacade
{
	/// <summary>
	/// Invoked with true from PurchaseSuccess and with false from PurchaseFailed; the null checks
	/// there allow a null callback.
	/// </summary>
	private Action<bool> eventResponse;
	string product_id;
	/// <summary>
	/// Defaults to -1 when the caller gives no offer item, and is passed unchanged to SelectProduct
	/// on every attempt.
	/// </summary>
	long offer_item_uid;

	public IapPurchaseFacade( string product_id, Action<bool> eventResponse, long offer_item_uid = -1 )
	{
		this.eventResponse += eventResponse;
		this.product_id = product_id;
		this.offer_item_uid = offer_item_uid;
		// The purchase starts inside the constructor, so creating the object is the whole call
		// sequence.
		ProcessBuy( product_id );
	}

	void ProcessBuy( string product_id  )
	{
		// The handlers are assigned with "=", not added, so each ProcessBuy replaces whatever an
		// earlier facade registered on the singleton.
		SingletonBase<InAppPurchaseControl>.Instance.PurchaseRedistAgeDelegate =this.RedistAge;

		var thiz = (InAppPurchaseControlJack)SingletonBase<InAppPurchaseControl>.Instance;
		thiz.purchaseSuccessDelegate = this.PurchaseSuccess;
		thiz.PurchaseFailureDelegate = this.PurchaseFailed;
		// Set to null so that no confirmation handler from an earlier caller stays attached during
		// this purchase.
		thiz.ConfirmPurchaseDelegate = null;

		SingletonBase<InAppPurchaseControl>.Instance.SelectProduct(
			product_id,
			this.offer_item_uid
			);
	}

	// 課金年齢認証アドレス.
	private void RedistAge(InAppPurchaseControl.RedistAgeAcceptDelegate accept,InAppPurchaseControl.RedistAgeDenyDelegate deny)
	{
		RedistAgeWindow.Open(
			(rep, year, month) => {
			
				if( rep == WindowResponse.Reply.Affirmative ) {
					accept( year, month, (success, res) => {
						// The accept result is not inspected here; the purchase simply restarts
						// with the stored product id, which re-registers the handlers and calls
						// SelectProduct again.
						ProcessBuy( this.product_id );
					}
						);
				} else {
					// A negative reply declines the age check through the singleton's deny
					// callback, and this facade does not retry.
					deny();
				}
			});
	}


	// 課金成功.
	private void PurchaseSuccess(InAppPurchase.TransactionInfo? tinfo, int cp, int destination)
	{
		if (eventResponse != null) {
			eventResponse(true);
		}
	}

	// 課金失敗.
	private void PurchaseFailed( InAppPurchase.TransactionInfo? tinfo, int error_code, Exception exception )
	{
		if (eventResponse != null) {
			eventResponse(false);
		}

		// Only codes 3000 and 3001 show the exception's message, and closing that dialog runs
		// CloseProduct. Every other code shows the SHOP_PURCHASE_UNCOMPLETE dialog and leaves the
		// product list as it is.
		if (error_code == 3000 || error_code == 3001) { // 購入時にエラー
			//自動翻訳なので、エラーメッセージ出力
			DialogMessage.Open(
				DialogBase.Type.Confirm,
				exception.Message,
				Localization.Get("GOPAY_PURCHASE_TITLE"),
				Localization.Get("DIALOG_BUTTON_OK"),
				string.Empty,
				null,
				rep => {
				CloseProduct(tinfo);
			}
				);
		} else {
			// 成功はしたが想定外のエラーが返った場合、再度課金を促すダイアログ表示
			DialogMessage.Open(
				DIALOG_KIND.SHOP_PURCHASE_UNCOMPLETE,
				null,null
				);
		}
	}

	/// <summary>課金条件に依存する情報の除去.</summary>
	void CloseProduct(InAppPurchase.TransactionInfo? tinfo)
	{
		// The list starts empty, so when the singleton is null the search loop below matches
		// nothing.
		List<InAppPurchaseControl.ProductInfo> list = new List<InAppPurchaseControl.ProductInfo>();
		
		// nullに備えて参照をR_H_C_O_K
		if(SingletonBase<InAppPurchaseControl>.Instance!=null){
			SingletonBase<InAppPurchaseControl>.Instance.GetProductInfo(ref list);
		}
		
		InAppPurchaseControl.ProductInfo omake = null;
		
		// The first product whose productID equals the transaction's is taken, and any later
		// entries with the same id are ignored.
		foreach( var o in list ) {
			if( o.productID == tinfo.Value.productID ) {
				omake = o;
				break;
			}
		}

		// おまけ除外.
		if( omake.prizes != null && 0 < omake.prizes.Length && omake.prizeAddType != 1 ) {
			// The bonus entry is removed only when the product has at least one prize and
			// prizeAddType is not 1.
			SingletonBase<InAppPurchaseControl>.Instance.RemoveProductOmake(omake.productID);
		}
		
		// 限定商品を除外.
		if( omake.limitedItem != null && omake.limitedItem.is_first_only == 1 ) {
			// 購入判定は、アプリ一時起動中だけ保持するシーケンスであった.
			SingletonBase<InAppPurchaseControl>.Instance.RemoveProduct(omake.group_id);
			
			// これはたぶんここに配置が正しくないと思われます.
			// 購入によって外されるのはおまけリストの情報.
			// あくまで購入を検知するのは購入結果.そして次の転送でshop_dataが取得要求.
			
			// これよりshopリストバリデートは確実に後になります.
			UserDataManager.InvalidateBadge(32);
		}

		// Type 3 entries are removed by productID unless prizeAddType is 1, whereas the
		// limited-item branch above removes by group_id.
		if(omake.shopItemType == 3 && omake.prizeAddType != 1){
			SingletonBase<InAppPurchaseControl>.Instance.RemoveProduct(omake.productID);
		}
		
		if(omake.shopItemType == 5 /* 楽天wall free_gem*/) {

			// ラインナップのみ除去.
			SingletonBase<InAppPurchaseControl>.Instance.RemoveProduct(omake.productID);
		}
	}
}
