/*
 * Fills a gauge and its amount label, both found by child name under a given parent. The child
 * named gauge takes a fill fraction, and the child named txt shows either one amount or
 * amount/total, each formatted by SimFunc.GetResourcesStr.
 */
using UnityEngine;

public class FleetGauge : MonoBehaviour {

	// ゲージびょうが
	private UISprite gauge_foreground;

	// 参照アマウント
	private UILabel amount_text;

	public void SetAmountGauge(GameObject gauge_parent, float amount_for)
	{
		gauge_foreground = gauge_parent.transform.FindChild("gauge").GetComponent<UISprite>();
		gauge_foreground.fillAmount = amount_for;
	}

	public void SetAmount(GameObject gauge_parent, int amount)
	{
		amount_text = gauge_parent.transform.FindChild("txt").GetComponent<UILabel>();
		amount_text.text = SimFunc.GetResourcesStr(amount);
	}

	public void SetAmount(GameObject gauge_parent, int amount, int total)
	{
		amount_text = gauge_parent.transform.FindChild("txt").GetComponent<UILabel>();
		amount_text.text = SimFunc.GetResourcesStr(amount) + "/" + SimFunc.GetResourcesStr(total);
	}
}
