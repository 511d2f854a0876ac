/*
 * Shows or hides "new" badge markers on menu buttons and tabs from the flag bits kept by
 * UserDataManager. Start wires the mail and VIP buttons to open their windows, refreshes with mask
 * 0x1ff and records the current flags. Update refreshes with mask 0x1EF whenever
 * UserDataManager.NewBadgeFlags differs from the value seen on the last frame. InvalidateBadge
 * clears flags through UserDataManager and then refreshes only the bits passed in. Apply maps each
 * bit in the mask to its badge object, and the battle-button and tab badges combine several bits.
 */
using UnityEngine;

public class SimNewBadgeManager : SingletonBase<SimNewBadgeManager>
{
    [SerializeField]
    private GameObject m_misison_badge;
    [SerializeField]
    private GameObject m_shop_badge;
    [SerializeField]
    private GameObject m_mail_badge;
    [SerializeField]
    private GameObject m_battle_btn_badge;
    [SerializeField]
    private GameObject m_guild_btn_badge;

    [SerializeField]
    private UIEventListener m_mail_button;
    [SerializeField]
    private TweenPosition m_mail_tween;

    [SerializeField]
    private GameObject m_tab_badge;
    [SerializeField]
    private GameObject m_tab_friend_badge;
    [SerializeField]
    private GameObject m_tab_mail_badge;

    [SerializeField]
    private UIEventListener m_vip_button;
    [SerializeField]
    private TweenPosition m_vip_tween;

    private int pre_new_flags;



    public SimNewBadgeManager()
    {
    }


    private void Start()
    {
        // Each serialized reference is optional here, so a layout without a mail or VIP button
        // still works.
        if (m_mail_button)
        {
            m_mail_button.onClick = this.OnClickMailBoxButton;
        }
        if (m_vip_button)
        {
            m_vip_button.onClick = this.OnClickVipButton;
        }
        if (m_shop_badge)
        {
            this.m_shop_badge.SetActive(false);
        }
        // The initial refresh runs before pre_new_flags is recorded, so the first Update sees no
        // change and does not repeat it.
        this.Apply(0x1ff);
        this.pre_new_flags = UserDataManager.NewBadgeFlags;
    }

    private void OnCloseCpShop()
    {
    }

    // =====================
    // Method(Public)
    // =====================
    public void InvalidateBadge(int gm_def_badge)
    {
        // The flag is cleared first, so Apply reads the new state when it recomputes the affected
        // badges.
        UserDataManager.InvalidateBadge(gm_def_badge);
        Apply(gm_def_badge);
    }




    void Update()
    {
        // pre_new_flags is overwritten every frame after the comparison, so one change in the
        // flags triggers exactly one refresh.
        if (UserDataManager.NewBadgeFlags != pre_new_flags)
        {
            Apply(0x1EF);
        }
        pre_new_flags = UserDataManager.NewBadgeFlags;
    }

    // =====================
    // Method(Private)
    // =====================
    private void Apply(int gm_def_badge)
    {
        bool is_news_badge = false;
        bool is_battle_badge = false;
        // Walks single bits upward from NewMailBox while the bit is not above the mask. Bits below
        // NewMailBox are never visited. A mask with only one bit set still walks every lower bit
        // from NewMailBox up, but only its own branch matches.
        for (int badge = (int)NewBadgeFlags.NewMailBox; badge <= gm_def_badge; badge <<= 1)
        {
            // The result is either zero or the current bit, so a branch runs only when its bit is
            // in the mask.
            int badge_id = gm_def_badge & badge;
            // ミッション
            if (badge_id == (int)NewBadgeFlags.GoodsSupplyMission || badge_id == (int)NewBadgeFlags.MissionHison)
            {
                // The mission badge shows if either mission flag is valid, whichever of the two
                // bits triggered the check. If both bits are present, the same result is applied
                // twice.
                if (m_misison_badge)
                {
                    bool is_active = UserDataManager.IsBadgeValid(NewBadgeFlags.MissionHison);
                    is_active |= UserDataManager.IsBadgeValid(NewBadgeFlags.GoodsSupplyMission);
                    m_misison_badge.SetActive(is_active);
                }
            }
            // メール
            else if (badge_id == (int)NewBadgeFlags.NewMailBox)
            {
                // m_mail_tween and m_tab_mail_badge are used without a null check here, so they
                // must be assigned whenever m_mail_badge is. The VIP tween moves together with the
                // mail tween.
                if (m_mail_badge)
                {
                    bool is_active = UserDataManager.IsBadgeValid(NewBadgeFlags.NewMailBox);
                    m_mail_badge.SetActive(is_active);
                    if (is_active)
                    {
                        m_mail_tween.PlayForward();
                        if (m_vip_tween)
                        {
                            m_vip_tween.PlayForward();
                        }
                    }
                    else
                    {
                        m_mail_tween.PlayReverse();
                        if (m_vip_tween)
                        {
                            m_vip_tween.PlayReverse();
                        }
                    }

                    m_tab_mail_badge.SetActive(is_active);
                    is_news_badge |= is_active;
                }
            }
            // PVP
            else if (badge_id == (int)NewBadgeFlags.NewPVP)
            {
                // PVP and arena only feed is_battle_badge, and only when that game function is
                // enabled. A valid flag for a disabled function leaves the battle badge off.
                bool is_active = UserDataManager.IsBadgeValid(NewBadgeFlags.NewPVP);
                bool is_enabled_pvp = GameFunction.IsEnabled(GameFunction.EnableType.PVP);
                if (is_enabled_pvp)
                {
                    is_battle_badge |= is_active;
                }
            }
            // アリーナ
            else if (badge_id == (int)NewBadgeFlags.ArenaHison)
            {
                bool is_active = UserDataManager.IsBadgeValid(NewBadgeFlags.ArenaHison);
                bool is_enabled_arena = GameFunction.IsEnabled(GameFunction.EnableType.GA);
                if (is_enabled_arena)
                {
                    is_battle_badge |= is_active;
                }
            }
            // フレンド
            else if (badge_id == (int)NewBadgeFlags.NewFriendApply)
            {
                // This badge comes from scanning the friend list for any entry with is_new equal
                // to 1, not from the flag bit. The shared tab badge also counts it only when the
                // friend tab badge exists.
                if (m_tab_friend_badge)
                {
                    bool is_active = false;
                    foreach (SvFriendProfileData friend in UserDataManager.Friends.Values)
                    {
                        if (friend.is_new == 1)
                        {
                            is_active = true;
                            break;
                        }
                    }
                    m_tab_friend_badge.SetActive(is_active);
                    is_news_badge |= is_active;
                }
            }
            // ショップ
            else if (badge_id == (int)NewBadgeFlags.Shop)
            {
                if (m_shop_badge)
                {
                    bool is_active = UserDataManager.IsBadgeValid(NewBadgeFlags.Shop);
                    m_shop_badge.SetActive(is_active);
                }
            }
            // ギルド
            else if (badge_id == (int)NewBadgeFlags.GuildChat || badge_id == (int)NewBadgeFlags.GuildJoinRequest)
            {
                if (m_guild_btn_badge)
                {
                    bool is_active = UserDataManager.IsBadgeValid(NewBadgeFlags.GuildChat);
                    is_active |= UserDataManager.IsBadgeValid(NewBadgeFlags.GuildJoinRequest);
                    m_guild_btn_badge.SetActive(is_active);
                }
            }
        }

        // The battle badge is touched only when the mask includes a battle bit. Without this
        // check, a refresh for unrelated bits would see is_battle_badge still false and hide a
        // badge that should stay on.
        if ((gm_def_badge & (int)NewBadgeFlags.NewPVP) != 0 || (gm_def_badge & (int)NewBadgeFlags.ArenaHison) != 0)
        {
            if (m_battle_btn_badge)
            {
                m_battle_btn_badge.SetActive(is_battle_badge);
            }
        }
        // The same reasoning applies to the shared tab badge: it is set only when mail or friend
        // bits were part of this refresh.
        if ((gm_def_badge & (int)NewBadgeFlags.NewMailBox) != 0 || (gm_def_badge & (int)NewBadgeFlags.NewFriendApply) != 0)
        {
            if (m_tab_badge)
            {
                m_tab_badge.SetActive(is_news_badge);
            }
        }
    }

    private void OnClickMailBoxButton(GameObject go)
    {
        PresentBoxWindow.CreateAndOpen();
    }

    private void OnClickVipButton(GameObject go)
    {
        SimGoVipInfoWindow.CreateAndOpen();
    }

}
