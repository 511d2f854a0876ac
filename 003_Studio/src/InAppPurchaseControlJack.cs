/*
 * Android variant of the purchase controller. It creates the Java plugin on awake and wraps the
 * success path. After each completed purchase it looks up the bought product and reports price and
 * receipt data for tracking. It then trims the product list for one-off and limited items, extends
 * the monthly card deadline once it has lapsed, refreshes VIP data, and finally calls the public
 * purchaseSuccessDelegate field.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;


/// <summary>
/// In app purchase control jack.
/// </summary>
public class InAppPurchaseControlJack : InAppPurchaseControl
{
	/// <summary>
	/// InAppPurchaseControl.jack側での課金成功後の
	/// InAppPurchaseシーケンス中のコールバック
	/// </summary>
	public InAppPurchaseControl.SuccessDelegate purchaseSuccessDelegate;

	/// <summary>
	/// Ons the singleton awake.
	/// </summary>
	protected override void OnSingletonAwake()
	{
		AppPreference.SetIAPDef( "YOUR_GOOGLE_PLAY_LICENSE_KEY" );

		AndroidJavaClass pluginClass = new AndroidJavaClass( "jp.co.dorbetor.sgn.jack.InAppPurchase" );
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		pluginClass.CallStatic("Create");

		// The base setup still has to run, since it creates the transaction queue and list.
		base.OnSingletonAwake();

		// OnSuccessDelegate takes the base success slot and forwards to purchaseSuccessDelegate at
		// its end, so assigning PurchaseSuccessDelegate elsewhere would skip this bookkeeping.
		PurchaseSuccessDelegate = OnSuccessDelegate;
	}

	/// <summary>
	/// Raises the success delegate event.
	/// </summary>
	/// <param name="tinfo">Tinfo.</param>
	/// <param name="cp">Cp.</param>
	/// <param name="destination">Destination.</param>
	void OnSuccessDelegate ( InAppPurchase.TransactionInfo? tinfo, int cp, int destination )
	{
		List<ProductInfo> productList = new List<ProductInfo>();
		if ( InAppPurchaseControl.Instance != null )
		{
			InAppPurchaseControl.Instance.GetProductInfo( ref productList );
		}
		InAppPurchaseControl.ProductInfo product = null;

		foreach ( InAppPurchaseControl.ProductInfo p in productList )
		{
			if (p.productID == tinfo.Value.productID) {
				product = p;
				break;
			}
		}

		if ( 0 < productList.Count && product != null )
		{
			// Tracking is skipped when the store price is empty or a lone NUL character.
			if ( !string.IsNullOrEmpty( product.price ) && product.price != "\0" )
			{
				PartyTrackInitializer.SendPayment( product.name, product.price );

				System.Text.RegularExpressions.Regex r;
				string decimal_str;
				string currency;
				string receipt;

				string signedDataStr;
				string subReceiptStr;
				bool isSendGASeniorLog;;
				decimal useReceipt;
				string subReceiptJsonStr = string.Empty;
				LitJson.JsonData mRecJson;
				LitJson.JsonData mRecSubJson;

				r = new System.Text.RegularExpressions.Regex("[^0-9.]");
				decimal_str = product.price;
				decimal_str = r.Replace(decimal_str, string.Empty);

				r = new System.Text.RegularExpressions.Regex("[^A-Z]");
				currency = product.price;
				currency = r.Replace(currency, string.Empty);

				receipt = tinfo.Value.receipt;
				signedDataStr = string.Empty;
				subReceiptStr = string.Empty;
				isSendGASeniorLog = true;
				useReceipt = System.Convert.ToDecimal(decimal_str);
				currency = product.currency;
				mRecJson = null;
				// The receipt is JSON. Its data field is Base64-decoded into a second JSON object,
				// and tracking is sent only when that object has an orderId.
				mRecSubJson = LitJson.JsonMapper.ToObject(receipt);
				if(((IDictionary)mRecSubJson).Contains("data"))
				{
					subReceiptStr = mRecSubJson ["data"].ToString();
					subReceiptJsonStr = System.Text.Encoding.UTF8.GetString(
						System.Convert.FromBase64String(
						subReceiptStr));

					mRecJson = LitJson.JsonMapper.ToObject(subReceiptJsonStr);
					if(((IDictionary)mRecJson).Contains("orderId"))
					{
						isSendGASeniorLog = false;
					}
				}
				if(((IDictionary)mRecSubJson).Contains("signature"))
				{
					signedDataStr = mRecSubJson ["signature"].ToString();
				}

				// The tracked amount is amountMicros divided by 1,000,000; for example 4990000
				// gives 4.99, sent with product.currency.
				useReceipt = System.Convert.ToInt64(product.amountMicros)/1000000m;
				if (!isSendGASeniorLog)
				{
					signedDataStr = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(signedDataStr));
					GoAnalytics.TrackPurchase(
						product.productID,
						useReceipt,	//Purchaseit is $5.00 so it send 5.00 to GoAnalytics
						currency,	//JPY
						subReceiptJsonStr,	//receipt
						signedDataStr);
				
				}
			}

			InAppPurchase.ProductInfo info = new InAppPurchase.ProductInfo();
			InAppPurchaseControl.Instance.GetProductInfo( ref info, product.productID );

			// Prizes are dropped after purchase unless prizeAddType is 1; a first-only limited
			// item removes its whole group and clears badge 32.
			if ( product.prizes != null && 0 < product.prizes.Length && product.prizeAddType != 1 )
			{
				InAppPurchaseControl.Instance.RemoveProductOmake( product.productID );
			}

			if ( product.limitedItem != null && product.limitedItem.is_first_only == 1 )
			{
				InAppPurchaseControl.Instance.RemoveProduct( product.group_id );
				UserDataManager.InvalidateBadge( 32 );

			}

			if ( product.shopItemType == 3 && product.prizeAddType != 1 )
			{
				InAppPurchaseControl.Instance.RemoveProduct( product.productID );
			}

			// The deadline is moved forward only when it has already passed; an unexpired one is
			// left unchanged.
			if ( product.shopItemType == 5 &&
				m_monthlyCardDeadLine < TimeManager.CurrentTime )
			{
				m_monthlyCardDeadLine = TimeManager.CurrentTime + 2678400000L;
			}

			ConnectBase conn = new ConnectBase();
			conn.Request( GameGetGoVipDataRequest.Create(),
							 SimGoVipInfoWindow.CallbackUserVipData );

		}

		// Called even when the product was not found, so outside handlers always see the purchase.
		if ( purchaseSuccessDelegate != null )
		{
			purchaseSuccessDelegate( tinfo, cp, destination );
		}
	}
}
