/*
 * Runs the box gacha reset flow. Setup sets the title, wires the buttons and requests reset
 * preparation; the preparation callback fills in the message, the reset cost and a
 * before/arrow/after comparison table. Pressing reset checks the cost, asks for confirmation and
 * sends the reset request. On success, listeners receive the new pack, and a completion dialog
 * closes this window and opens the lineup window in the RESET_COMPLETED situation. Both requests
 * share m_Connector, which OnClosed aborts if it is still busy.
 */
using System;
using UnityEngine;

public class GachaBoxResetWindow : WindowContentBase
{
	[SerializeField]
	private UILabel m_label_message;

	[SerializeField]
	private UICustomLabel m_label_reset;

	[SerializeField]
	private UIButton m_button_reset;

	[SerializeField]
	private UIButton m_button_webview;

	[SerializeField]
	private UITable m_table;

	[SerializeField]
	private GameObject m_arrow_obj;

	[SerializeField]
	private GameObject m_weview_obj;

	private SvGachaPack m_pack;

	private ConnectBase m_Connector = new ConnectBase();

	/// <summary>
	/// Reset cost state, copied from the pack in SetContents; it is null until the preparation
	/// response arrives.
	/// </summary>
	private SvGachaBoxResetState m_state;

	private string m_message;

	private string m_webview_url;

	private Action<SvGachaPack> m_reset_completed;

	public GachaBoxResetWindow()
	{
	}

	private void CallbackGachaBoxReset(bool success, ServerWebResponse response)
	{
		// A failed request, or a window destroyed while waiting, ends here without notifying
		// listeners.
		if (!success)
		{
			return;
		}
		if (this == null)
		{
			return;
		}
		if (success)
		{
			GameGachaBoxResetResponse gameGachaBoxResetResponse = response as GameGachaBoxResetResponse;
			// Listeners are notified before the completion dialog opens; GachaBoxLineupWindow's
			// listener closes that window and forwards the pack.
			if (this.m_reset_completed != null)
			{
				this.m_reset_completed(gameGachaBoxResetResponse.pack);
			}
			this.OpenResetCompleteDialog(gameGachaBoxResetResponse.pack);
		}
	}

	private void CallbackGachaBoxResetPreparation(bool success, ServerWebResponse response)
	{
		if (this == null)
		{
			return;
		}
		if (success)
		{
			GameGachaBoxResetPreparationResponse gameGachaBoxResetPreparationResponse = response as GameGachaBoxResetPreparationResponse;
			this.SetContents(gameGachaBoxResetPreparationResponse);
		}
	}

	private void CloseResetComfirmDialog(WindowResponse.Reply reply)
	{
		// Only a YES reply plays the consume sound for m_state's item category and sends the reset
		// request.
		if (reply == WindowResponse.Reply.YES)
		{
			ResourceConsumeManager.PlayConsumeSe(this.m_state.item_category);
			this.RequestGachaBoxReset();
		}
	}

	public static GachaBoxResetWindow Create(SvGachaPack pack)
	{
		GachaBoxResetWindow gachaBoxResetWindow = WindowBase.Create<GachaBoxResetWindow>("Assets/Resources/Prefabs/Interfaces/Gacha/box_gacha_reset_window.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, null);
		gachaBoxResetWindow.Setup(pack);
		gachaBoxResetWindow.Open();
		return gachaBoxResetWindow;
	}

	protected override void Awake()
	{
		base.Awake();
		// Labels start blank and the reset button hidden until SetContents fills them from the
		// preparation response.
		this.m_label_message.text = string.Empty;
		this.m_label_reset.text = string.Empty;
		this.m_button_reset.gameObject.SetActive(false);
	}

	protected override void OnClosed()
	{
		// A request still in flight is aborted before the window is destroyed.
		if (this.m_Connector.IsConnecting)
		{
			this.m_Connector.Abort();
		}
		base.OnClosed();
		base.DestroyWindow();
	}

	protected override void OnOpend()
	{
		base.OnOpend();
	}

	private void OnClick_Reset(GameObject go)
	{
		// A null cost state or item category 0 needs no resource check. A category that converts
		// to a consume type goes through the resource consume instruction, and confirmation opens
		// only if that reports success. Any other category checks the owned item count: owning
		// none, or e.g. owning 2 when 3 are needed, opens the shortage dialog.
		if (this.m_state == null)
		{
			this.OpenResetComfirmDialog();
		}
		else if (this.m_state.item_category == 0)
		{
			this.OpenResetComfirmDialog();
		}
		else
		{
			int itemCategory = this.m_state.item_category;
			int itemId = this.m_state.item_id;
			int itemNum = this.m_state.item_num;
			if (ResourceConsumeManager.CanConvertConsumeTypeFromItemDef(itemCategory))
			{
				// Clears the static s_play_se flag before the instruction; the consume sound is
				// played later by CloseResetComfirmDialog on YES.
				ResourceConsumeOption.s_play_se = false;
				ConsumeType consumeType = ResourceConsumeManager.ConvertConsumeTypeFromItemDef(itemCategory);
				ResourceConsumeManager.PlayInstruction(consumeType, itemNum, (bool success) => {
					if (success)
					{
						this.OpenResetComfirmDialog();
					}
				}, null);
			}
			else
			{
				SvItemData itemData = UserDataManager.GetItemData(itemCategory, itemId);
				if (itemData == null || itemData.num < itemNum)
				{
					DialogMessage.Open(DIALOG_KIND.GACHA_BOX_RESET_ITEM_SHORTAGE, null, null);
				}
				else
				{
					this.OpenResetComfirmDialog();
				}
			}
		}
	}

	private void OpenResetCompleteDialog(SvGachaPack pack)
	{
		// Any reply closes this window and opens a fresh lineup window for the reset pack.
		DialogMessage.Open(DIALOG_KIND.GACHA_BOX_RESET_COMPLETE, null, (WindowResponse.Reply replay) => {
			base.Close();
			GachaBoxLineupWindow.Create(pack, GachaBoxLineupWindow.Situation.RESET_COMPLETED, null);
		});
	}

	private void OpenResetComfirmDialog()
	{
		SeManager.PlaySelect();
		DialogBase.SetContextFormatStrings(new string[] { this.m_message });
		DialogMessage.Open(DIALOG_KIND.GACHA_BOX_RESET_CONFIRMATION, null, new Action<WindowResponse.Reply>(this.CloseResetComfirmDialog));
	}

	private void OnClick_WebView(GameObject go)
	{
		InfoWindow.Open(null, string.Concat(NetworkContext.bannerWebURL, this.m_webview_url));
	}

	private void RequestGachaBoxReset()
	{
		this.m_Connector.Request(GameGachaBoxResetRequest.Create(this.m_pack.id), new Action<bool, ServerWebResponse>(this.CallbackGachaBoxReset), false, true, null, null);
	}

	private void RequestGachaBoxResetPreparation()
	{
		this.m_Connector.Request(GameGachaBoxResetPreparationRequest.Create(this.m_pack.id), new Action<bool, ServerWebResponse>(this.CallbackGachaBoxResetPreparation), false, true, null, null);
	}

	public event Action<SvGachaPack> eventResetCompleted
	{
		add
		{
			this.m_reset_completed += value;
		}
		remove
		{
			this.m_reset_completed -= value;
		}
	}

	private void SetContents(GameGachaBoxResetPreparationResponse resp)
	{
		this.m_message = resp.message;
		this.m_webview_url = resp.webview_url;
		this.m_state = this.m_pack.box_gacha.reset_state;
		this.m_label_message.text = this.m_message;
		this.m_button_webview.gameObject.SetActive(!string.IsNullOrEmpty(this.m_webview_url));
		this.SetResetButtonText(this.m_state);
		// num numbers the table children consecutively. For example, two shown before cells get 00
		// and 01, the arrow 02, two after cells 03 and 04, and the web view entry 05.
		int num = 0;
		GachaBoxLineupCell.GachaLineupPerSubBox[] gachaLineupPerSubBox = GachaBoxLineupCell.GetGachaLineupPerSubBox(resp.before_box_gacha, resp.before);
		GachaBoxLineupCell.GachaLineupPerSubBox[] gachaLineupPerSubBox1 = GachaBoxLineupCell.GetGachaLineupPerSubBox(resp.after_box_gacha, resp.after);
		// A before cell is shown only when its sub-box has entries and an after sub-box exists at
		// the same index. The after loop mirrors this, so indices beyond the shorter list are left
		// out.
		for (int i = 0; i < gachaLineupPerSubBox.Length; i++)
		{
			if (gachaLineupPerSubBox[i].GachaLineup.Count >= 1)
			{
				if (i < gachaLineupPerSubBox1.Length)
				{
					string str = string.Format(Localization.Get("GACHA_BOX_RESET_CELL_TITLE_BEFORE"), gachaLineupPerSubBox[i].Title);
					GachaBoxLineupCell gachaBoxLineupCell = GachaBoxLineupCell.Create(gachaLineupPerSubBox[i].GachaLineup.ToArray(), str);
					gachaBoxLineupCell.SetParent(this.m_table.transform);
					this.SetTableChildOrder(gachaBoxLineupCell.gameObject, num++);
				}
			}
		}
		this.SetTableChildOrder(this.m_arrow_obj, num++);
		for (int j = 0; j < gachaLineupPerSubBox1.Length; j++)
		{
			if (gachaLineupPerSubBox1[j].GachaLineup.Count >= 1)
			{
				if (j < gachaLineupPerSubBox.Length)
				{
					string str1 = string.Format(Localization.Get("GACHA_BOX_RESET_CELL_TITLE_AFTER"), gachaLineupPerSubBox1[j].Title);
					GachaBoxLineupCell gachaBoxLineupCell1 = GachaBoxLineupCell.Create(gachaLineupPerSubBox1[j].GachaLineup.ToArray(), str1);
					gachaBoxLineupCell1.SetParent(this.m_table.transform);
					gachaBoxLineupCell1.SetSpriteName("user_name_input_window");
					this.SetTableChildOrder(gachaBoxLineupCell1.gameObject, num++);
				}
			}
		}
		// The web view entry is always ordered last and activated here. Its button's visibility
		// was already set from the URL above.
		this.SetTableChildOrder(this.m_weview_obj, num++);
		this.m_table.Reposition();
	}

	private void SetResetButtonText(SvGachaBoxResetState state)
	{
		this.m_button_reset.gameObject.SetActive(true);
		string str = Localization.Get("GACHA_BOX_RESET_DIALOG_RESET");
		if (state != null)
		{
			// A positive item category adds a second line with the item icon tag and the formatted
			// amount.
			if (state.item_category > 0)
			{
				str = string.Concat(new string[] { str, "\n", IconTagDef.Get_32(this.m_state.item_category, this.m_state.item_id), SimFunc.GetResourcesStr(this.m_state.item_num) });
			}
		}
		this.m_label_reset.SetTagText(str);
	}

	/// <summary>
	/// Adds a two-digit order prefix, as the lineup window does, and also activates the object so
	/// placeholders such as the arrow appear.
	/// </summary>
	private void SetTableChildOrder(GameObject go, int order)
	{
		go.name = string.Format("{0:00}_{1}", order, go.name);
		go.SetActive(true);
	}

	public void Setup(SvGachaPack pack)
	{
		this.m_pack = pack;
		this.SetTitle(Localization.Get("GACHA_BOX_RESET_DIALOG_TITLE"));
		UIEventListener.Get(this.m_button_webview.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClick_WebView);
		UIEventListener.Get(this.m_button_reset.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClick_Reset);
		this.RequestGachaBoxResetPreparation();
	}
}
