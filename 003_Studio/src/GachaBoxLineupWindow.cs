/*
 * Shows a box gacha's contents in a dialog. Create loads the window, and Set fills the title,
 * explanation, reset button and a table of per-sub-box lineup cells; then the window opens and
 * OnOpend repositions the table. Table children get a two-digit order prefix, so cells come first,
 * then the message info, then the web view link. Pressing reset opens a GachaBoxResetWindow. When
 * that window reports completion, this window closes and forwards the new pack to its own
 * eventResetCompleted listeners.
 */
using System;
using UnityEngine;

public class GachaBoxLineupWindow : WindowContentBase
{
	[SerializeField]
	private UIEventListener reset_button;

	[SerializeField]
	private UIEventListener webview_button;

	[SerializeField]
	private UILabel explanation;

	[SerializeField]
	private GameObject webview_obj;

	public UITable table;

	private SvGachaPack gacha_pack;

	/// <summary>
	/// Backing delegate for eventResetCompleted; OnResetCompleted does nothing while it is empty.
	/// </summary>
	private Action<SvGachaPack> reset_completed;

	public GachaBoxLineupWindow()
	{
	}

	private void OnClick_Reset(GameObject go)
	{
		GachaBoxResetWindow gachaBoxResetWindow = GachaBoxResetWindow.Create(this.gacha_pack);
		gachaBoxResetWindow.eventResetCompleted += new Action<SvGachaPack>(this.OnResetCompleted);
	}

	private void OnClick_WebView(GameObject go)
	{
		InfoWindow.Open(null, string.Concat(NetworkContext.bannerWebURL, this.gacha_pack.box_gacha.webview_url));
	}

	private void OnResetCompleted(SvGachaPack pack)
	{
		// The window closes only when someone is listening, so without a listener it stays open
		// after a reset. The Unity null check skips Close on an already destroyed window.
		if (this.reset_completed != null)
		{
			if (this != null)
			{
				base.Close();
			}
			this.reset_completed(pack);
		}
	}

	public static GachaBoxLineupWindow Create(SvGachaPack pack, GachaBoxLineupWindow.Situation situation = GachaBoxLineupWindow.Situation.NORMAL, string explanation = null)
	{
		GachaBoxLineupWindow gachaBoxLineupWindow = WindowBase.Create<GachaBoxLineupWindow>("Assets/Resources/Prefabs/Interfaces/Gacha/box_gacha_contents_window.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, null);
		gachaBoxLineupWindow.Set(pack, situation, explanation);
		gachaBoxLineupWindow.Open();
		return gachaBoxLineupWindow;
	}

	protected override void OnClosed()
	{
		base.OnClosed();
		base.DestroyWindow();
	}

	protected override void OnOpend()
	{
		base.OnOpend();
		this.table.Reposition();
	}

	private void SetExplanation(string text)
	{
		this.explanation.text = text;
	}

	private void SetResetEnable(bool is_active)
	{
		this.reset_button.gameObject.SetActive(is_active);
	}

	/// <summary>
	/// Prefixes the object name with the zero-padded order, e.g. order 3 turns "info" into
	/// "03_info", so name order follows the given order for orders 0 to 99.
	/// </summary>
	private void SetTableOrder(GameObject go, int order)
	{
		go.name = string.Format("{0:00}_{1}", order, go.name);
	}

	public void Set(SvGachaPack gacha_pack, GachaBoxLineupWindow.Situation situation, string explanation = null)
	{
		this.gacha_pack = gacha_pack;
		bool flag = false;
		string str = string.Empty;
		GachaBoxLineupWindow.Situation situation1 = situation;
		// NORMAL shows the reset button only when reset_state.enable is 1 and picks the matching
		// explanation. RESET_COMPLETED replaces the caller's explanation. RESET_AUTO keeps
		// whatever explanation was passed in, possibly null.
		switch (situation1)
		{
			case GachaBoxLineupWindow.Situation.RESET_COMPLETED:
			{
				flag = false;
				str = Localization.Get("GACHA_BOX_LINEUP_WINDOW_TITLE_REST");
				explanation = Localization.Get("GACHA_BOX_LINEUP_EXPLANATION_RESET_COMPLETE");
				break;
			}
			case GachaBoxLineupWindow.Situation.RESET_AUTO:
			{
				flag = false;
				str = Localization.Get("GACHA_BOX_LINEUP_WINDOW_TITLE_REST_AUTO");
				break;
			}
			case GachaBoxLineupWindow.Situation.NORMAL:
			default:
			{
				flag = this.gacha_pack.box_gacha.reset_state.enable == 1;
				str = Localization.Get("GACHA_BOX_LINEUP_WINDOW_TITLE");
				explanation = (!flag ? Localization.Get("GACHA_BOX_LINEUP_EXPLANATION_RESET_OFF") : Localization.Get("GACHA_BOX_LINEUP_EXPLANATION_RESET_ON"));
				break;
			}
		}
		this.SetTitle(str);
		this.SetResetEnable(flag);
		this.SetExplanation(explanation);
		GachaBoxLineupCell.GachaLineupPerSubBox[] gachaLineupPerSubBox = GachaBoxLineupCell.GetGachaLineupPerSubBox(gacha_pack.box_gacha, gacha_pack.lineup_list);
		// Empty sub-boxes get no cell but keep their index as the order. The info and web view
		// entries, placed at Length and Length + 1, therefore still sort after every cell.
		for (int i = 0; i < gachaLineupPerSubBox.Length; i++)
		{
			if (gachaLineupPerSubBox[i].GachaLineup.Count >= 1)
			{
				GachaBoxLineupCell gachaBoxLineupCell = GachaBoxLineupCell.Create(gachaLineupPerSubBox[i].GachaLineup.ToArray(), gachaLineupPerSubBox[i].Title);
				gachaBoxLineupCell.SetParent(this.table.transform);
				this.SetTableOrder(gachaBoxLineupCell.gameObject, i);
			}
		}
		GachaBoxLineupInfo gachaBoxLineupInfo = GachaBoxLineupInfo.Create(gacha_pack.box_gacha.message);
		if (gachaBoxLineupInfo)
		{
			gachaBoxLineupInfo.SetParent(this.table.transform);
			this.SetTableOrder(gachaBoxLineupInfo.gameObject, gachaLineupPerSubBox.Length);
		}
		if (!string.IsNullOrEmpty(gacha_pack.box_gacha.webview_url))
		{
			this.webview_obj.gameObject.SetActive(true);
			this.SetTableOrder(this.webview_obj, gachaLineupPerSubBox.Length + 1);
		}
		else
		{
			this.webview_obj.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Button handlers are wired in Start, which Unity runs after Create has already called Set and
	/// Open.
	/// </summary>
	private void Start()
	{
		this.reset_button.onClick = new UIEventListener.VoidDelegate(this.OnClick_Reset);
		this.webview_button.onClick = new UIEventListener.VoidDelegate(this.OnClick_WebView);
	}

	public event Action<SvGachaPack> eventResetCompleted
	{
		add
		{
			this.reset_completed += value;
		}
		remove
		{
			this.reset_completed -= value;
		}
	}

	public enum Situation
	{
		NORMAL,
		RESET_COMPLETED,
		RESET_AUTO
	}
}
