/*
 * Shows a special login bonus dialog with a title banner loaded from an asset bundle, a calendar
 * grid holding one icon per bonus day, the received reward with its item names, and the period
 * text. Open marks the received day in the calendar, while ShowCalendar builds the same dialog
 * with no day marked. Both store a callback that DestroyWindow invokes once when the window
 * closes, after which the banner bundle is unloaded.
 */
using System;
using System.Collections;
using UnityEngine;

public class EventLoginBonusWindow : WindowContentBase 
{
	const string BG_PATH = "Assets/Download/Textures/LoginBonusTitle/";

	// ---------------------------------------------------
	// serialize variables

	[SerializeField]
	UIGrid m_calendar_grid;
	[SerializeField]
	UISprite m_calendar_bg;
	[SerializeField]
	UILabel m_attention_text;

	[SerializeField]
	UITexture m_title_banner;	
	[SerializeField]
	UILabel m_time_text;
	[SerializeField]
	UILabel m_get_title;
	[SerializeField]
	UILabel m_item_name;
	[SerializeField]
	Transform m_icon_root;

	// ---------------------------------------------------
	// instance variables

	string m_tex_path;
	Action m_closed_action;

	/// <summary>
	/// Open and ShowCalendar assign this callback outright, so handlers added through this event
	/// after those calls are combined with it.
	/// </summary>
	public event Action m_closed_delegate
	{
		add
		{
			m_closed_action += value;
		}
		remove
		{
			m_closed_action -= value;
		}
	}

	string GetBgName(string file_name)
	{
		// For a file name of banner01, the path is BG_PATH followed by banner01.png.
		return BG_PATH + file_name + ".png";
	}

	protected override void OnClosed()
	{
		base.OnClosed ();
		DestroyWindow ();
	}
	
	public override void DestroyWindow()
	{
		base.DestroyWindow ();

		// The callback is cleared after it runs, so it fires at most once even if DestroyWindow is
		// reached again.
		if (m_closed_action != null) {
			m_closed_action();
			m_closed_action = null;
		}

		// m_tex_path is set when the banner coroutine starts, so it names the bundle requested for
		// this window.
		AssetBundleManager.UnloadFile(m_tex_path);
	}


	// ---------------------------------------------------
	// public methods

	public static EventLoginBonusWindow Open(SvLoginBonusSpecial bonus, Action closed)
	{
		const string PREFAB = "Assets/Resources/Prefabs/Interfaces/Sim/login_bonus_window_event.prefab";
		EventLoginBonusWindow window = WindowBase.Create<EventLoginBonusWindow>(PREFAB
			, PANEL_TYPE.UI_DIALOG
			, UIAnchor.Side.Center
			);
		
		if (closed != null) {
			window.m_closed_action = closed;
		}
		
		window.Open();
		window.SetupInfo(bonus);
		return window;
	}

	public void SetupInfo(SvLoginBonusSpecial bonus)
	{
		SetTitleBanner(bonus.banner);
		SetBonusCalender(bonus.received_bonus, bonus.bonus_calendar);
		SetGotItem(bonus.received_bonus);
		SetPeriod(bonus.period);
	}

	void SetTitleBanner(string file_name)
	{
		StartCoroutine(SetBanner(file_name));
	}

	private IEnumerator SetBanner(string file_name)
	{	
		m_tex_path = GetBgName(file_name);
		// When LoadFile returns true, the coroutine waits each frame until the manager reports
		// done before reading the texture; otherwise it reads the texture at once.
		if (AssetBundleManager.LoadFile(m_tex_path, false) == true) {
			while (AssetBundleManager.IsDone == false) {
				yield return null;
			}
		}

		m_title_banner.mainTexture = (Texture2D)ResourceLoader.Load(GetBgName(file_name));
	}

	void SetPeriod(string period)
	{
		m_time_text.text = period;
		return;
	}

	void SetBonusCalender(SvLoginBonus today_bonus, SvLoginBonus[] bonus_calender)
	{
		foreach (SvLoginBonus item in bonus_calender) {
			ItemIconLoginBonus icon = IconBase.Create<ItemIconLoginBonus>(IconType.ItemLoginBonus);
			GameObject icon_obj = icon.gameObject;
			Transform icon_tran = icon_obj.transform;
			icon_tran.parent = m_calendar_grid.transform;
			icon_tran.localScale = Vector3.one;
			icon.SetDepth(m_calendar_bg);
			
			// Only the calendar entry whose seq_no matches the received bonus is marked as got.
			bool is_got = (today_bonus.seq_no == item.seq_no);
			icon.SetLoginBonus(item, is_got, (item.is_featured == 1));
		}
		m_calendar_grid.repositionNow = true;
	}

	void SetGotItem(SvLoginBonus bonus)
	{
		m_get_title.text = Localization.Get("EVENT_LOGIN_BONUS_GET");
		m_attention_text.text = Localization.Get("LOGIN_BONUS_ATTENTION");
		ItemIconLoginBonus icon = IconBase.Create<ItemIconLoginBonus>(IconType.ItemLoginBonus);
		icon.SetLoginBonus(bonus, false, (bonus.is_featured == 1));
		icon.SetDepth(3);
		Transform icon_transform = icon.transform;
		icon_transform.parent = m_icon_root;
		icon_transform.localPosition = Vector3.zero;
		icon_transform.localScale = Vector3.one;

		string name_text = string.Empty;
		foreach (SvItemData item in bonus.reward_list) {
			// Each reward adds a line of name×count; the trailing newline is trimmed below, so two
			// rewards give A×1, a newline, then B×2.
			name_text += ItemUtil.GetItemName(item.category, item.id) + "×" + item.num + "\n";
		}
		
		name_text = name_text.TrimEnd( new char[]{ '\n'} );
		
		m_item_name.text = name_text;
		return;
	}

	public static EventLoginBonusWindow ShowCalendar(SvLoginBonusSpecial bonus, Action closed)
	{
		const string PREFAB = "Assets/Resources/Prefabs/Interfaces/Sim/login_bonus_window_event.prefab";
		EventLoginBonusWindow window = WindowBase.Create<EventLoginBonusWindow>(PREFAB
			, PANEL_TYPE.UI_DIALOG
			, UIAnchor.Side.Center
			);

		if (closed != null) {
			window.m_closed_action = closed;
		}
		
		window.Open();
		window.SetupCalendarInfo(bonus);
		return window;
	}

	public void SetupCalendarInfo(SvLoginBonusSpecial bonus)
	{
		SetTitleBanner(bonus.banner);
		
		foreach (SvLoginBonus item in bonus.bonus_calendar) {
			ItemIconLoginBonus icon = IconBase.Create<ItemIconLoginBonus>(IconType.ItemLoginBonus);
			GameObject icon_obj = icon.gameObject;
			Transform icon_tran = icon_obj.transform;
			icon_tran.parent = m_calendar_grid.transform;
			icon_tran.localScale = Vector3.one;
			icon.SetDepth(m_calendar_bg);
			
			// In this calendar-only view no day is marked as got, unlike in SetBonusCalender.
			bool is_got = false;
			icon.SetLoginBonus(item, is_got, (item.is_featured == 1));
		}
		m_calendar_grid.repositionNow = true;

		SetGotItem(bonus.received_bonus);
		SetPeriod(bonus.period);
	}

}
