/*
 * Reads product_id, currency_symbol and amount from a present's other_msg JSON and reports them as
 * a purchase through GoWrap. A null present or an empty message does nothing, and a missing key
 * leaves its value empty.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Reflection;
using GameDefine;
using caldeza;
using LitJson;
using Objs.OwnLand;

public class PresentTools {

	public static void GoPayPresentProc(SvPresent present)
	{
		if (present == null){
			return;
		}

		if (string.IsNullOrEmpty(present.other_msg)){
			return;
		}

        string product_id = string.Empty;
        string currency_symbol = string.Empty;
        string amount = string.Empty;

        JsonData jd = JsonMapper.ToObject(present.other_msg);
        if (jd.Keys.Contains("product_id"))
        {
            product_id = jd["product_id"].ToString();
        }
        if (jd.Keys.Contains("currency_symbol"))
        {
            currency_symbol = jd["currency_symbol"].ToString();
        }
        if (jd.Keys.Contains("amount"))
        {
            amount = jd["amount"].ToString();
        }

        Debug.Log(string.Format("{0}:{1}|{2}|{3}|{4}", MethodBase.GetCurrentMethod().Name, present.title, product_id, currency_symbol, amount));
		GoWrap.INSTANCE.trackPurchase(product_id, currency_symbol, Convert.ToDouble(amount));
	}
}
