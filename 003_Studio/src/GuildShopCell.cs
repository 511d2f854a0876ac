/*
 * Displays one guild shop entry, either a purchasable item or a guild command, and greys it out
 * when it cannot be bought. Each setup method stores its record, fills the shared labels, then
 * runs the matching disable check once. Update re-runs both checks every second; each check
 * returns at once when its own record is null, so a cell only refreshes the kind it was set up
 * with. Both setups route clicks to OnClickCell, which passes this cell to the callback given at
 * setup.
 */
using UnityEngine;
using System;

public class GuildShopCell : MonoBehaviour
{
    const string ITEM_SHOP_FEATURED_SPR = "guild_shop_badge";
    const string COMMAND_SHOP_FEATURED_SPR = "common_badge_01";
    /// <summary>
    /// Horizontal offset for the text root, applied only by SetupCommandShopCell; the item setup
    /// puts the text root back at x = 0.
    /// </summary>
    const float ITEM_TEXT_ROOT_POS = -66.0f;

    public UIEventListener m_button_listener;
    public Transform m_icon_root;
    public Transform m_text_root;
    public UILabel m_name;
    public UICustomLabel m_price;

    public GameObject m_stock_root;
    public UILabel m_stock_caption;
    public UILabel m_stock_count;
    public UILabel m_time_limit;
    public UISprite m_time_limit_bg;
    public GameObject m_feature_badge;
    public UISprite m_feature_sprite;

    public GameObject m_disable_bg;
    public GameObject m_gotten;
    public UILabel m_gotten_label;
    public UISprite m_gotten_sprite;
    public UILabel m_resale_time;

    Action<GuildShopCell> m_callback;
    public SvGuildShopItem m_item;

    public SvGuildShopCommand m_command;
    /// <summary>
    /// When false, UpdateCommandDisable always shows the disabled overlay, whatever the stock,
    /// campaign and term checks find.
    /// </summary>
    bool m_enable;
    /// <summary>
    /// Guild campaigns in effect, scanned by GetMyCommand and GetGroupeCommand.
    /// UpdateCommandDisable sets this to null once this cell's own campaign reaches its expiry, so
    /// later refreshes take the no-campaign branch.
    /// </summary>
    public SvGuildCampagin[] m_active_commands;

    /// <summary>
    /// Seconds gathered since the last refresh. Update resets it to zero instead of subtracting
    /// one, so any fraction past a second is dropped; 1.02 becomes 0.
    /// </summary>
    public float m_timer;

    /// <summary>
    /// Each channel is divided by 255 to get Unity's 0 to 1 range; 164 gives about 0.643.
    /// LIMIT_COLOR marks entries with a time window and NORMAL_COLOR marks regular entries.
    /// </summary>
    Color LIMIT_COLOR = new Color(164f / 255f, 7f / 255f, 51f / 255f, 1f);
    Color NORMAL_COLOR = new Color(34f / 255f, 50f / 255f, 64f / 255f, 1f);



    /// <summary>
    /// Creates a new item icon under m_icon_root on each call and fills the labels from the item.
    /// Ends with UpdateItemDisable, so the overlay is correct before the first one-second tick.
    /// </summary>
    public void SetupItemShopCell(SvGuildShopItem item, Action<GuildShopCell> callback)
    {
        m_button_listener.onClick = OnClickCell;
        m_callback = callback;
        m_item = item;

        m_text_root.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        var icon = IconBase.Create<ItemIcon>(IconType.Item);
        icon.SetItem(item.item);

        var trans = icon.transform;
        // Assigning transform.parent keeps the icon's world position, so local position and scale
        // are reset to put it at the root's origin at unit scale.
        trans.parent = m_icon_root;
        trans.localPosition = Vector3.zero;
        trans.localScale = Vector3.one;

        m_name.text = ItemUtil.GetItemName(item.item.category, item.item.id);
        // The price text is the tag string for the point type followed by the price, then parsed
        // as tagged text by SetTagText.
        m_price.SetTagText(IconTagDef.Get_24(item.point_type, 0) + item.price);

        // A stock_count of zero or less hides the stock row. Stock 5 with 2 bought shows "3/5".
        m_stock_root.SetActive(item.stock_count>0);
        m_stock_count.text = "" + (item.stock_count - item.buy_count) + "/" + item.stock_count;
        m_stock_caption.text = Localization.Get("GUILD_SHOP_STOCK");

        // Both bounds zero means a regular entry. Otherwise either bound may still be zero, and it
        // is formatted as an empty string in the limit text.
        if (item.term_start == 0 && item.term_end == 0)
        {
            m_time_limit_bg.color = NORMAL_COLOR;
            m_time_limit.text = Localization.Get("GUILD_SHOP_REGULAR_ITEM");
        }
        else
        {
            m_time_limit_bg.color = LIMIT_COLOR;
            m_time_limit.text = string.Format(Localization.Get("GUILD_SHOP_LIMIT_ITEM"),
                                              item.term_start != 0 ? TimeUtil.GetDateTime(item.term_start).ToString("yyyy/M/d H:mm") : string.Empty,
                                              item.term_end != 0 ? TimeUtil.GetDateTime(item.term_end).ToString("yyyy/M/d H:mm") : string.Empty);
        }
        m_feature_badge.SetActive(item.is_feature == 1);
        m_feature_sprite.spriteName = ITEM_SHOP_FEATURED_SPR;

        UpdateItemDisable();
    }

    /// <summary>
    /// Decides the disabled overlay for an item cell. An invalid flag of 1 overrides every other
    /// check: the server message goes in the resale label and the sold-out marker is hidden.
    /// Otherwise the cell is disabled if any of these holds: sold out, a restock time still in the
    /// future, or now outside the term window.
    /// </summary>
    void UpdateItemDisable()
    {
        if (m_item == null)
        {
            return;
        }
        var disable = false;

        if (m_item.invalid == 1)
        {
            m_resale_time.gameObject.SetActive(true);
            m_resale_time.text = ColorCode.GetTextColorCode(m_item.invalid_msg, ColorType.LessResource);
            m_gotten.SetActive(false);
            disable = true;
        }
        else
        {
            // Sold out only applies to limited stock. Stock 3 with 3 bought shows the no-stock
            // marker, and an unlimited stock of zero never does.
            if (m_item.stock_count > 0 && m_item.buy_count >= m_item.stock_count)
            {
                m_gotten.SetActive(true);
                m_gotten_label.text = Localization.Get("GUILD_SHOP_NO_STOCK");
                disable = true;
            }
            else
            {
                m_gotten.SetActive(false);
            }

            if (m_item.tm_restock > 0)
            {
                var now = TimeUtil.Now;
                var restock = TimeUtil.GetDateTime(m_item.tm_restock);
                // While the restock time is ahead, the label counts down in whole seconds; 90.7
                // seconds left are truncated to 90 before formatting.
                if (now < restock)
                {
                    m_resale_time.gameObject.SetActive(true);
                    m_resale_time.text = SimFunc.GetTimeString((int)(restock - now).TotalSeconds);
                    disable = true;
                }
                else
                {
                    m_resale_time.gameObject.SetActive(false);
                }
            }
            else
            {
                m_resale_time.gameObject.SetActive(false);
            }

            if (m_item.term_start != 0 || m_item.term_end != 0)
            {
                var term_start = TimeUtil.GetDateTime(m_item.term_start);
                // A zero end is replaced by long.MaxValue, so an entry that only has a start time
                // stays open after that start.
                var term_end = TimeUtil.GetDateTime(m_item.term_end != 0 ? m_item.term_end : long.MaxValue);
                var now = TimeUtil.Now;
                if (now < term_start || now > term_end)
                {
                    disable = true;
                }
            }
        }

        // This only toggles the overlay; OnClickCell still invokes the callback whether or not the
        // cell is disabled.
        m_disable_bg.SetActive(disable);
    }

    /// <summary>
    /// Sets up a command cell without an icon. It stores the campaign list and the enable flag that
    /// UpdateCommandDisable reads each second.
    /// </summary>
    public void SetupCommandShopCell(SvGuildShopCommand command, SvGuildCampagin[] active_commands, Action<GuildShopCell> callback, bool enable)
    {
        m_button_listener.onClick = OnClickCell;
        m_callback = callback;
        m_command = command;
        m_enable = enable;
        m_active_commands = active_commands;

        m_text_root.localPosition = new Vector3(ITEM_TEXT_ROOT_POS, 0.0f, 0.0f);

        m_name.text = command.command_name;
        m_price.SetTagText(IconTagDef.Get_24(command.point_type, 0) + command.price);

        // With limited stock the row shows remaining/total. Otherwise it shows the effect length:
        // affect_hour 24 gives "24" followed by the localized unit.
        m_stock_count.text = string.Empty;
        if (command.stock_count > 0)
        {
            m_stock_caption.text = Localization.Get("GUILD_SHOP_STOCK");
            m_stock_count.text = "" + (command.stock_count - command.buy_count) + "/" + command.stock_count;
        }
        else
        {
            m_stock_caption.text = Localization.Get("GUILD_SHOP_COMMAND_AFFECT_TIME");
            m_stock_count.text = "" + command.affect_hour + Localization.Get("GUILD_SHOP_COMMAND_AFFECT_UNIT");
        }

        if (command.term_start == 0 && command.term_end == 0)
        {
            m_time_limit_bg.color = NORMAL_COLOR;
            m_time_limit.text = Localization.Get("GUILD_SHOP_REGULAR_ITEM");
        }
        else
        {
            m_time_limit_bg.color = LIMIT_COLOR;
            m_time_limit.text = string.Format(Localization.Get("GUILD_SHOP_LIMIT_ITEM"),
                                              command.term_start != 0 ? TimeUtil.GetDateTime(command.term_start).ToString("yyyy/M/d H:mm") : string.Empty,
                                              command.term_end != 0 ? TimeUtil.GetDateTime(command.term_end).ToString("yyyy/M/d H:mm") : string.Empty);
        }
        m_feature_badge.SetActive(command.is_feature == 1);
        m_feature_sprite.spriteName = COMMAND_SHOP_FEATURED_SPR;

        UpdateCommandDisable();
    }

    /// <summary>
    /// Returns the first campaign whose command_id is nonzero, whose expire_time is not yet passed
    /// and which matches this cell's command. Returns null when the list is null or nothing
    /// matches.
    /// </summary>
    SvGuildCampagin GetMyCommand()
    {
        if (m_active_commands == null)
        {
            return null;
        }
        foreach (var campaign in m_active_commands)
        {
            if (campaign.command_id == 0)
            {
                continue;
            }
            var expireTime = TimeUtil.GetDateTime(campaign.expire_time);
            if (TimeUtil.Now > expireTime)
            {
                continue;
            }
            if (m_command.command_id == campaign.command_id)
            {
                return campaign;
            }
        }
        return null;
    }

    /// <summary>
    /// For each live campaign, looks up its command in Guild.ShopCommandData by id and returns the
    /// campaign when that command shares this cell's group_id. This cell's own running campaign
    /// also matches. Campaigns whose id is not found in the data are skipped.
    /// </summary>
    SvGuildCampagin GetGroupeCommand()
    {
        if (m_active_commands == null)
        {
            return null;
        }
        foreach (var campaign in m_active_commands)
        {
            if (campaign.command_id == 0)
            {
                continue;
            }
            var expireTime = TimeUtil.GetDateTime(campaign.expire_time);
            if (TimeUtil.Now > expireTime)
            {
                continue;
            }
            SvGuildShopCommand command = null;
            foreach (var com in Guild.ShopCommandData)
            {
                if (com.command_id == campaign.command_id)
                {
                    command = com;
                    break;
                }
            }
            if (command != null && m_command.group_id == command.group_id)
            {
                return campaign;
            }
        }
        return null;
    }

    /// <summary>
    /// Disable logic for command cells. Campaign state is applied first, then the timers, then the
    /// term window, and each step may only switch disable on.
    /// </summary>
    void UpdateCommandDisable()
    {
        if (m_command == null)
        {
            return;
        }

        bool disable = false;
        if (!m_enable)
        {
            disable = true;
        }

        var myCommand = GetMyCommand();
        var groupeCommand = GetGroupeCommand();

        // Only the first entry is checked to decide whether any campaign is in effect.
        if (m_active_commands != null && m_active_commands.Length > 0 && m_active_commands[0].command_id != 0)
        {
            // This command is running: the marker shows the executing text over a sprite at 0.1
            // alpha. The countdown below also disables the cell while it runs.
            if (myCommand != null)
            {
                m_gotten.SetActive(true);
                m_gotten_label.text = Localization.Get("GUILD_SHOP_EXCUTE");
                m_gotten_sprite.alpha = 0.1f;
            }
            else if (m_command.stock_count > 0 && m_command.buy_count >= m_command.stock_count)
            {
                m_gotten.SetActive(true);
                m_gotten_label.text = Localization.Get("GUILD_SHOP_NO_STOCK");
                m_gotten_sprite.alpha = 0.5f;

                // The stock caption and count are written again because the running-campaign
                // countdown uses the same labels.
                m_stock_caption.text = Localization.Get("GUILD_SHOP_STOCK");
                m_stock_count.text = "" + (m_command.stock_count - m_command.buy_count) + "/" + m_command.stock_count;
                disable = true;
            }
            else
            {
                // Another live command in the same group blocks purchase, but no marker is shown.
                if (groupeCommand != null)
                {
                    disable = true;
                }
                m_gotten.SetActive(false);
                m_gotten_sprite.alpha = 0.5f;
            }
        }
        else
        {
            if (m_command.stock_count > 0 && m_command.buy_count >= m_command.stock_count)
            {
                m_gotten.SetActive(true);
                m_gotten_label.text = Localization.Get("GUILD_SHOP_NO_STOCK");
                disable = true;
            }
            else
            {
                m_gotten.SetActive(false);
                m_gotten_sprite.alpha = 0.5f;
            }
        }

        // A running campaign turns the stock row into a countdown to its expiry and hides the
        // resale label. This takes priority over the restock timer.
        if (myCommand != null)
        {
            var now = TimeUtil.Now;
            var restock = TimeUtil.GetDateTime(myCommand.expire_time);
            m_resale_time.gameObject.SetActive(false);
            if (now < restock)
            {
                m_stock_caption.text = Localization.Get("GUILD_SHOP_COMMAND_AFFECT_TIME");
                m_stock_count.text = string.Empty + SimFunc.GetTimeString((int)(restock - now).TotalSeconds);
                disable = true;
            }
            else
            {
                m_stock_caption.text = string.Empty;
                m_stock_count.text = string.Empty;
                m_active_commands = null;
            }
        }
        else if (m_command.tm_restock > 0)
        {
            var now = TimeUtil.Now;
            var restock = TimeUtil.GetDateTime(m_command.tm_restock);
            if (now < restock)
            {
                m_resale_time.gameObject.SetActive(true);
                // Unlike the item cell, the restock countdown here is prefixed with the localized
                // resale caption.
                m_resale_time.text = Localization.Get("GUILD_SHOP_RESALE_TIME") + SimFunc.GetTimeString((int)(restock - now).TotalSeconds);
                disable = true;
            }
            else
            {
                m_resale_time.gameObject.SetActive(false);
            }
        }
        else
        {
            m_resale_time.gameObject.SetActive(false);
        }

        if (m_command.term_start != 0 || m_command.term_end != 0)
        {
            var term_start = TimeUtil.GetDateTime(m_command.term_start);
            // A zero end is replaced by long.MaxValue, so only the start bounds the window.
            var term_end = TimeUtil.GetDateTime(m_command.term_end != 0 ? m_command.term_end : long.MaxValue);
            var now = TimeUtil.Now;
            if (now < term_start || now > term_end)
            {
                disable = true;
            }
        }

        m_disable_bg.SetActive(disable);
    }

    /// <summary>
    /// Fires for disabled cells too; callers receive the cell and read m_item or m_command from it.
    /// </summary>
    void OnClickCell(GameObject go)
    {
        if (m_callback != null)
        {
            m_callback(this);
        }
    }

    /// <summary>
    /// Both checks are called every tick; the one whose record is null returns at once.
    /// </summary>
    void Update()
    {
        m_timer += Time.deltaTime;
        if (m_timer >= 1.0f)
        {
            UpdateCommandDisable();
            UpdateItemDisable();
            m_timer = 0;
        }
    }
}
