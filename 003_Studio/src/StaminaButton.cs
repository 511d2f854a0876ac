/*
 * Opens the stamina recovery dialog when the button is clicked and carries out the chosen
 * recovery: either a gem purchase of the full-refill product or the use of one stamina potion.
 * Awake wires the click handler and then disables the component; clicks still arrive through the
 * listener.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaminaButton : MonoBehaviour
{
	#region Fields
	/// <summary>
	/// 受信キャンセル用コールバック
	/// </summary>
	[SerializeField]
	private UIEventListener m_button;  //!< ダイアログコールバック

	/// <summary>
	/// 回復量
	/// </summary>
	private int m_fill_cp;

	/// <summary>
	/// 回復したときのID
	/// </summary>
	private int m_stamina_gem_full_id;
	private CpConsume m_cp_consumer;

	/// <summary>
	/// コネクト管理.
	/// </summary>
	protected ConnectBase m_connecting = null;
	#endregion
	
	#region Public_Method
	private void Awake()
	{
		if (null != m_button)
		{
			m_button.onClick = (GameObject go) =>
			{
				// Clicks do nothing during the tutorial.
				if (TutorialManager.IsTutorial)
				{
					return;
				}
				SvShopProduct[] list = BaseDataManager.GetBaseData().shopProductList;
				// The refill product is the shop entry whose item has category 19 and id 0. Its
				// product id and gem price are kept for the purchase made after the dialog closes.
				SvShopProduct data = System.Array.Find(list, a => a.item.category == 19 && a.item.id == 0);
				m_stamina_gem_full_id = data.product_id;
				m_fill_cp = data.req_gem;

				StaminaRecoveryDialog.Open(m_fill_cp, null, true, false, false, (StaminaRecoveryDialog.Reply reply) => this.OnDialogClosed(reply));
			};
		}

		this.enabled = false;
	}
	#endregion

	#region Private_Method
	private void OnDialogClosed(StaminaRecoveryDialog.Reply rep)
	{
		if (rep == StaminaRecoveryDialog.Reply.UseCp)
		{
			m_cp_consumer = new CpConsume();
			// The purchase request carries the current stamina discount campaign id, and the
			// amount consumed is the gem price after that campaign's discount. The analytics event
			// records the undiscounted price and is sent only on success.
			m_cp_consumer.SetConnection(GamePurchaseProductRequest.Create(m_stamina_gem_full_id, CampaignUtil.GetCampaignID(CampaignTypeDef.STAMINA_DISCOUNT_RATE)), null, true);
			m_cp_consumer.Consume(CampaignUtil.GetCost(m_fill_cp, CampaignTypeDef.STAMINA_DISCOUNT_RATE, 0,0,0), (b) =>
				{
					if (b)
					{
						Dictionary<string, object> param = new Dictionary<string, object>();
						param.Add("category", "Gem_Spend");
						param.Add("value", m_fill_cp);
						GoAnalytics.TrackEvent("Refill_stamina", new object[]{ param });
					}
				});
		}
		else if (rep == StaminaRecoveryDialog.Reply.UsePotion)
		{
			SvItemData stamina_potion = UserDataManager.GetItemData((int)ServerItem.IdType.STAMINA_POTION, 0);
			// The potion request is sent only when the user holds at least one potion, and the
			// cached count is lowered in the response callback.
			if (stamina_potion != null && stamina_potion.num > 0)
			{
				this.m_connecting = new ConnectBase();
				this.m_connecting.Request(
					GameUseItemRequest.Create( (int)ServerItem.IdType.STAMINA_POTION, 0, 1),
					(bool success, ServerWebResponse res) =>
					{
						stamina_potion.num--;
					});
			}
		}
	}

	/// <summary>
	/// 削除時の処理.
	/// </summary>
	private void OnDestroy()
	{
		// A request still in flight when the button is destroyed is aborted.
		if( m_connecting != null && m_connecting.IsConnecting )
		{
			m_connecting.Abort();
		}
	}
	#endregion
}
