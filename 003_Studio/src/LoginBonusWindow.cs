/*
 * Shows the login bonus calendar as a dialog, with one icon per calendar entry placed in a grid
 * and the month, streak and notice texts filled in. Open builds the icons with today's entry
 * marked, turns the close button off, and after a short delay shows LoginBonusGotWindow, whose
 * callback turns the close button back on. ShowCalendar builds the same grid with no entry marked
 * as today and no follow-up window. Closing always destroys the window, and DestroyWindow runs the
 * stored close callback once and then clears it.
 */
using System;
using System.Collections;
using UnityEngine;
public class LoginBonusWindow : WindowContentBase
{
    [SerializeField]
    protected UIGrid m_calendar_grid;
    [SerializeField]
    protected UILabel m_chain_text;
    [SerializeField]
    protected UILabel m_attention_text;
    /// <summary>
    /// Holds at most the one callback set by Open or ShowCalendar; those assign rather than add, so
    /// they replace any earlier subscriber.
    /// </summary>
    public event Action m_closed_delegate;
    protected override void Awake()
    {
        base.Awake();
    }
    protected override void OnOpend()
    {
        base.OnOpend();
    }
    protected override void OnClosed()
    {
        base.OnClosed();
        // Destroying on close is what makes the close callback run.
        DestroyWindow();
    }
    public override void DestroyWindow()
    {
        base.DestroyWindow();
        if (m_closed_delegate != null)
        {
            m_closed_delegate();
            // Cleared after the call so a second DestroyWindow does not run the callback again.
            m_closed_delegate = null;
        }
    }
    public static LoginBonusWindow Open(SvLoginBonus today_bonus, SvLoginBonus[] bonus_calendar, Action closed)
    {
        LoginBonusWindow loginBonusWindow = WindowBase.Create<LoginBonusWindow>("Assets/Resources/Prefabs/Interfaces/Sim/login_bonus_window.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center);
        loginBonusWindow.SetupInfo(today_bonus, bonus_calendar);
        if (closed != null)
        {
            loginBonusWindow.m_closed_delegate = closed;
        }
        // SetupInfo runs before Open, so the icons exist before the window is shown.
        loginBonusWindow.Open();
        // The close button stays off until the LoginBonusGotWindow callback in OpenGotWindow turns
        // it back on.
        loginBonusWindow.m_window.EnableCloseButton = false;
        return loginBonusWindow;
    }
    public void SetupInfo(SvLoginBonus today_bonus, SvLoginBonus[] bonus_calendar)
    {
        this.m_window.TitleText = string.Format(Localization.Get("LOGIN_BONUS_CAPTION"), today_bonus.month);
        this.m_attention_text.text = Localization.Get("LOGIN_BONUS_ATTENTION");
        // num is the 1-based position of the current icon, num2 is the position of today's entry
        // and num3 is the position of the first featured entry after today.
        int num = 0;
        int num2 = 0;
        int num3 = 0;
        SvLoginBonus svLoginBonus = null;
        foreach (SvLoginBonus current in bonus_calendar)
        {
            ItemIconLoginBonus itemIconLoginBonus = IconBase.Create<ItemIconLoginBonus>(IconType.ItemLoginBonus);
            GameObject gameObject = itemIconLoginBonus.gameObject;
            Transform transform = gameObject.transform;
            transform.parent = this.m_calendar_grid.transform;
            transform.localScale = Vector3.one;
            itemIconLoginBonus.SetDepth(this.m_window.WindowSprite);
            bool is_today = today_bonus.seq_no == current.seq_no;
            itemIconLoginBonus.SetLoginBonus(current, is_today, current.is_featured == 1);
            num++;
            // This is checked before num2 is set for the current entry, so today's entry is never
            // chosen even if it is featured. Example: entries 1 to 7, today at 3, featured at 2
            // and 5: at 2, num2 is still 0; at 3, num2 becomes 3; at 5, num3 becomes 5. With no
            // featured entry after today, next_bonus stays null and next_day stays 0.
            if (num2 != 0 && num3 == 0 && current.is_featured == 1)
            {
                num3 = num;
                svLoginBonus = current;
            }
            if (is_today)
            {
                num2 = num;
            }
        }
        this.m_chain_text.text = string.Format(Localization.Get("LOGIN_BONUS_CHAIN"), today_bonus.seq_no);
        // Asks the grid to lay out the icons that were just added under it.
        this.m_calendar_grid.repositionNow = true;
        base.StartCoroutine(this.OpenGotWindow(today_bonus, svLoginBonus, num3));
    }
    private IEnumerator OpenGotWindow(SvLoginBonus today_bonus, SvLoginBonus next_bonus, int next_day)
    {
        // Waits half a second so the calendar is on screen before the got window opens over it.
        yield return new WaitForSeconds(0.5f);
        LoginBonusGotWindow.Open(today_bonus, next_bonus, next_day, delegate
        {
            this.m_window.EnableCloseButton = true;
        });
        yield break;
    }
    public static LoginBonusWindow ShowCalendar(SvLoginBonus today_bonus, SvLoginBonus[] bonus_calendar, Action closed)
    {
        LoginBonusWindow loginBonusWindow = WindowBase.Create<LoginBonusWindow>("Assets/Resources/Prefabs/Interfaces/Sim/login_bonus_window.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center);
        loginBonusWindow.SetupCalendarInfo(today_bonus, bonus_calendar);
        if (closed != null)
        {
            loginBonusWindow.m_closed_delegate = closed;
        }
        loginBonusWindow.Open();
        return loginBonusWindow;
    }
    public void SetupCalendarInfo(SvLoginBonus today_bonus, SvLoginBonus[] bonus_calendar)
    {
        this.m_window.TitleText = string.Format(Localization.Get("LOGIN_BONUS_CAPTION"), today_bonus.month);
        this.m_attention_text.text = Localization.Get("LOGIN_BONUS_ATTENTION");
        int num = 0;
        foreach (SvLoginBonus svLoginBonus in bonus_calendar)
        {
            ItemIconLoginBonus itemIconLoginBonus = IconBase.Create<ItemIconLoginBonus>(IconType.ItemLoginBonus);
            GameObject gameObject = itemIconLoginBonus.gameObject;
            Transform transform = gameObject.transform;
            transform.parent = this.m_calendar_grid.transform;
            transform.localScale = Vector3.one;
            itemIconLoginBonus.SetDepth(this.m_window.WindowSprite);
            // In the browse-only view every icon gets false for today, so no entry is highlighted.
            itemIconLoginBonus.SetLoginBonus(svLoginBonus, false, svLoginBonus.is_featured == 1);
            num++;
        }
        this.m_chain_text.text = string.Format(Localization.Get("LOGIN_BONUS_CHAIN"), today_bonus.seq_no);
        this.m_calendar_grid.repositionNow = true;
    }
}
