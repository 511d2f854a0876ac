/*
 * Builds a recovery dialog for one of three resources (PvP cost, GA cost or stamina) and reports
 * the player's choice through a callback. Open creates the window from a prefab, stores the two
 * callbacks, fills the dialog with Set and then opens it. Set uses the flags to pick the title,
 * the message, the campaign label and the potion item, and it disables the potion button when the
 * player has none of that item. Each button plays a sound, closes the window and passes a Reply to
 * m_closed. OnUpdate rebuilds the message every frame, and OnClosed destroys the window.
 */
using UnityEngine;
using System;

public class StaminaRecoveryDialog : WindowContentBase {
	public UICustomLabel m_text;
	public UIEventListener m_cancel_button;
	public UIEventListener m_cp_button;
	public UIEventListener m_potion_button;
	public UICustomLabel m_cancel_button_text;
	public UICustomLabel m_cp_button_text;
	public UICustomLabel m_potion_button_text;
	public CampaignPartsPercent m_campain_stamina;
	public CampaignPartsPercent m_campain_pvpcost;
	public CampaignPartsPercent m_campain_gacost;

	public enum Reply
	{
		Cancel,
		UseCp,
		UsePotion,
	}

	public System.Action m_opened;
	public System.Action<StaminaRecoveryDialog.Reply> m_closed;

	/// <summary>
	/// These flags are kept so that OnUpdate picks the same message branch that Set chose.
	/// </summary>
	private bool m_is_pvp = false;
	private bool m_is_ga = false;


	/// <summary>
	/// When is_pvp is true it wins over is_ga, so both set means PvP. only_recover changes only the
	/// title, not the message or the buttons.
	/// </summary>
	public void Set(int cp_cost, bool only_recover, bool is_pvp, bool is_ga)
	{
		m_is_pvp = is_pvp;
		m_is_ga = is_ga;
		if (only_recover) {
			// カンパニーパーツで回復するだけ
			m_window.TitleText = Localization.Get("DIALOG_RECOVER_STAMINA_TITLE");
		} else {
			// pvpcost不足
			if (is_pvp) {
				m_window.TitleText = Localization.Get ("DIALOG_LESS_PVPCOST_TITLE");
			// gacost不足
			} else if (is_ga) {
				m_window.TitleText = Localization.Get ("DIALOG_LESS_GACOST_TITLE");
			// スタミナ不足
			} else {
				m_window.TitleText = Localization.Get ("DIALOG_LESS_STAMINA_TITLE");
			}
		}

		SvItemData item_data = null;
		int item_num = 0;
		// size stays 0 and is passed unchanged to IconTagDef.Get_32 in every branch.
		int size = 0;

		// 不足メッセージ
		if (is_pvp) {
			m_text.SetTagText (Localization.Get ("DIALOG_LESS_PVPCOST_CONTEXT") + "\n" + StaminaManager.s_bp_remain_text);
			// The format string puts a {0} slot after the gem icon tag, and cp_cost is passed with
			// it to fill that slot.
			m_campain_pvpcost.SetNumber (Localization.Get ("DIALOG_LESS_STAMINA_BUTTON_USE_CP") + "\n<icon=font_gem_icon_32>{0}", cp_cost);
			m_campain_pvpcost.gameObject.SetActive (true);
			m_campain_stamina.gameObject.SetActive (false);
			m_campain_gacost.gameObject.SetActive (false);

			item_data = UserDataManager.GetItemData (eItemType.EL_PVP_COST_POTION, 0);
			string icon_t = IconTagDef.Get_32 (eItemType.EL_PVP_COST_POTION, size);
			// If the user has no item record, item_num stays 0, so the label ends in 0 and the
			// potion button is disabled further down.
			if (item_data != null) {
				item_num = item_data.num;
			}
			m_potion_button_text.SetTagText (Localization.Get ("DIALOG_LESS_STAMINA_BUTTON_USE_POTION") + "\n" + icon_t + item_num);
		} else if (is_ga) {
			m_text.SetTagText (Localization.Get ("DIALOG_LESS_GACOST_CONTEXT") + "\n" + StaminaManager.s_gap_remain_text);
			m_campain_gacost.SetNumber (Localization.Get ("DIALOG_LESS_STAMINA_BUTTON_USE_CP") + "\n<icon=font_gem_icon_32>{0}", cp_cost);
			m_campain_pvpcost.gameObject.SetActive (false);
			m_campain_stamina.gameObject.SetActive (false);
			m_campain_gacost.gameObject.SetActive (true);

			item_data = UserDataManager.GetItemData (eItemType.EL_GA_COST_POTION, 0);
			string icon_t = IconTagDef.Get_32 (eItemType.EL_GA_COST_POTION, size);
			if (item_data != null) {
				item_num = item_data.num;
			}
			m_potion_button_text.SetTagText (Localization.Get ("DIALOG_LESS_STAMINA_BUTTON_USE_POTION") + "\n" + icon_t + item_num);
		} else {
			m_text.SetTagText (Localization.Get ("DIALOG_LESS_STAMINA_CONTEXT") + "\n" + StaminaManager.s_stamina_remain_text);
			m_campain_stamina.SetNumber (Localization.Get ("DIALOG_LESS_STAMINA_BUTTON_USE_CP") + "\n<icon=font_gem_icon_32>{0}", cp_cost);
			m_campain_pvpcost.gameObject.SetActive (false);
			m_campain_stamina.gameObject.SetActive (true);
			m_campain_gacost.gameObject.SetActive (false);

			item_data = UserDataManager.GetItemData (eItemType.EL_STAMINA_POTION, 0);
			string icon_t = IconTagDef.Get_32 (eItemType.EL_STAMINA_POTION, size);
			if (item_data != null) {
				item_num = item_data.num;
			}
			m_potion_button_text.SetTagText (Localization.Get ("DIALOG_LESS_STAMINA_BUTTON_USE_POTION") + "\n" + icon_t + item_num);
		}

		m_cancel_button_text.SetTagText (Localization.Get ("DIALOG_LESS_STAMINA_BUTTON_CANCEL"));
		m_cancel_button.onClick += OnClickCancel;
		m_cp_button.onClick += OnClickUseCP;

		// The potion handler is attached only when the count is positive. With 3 potions the click
		// is wired up, and with 0 the UIButton is disabled instead.
		if (item_num > 0) {
			m_potion_button.onClick += OnClickUsePotion;
		} else {
			m_potion_button.gameObject.GetComponent<UIButton>().isEnabled = false;
		}
	}

	/**
	 * 毎フレーム呼ばれる
	 */
	protected override void OnUpdate ()
	{
		// The remaining-time text is read again from StaminaManager every frame, so the message
		// tracks changes while the dialog is open.
		if (m_is_pvp) {
			m_text.SetTagText (Localization.Get ("DIALOG_LESS_PVPCOST_CONTEXT") + "\n" + StaminaManager.s_bp_remain_text);
		} else if (m_is_ga) {
			m_text.SetTagText (Localization.Get ("DIALOG_LESS_GACOST_CONTEXT") + "\n" + StaminaManager.s_gap_remain_text);
		} else {
			m_text.SetTagText (Localization.Get ("DIALOG_LESS_STAMINA_CONTEXT") + "\n" + StaminaManager.s_stamina_remain_text);
		}
		base.OnUpdate ();
	}

	/// <summary>
	/// Each click handler closes the window first and then invokes m_closed with its Reply, which
	/// lets the caller react after the close has begun.
	/// </summary>
	private void OnClickCancel(GameObject go)
	{
		SeManager.PlayCancel ();	// キャンセルSE
		Close ();
		m_closed (Reply.Cancel);
	}

	private void OnClickUseCP(GameObject go)
	{
		SeManager.PlaySelect ();	// 決定音
		Close ();
		m_closed (Reply.UseCp);
	}

	private void OnClickUsePotion(GameObject go)
	{
		SeManager.PlaySelect ();	// 決定音
		Close ();
		m_closed (Reply.UsePotion);
	}

		
	protected override void OnOpend ()
	{
		base.OnOpend ();
		// m_opened is optional, so it is invoked only when it is set.
		if (m_opened != null) {
			m_opened ();
		}
	}

	protected override void OnClosed ()
	{
		base.OnClosed ();
		// The window is destroyed once it has closed, so every call to Open builds a new instance.
		DestroyWindow ();
	}

	public static StaminaRecoveryDialog Open(int cp_cost, System.Action opened, bool only_recover, bool is_pvp, bool is_ga, System.Action<StaminaRecoveryDialog.Reply> closed)
	{
        string file_path = "Assets/Resources/Prefabs/Interfaces/Common/stamina_recovery_dialog.prefab";
        StaminaRecoveryDialog wnd = WindowBase.Create<StaminaRecoveryDialog>(file_path, PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, "dialog_stamina_recovery");
		// Both callbacks are stored before Set and Open run, so OnOpend can already see m_opened.
		wnd.m_opened = opened;
		wnd.m_closed = closed;
		wnd.Set(cp_cost, only_recover, is_pvp, is_ga);
		wnd.Open ();
		return wnd;
	}

}
