/*
 * Dialog window that shows the login bonus just received and, when one is given, a preview of the
 * next day's rewards. Open creates the window from its prefab, fills it through SetupInfo, stores
 * the close callback and opens it. The OK button closes it, closing destroys it, and destroying
 * fires the callback.
 */
using UnityEngine;

/// <summary>
/// ログインボーナスのもらえるアイテム情報
/// </summary>
public class LoginBonusGotWindow : WindowContentBase
{

	[SerializeField]
	protected UILabel m_got_item_text;

	[SerializeField]
	protected Transform m_got_item_icon_root;

	[SerializeField]
	protected UILabel m_next_item_caption;

	[SerializeField]
	protected UIGrid m_next_item_grid;

	[SerializeField]
	protected UIEventListener m_ok_button;

	/// <summary>
	/// Hidden when there is no next bonus to preview.
	/// </summary>
	[SerializeField]
	protected GameObject m_next_objects;

	// Use this for initialization
	protected override void Awake()
	{
		base.Awake();
	}


	protected override void OnOpend()
	{
		// Setup ok button.
		m_ok_button.onClick = (go) => { Close(); };
		base.OnOpend();
	}

	protected override void OnClosed()
	{
		base.OnClosed();
		DestroyWindow();
	}

	/// <summary>
	/// Invoked once from DestroyWindow and then cleared, so a second destroy does not call it
	/// again.
	/// </summary>
	public event System.Action m_closed_delegate;

	public override void DestroyWindow()
	{
		base.DestroyWindow();

		// Closedコールバックを呼びます
		if (m_closed_delegate != null) {
			m_closed_delegate();
		}
		m_closed_delegate = null;
	}

	// Use this for creating one instance.
	public static LoginBonusGotWindow Open
	(
		SvLoginBonus today_bonus,
		SvLoginBonus next_bonus,
		int next_day,
		System.Action closed
	)
	{
		LoginBonusGotWindow instance = WindowBase.Create<LoginBonusGotWindow>
		(
			"Assets/Resources/Prefabs/Interfaces/Sim/login_bonus_got_window.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center
		);

		// Setup window.
		instance.SetupInfo(today_bonus, next_bonus, next_day);

		// When closed is null the window closes without notifying any caller.
		if (closed != null) {
			instance.m_closed_delegate = closed;
		}

		instance.Open();
		return instance;
	}

	// Setup window.
	public void SetupInfo(SvLoginBonus today_bonus, SvLoginBonus next_bonus, int next_day)
	{
		// Setup window title .
		m_window.TitleText = Localization.Get("LOGIN_BONUS_TODAY_CAPTION");

		// Setup preview next items gird.
		if (next_bonus != null) {
			// Setup caption
			m_next_item_caption.text = string.Format(Localization.Get("LOGIN_BONUS_NEXT_DAY"), next_day);

			// Specifies next items.
			foreach (SvItemData next_item in next_bonus.reward_list) {
				var icon = IconBase.Create<ItemIcon>(IconType.Item);
				icon.SetItem(next_item, false);
				icon.SetButtonStyle(false);

				var trans = icon.transform;
				// Each icon is parented under the grid with zero position and unit scale; the grid
				// lays them out once repositionNow is set.
				trans.parent = m_next_item_grid.transform;
				trans.localPosition = Vector3.zero;
				trans.localScale = Vector3.one;
			}

			// Setup each icons
			m_next_item_grid.repositionNow = true;
		} else {
			m_next_objects.SetActive(false);
		}

		// Setup today's item icon
		var today_icon = IconBase.Create<ItemIconLoginBonus>(IconType.ItemLoginBonus);
		// The today icon is marked featured when is_featured equals the featured table value, and
		// is drawn at depth 5.
		today_icon.SetLoginBonus(today_bonus, false, today_bonus.is_featured == (int)LoginBonusTableFeature.IS_FEATURED);
		today_icon.SetDepth(5);
		
		var today_icon_trans = today_icon.transform;
		today_icon_trans.parent = m_got_item_icon_root;
		today_icon_trans.localPosition = Vector3.zero;
		today_icon_trans.localScale = Vector3.one;
		
		// Setup got item name.
		string got_item_text = string.Empty;
		// Builds one name×count line per reward and trims the final newline, so two rewards give
		// "A×3\nB×1".
		foreach (SvItemData cur in today_bonus.reward_list) {
			got_item_text += ItemUtil.GetItemName(cur.category, cur.id) + "×" + cur.num + "\n";
		}
		got_item_text = got_item_text.TrimEnd('\n');
		m_got_item_text.text = got_item_text;

	}
}
