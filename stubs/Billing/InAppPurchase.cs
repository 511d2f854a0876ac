// Stand-in for the store billing plugin (InAppPurchase: the app store's in-app purchase API).
// No store is reached: products are listed as the game adds them, and every purchase answers
// unpaid (FailedMessage) unless a test's own call, PayNextPurchase, pays the next one.
// Like the plugin, it reports to the game object named in Create through Unity messages.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class InAppPurchase
{
	public struct ProductInfo
	{
		public bool valid;
		public string productID;
		public string price;
		public string currency;
		public string amountMicros;
		public double price_num;
	}

	public struct TransactionInfo
	{
		public string transactionID;
		public string productID;
		public string receipt;
	}

	static string listener;
	static readonly List<string> requested = new List<string>();
	static readonly Dictionary<string, ProductInfo> products = new Dictionary<string, ProductInfo>();
	static readonly List<TransactionInfo> transactions = new List<TransactionInfo>();
	static bool downloaded;
	static bool payNext;
	static int serial;

	/// <summary>
	/// Test use only: the next purchase is paid, as if the user completed it in the store.
	/// </summary>
	public static void PayNextPurchase()
	{
		payNext = true;
	}

	public static void Create(string callbackObjectName)
	{
		listener = callbackObjectName;
		requested.Clear();
		products.Clear();
		downloaded = false;
	}

	public static void Destroy()
	{
		listener = null;
		requested.Clear();
		products.Clear();
		downloaded = false;
	}

	public static void AddProductID(string productID)
	{
		if (!requested.Contains(productID))
		{
			requested.Add(productID);
		}
	}

	/// <summary>
	/// The store answers the product query with the product list (UpdateProductListMessage).
	/// </summary>
	public static void RequestProductsData()
	{
		var sb = new StringBuilder("[");
		for (int i = 0; i < requested.Count; ++i)
		{
			sb.Append(i == 0 ? "" : ",").Append("{\"productId\":\"").Append(requested[i]).Append("\"}");
		}
		sb.Append("]");
		Send("UpdateProductListMessage", Uri.EscapeDataString(sb.ToString()));
	}

	/// <summary>
	/// Reads the product list the store sent: each listed product is valid; the stand-in has no prices.
	/// </summary>
	public static void UpdateProductList(string list)
	{
		products.Clear();
		var data = LitJson.JsonMapper.ToObject(list);
		for (int i = 0; i < data.Count; ++i)
		{
			var p = new ProductInfo();
			p.valid = true;
			p.productID = data[i]["productId"].ToString();
			p.price = string.Empty;
			p.currency = string.Empty;
			p.amountMicros = "0";
			products[p.productID] = p;
		}
		downloaded = true;
	}

	public static bool IsProductsDownloaded()
	{
		return downloaded;
	}

	public static void GetProductInfo(string productID, ref ProductInfo info)
	{
		ProductInfo p;
		if (products.TryGetValue(productID, out p))
		{
			info = p;
		}
		else
		{
			info.valid = false;
		}
	}

	public static bool CanMakePayments()
	{
		return listener != null;
	}

	/// <summary>
	/// Starts a purchase in the store. Unpaid, the store reports it failed; paid (PayNextPurchase),
	/// it reports it purchased with a receipt.
	/// </summary>
	public static bool SelectProduct(string productID, string uniqID)
	{
		if (listener == null || !products.ContainsKey(productID))
		{
			return false;
		}
		var t = new TransactionInfo();
		t.transactionID = "standin." + (++serial);
		t.productID = productID;
		bool paid = payNext;
		payNext = false;
		if (paid)
		{
			string order = "{\"orderId\":\"" + t.transactionID + "\",\"productId\":\"" + productID + "\",\"developerPayload\":\"" + uniqID + "\"}";
			t.receipt = "{\"data\":\"" + Convert.ToBase64String(Encoding.UTF8.GetBytes(order)) + "\",\"signature\":\"\"}";
		}
		else
		{
			t.receipt = string.Empty;
		}
		transactions.Add(t);
		Send(paid ? "PurchasedMessage" : "FailedMessage", t.transactionID);
		return true;
	}

	public static uint GetTransactionNum()
	{
		return (uint)transactions.Count;
	}

	public static string GetTransactionID(int index)
	{
		return (index < transactions.Count ? transactions[index].transactionID : null);
	}

	public static bool GetTransactionInfo(string transactionID, ref TransactionInfo info)
	{
		int i = transactions.FindIndex(t => t.transactionID == transactionID);
		if (i < 0)
		{
			return false;
		}
		info = transactions[i];
		return true;
	}

	public static bool FinishTransaction(string transactionID)
	{
		return transactions.RemoveAll(t => t.transactionID == transactionID) > 0;
	}

	static void Send(string method, string arg)
	{
		GameObject go = (listener != null ? GameObject.Find(listener) : null);
		if (go != null)
		{
			go.SendMessage(method, arg);
		}
	}
}
