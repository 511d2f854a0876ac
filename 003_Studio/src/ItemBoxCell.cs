/*
 * Drives one row of an item box list: it holds the row's item, puts its icon under a fixed node,
 * writes the name and count labels, and switches between a single action button and a left/right
 * button pair. Awake records the background sprite set in the scene, so SetDefaultBG and Init can
 * restore it later. Both Awake and Init start with the single button shown and the pair hidden.
 * Tabs fill a row by calling SetItem, SetIcon and the label setters. They then pick a background
 * and call EnableButton or DisableButton before attaching a click delegate.
 */
using System;
using UnityEngine;

public class ItemBoxCell : MonoBehaviour
{
    public Transform m_icon_node;
    public UISprite m_bg;
    public UILabel m_name;
    public UILabel m_num;
    public UIButton m_button;
    public UILabel m_button_text;
    public UIButtonLock_Tutorial m_lock;

    public GameObject m_button_2_root;
    public UIButton m_button_2_l;
    public UICustomLabel m_button_2_l_text;
    public UIButton m_button_2_r;
    public UICustomLabel m_button_2_r_text;

    private ItemIcon m_icon;
    /// <summary>
    /// The item last given to SetItem; click handlers read it back through GetItem to learn which
    /// row was pressed.
    /// </summary>
    private SvItemData m_item;
    /// <summary>
    /// Background sprite name captured in Awake, before any tab changes it.
    /// </summary>
    private string default_bg_name;

    private void Awake()
    {
        default_bg_name = m_bg.spriteName;
        m_button.gameObject.SetActive(true);
        m_button_2_root.SetActive(false);
    }

    public void Init()
    {
        m_bg.spriteName = default_bg_name;
        m_button.gameObject.SetActive(true);
        m_button_2_root.SetActive(false);
    }

    public void SetItem(SvItemData item)
    {
        m_item = item;
    }

    public SvItemData GetItem()
    {
        return m_item;
    }

    public void SetName(string name)
    {
        m_name.text = name;
    }

    /// <summary>
    /// Writes the localized prefix followed by "num/max"; for example, 3 and 10 give the prefix
    /// plus "3/10".
    /// </summary>
    public void SetNumFractional(int num, int max)
    {
        m_num.text = Localization.Get("ITEM_BOX_BUTTON_NUM") + num + "/" + max;
    }

    public void SetNumMultiply(int num)
    {
        m_num.text = Localization.Get("ITEM_BOX_BUTTON_NUM") + num;
        // The count label is always rewritten, but the icon refreshes its own count only when one
        // has been set.
        if (m_icon != null)
        {
            m_icon.UpdateNum();
        }
    }

    public void SetButtonText(string text)
    {
        m_button_text.text = text;
    }

    public void EnableButton()
    {
        // Returns early when the button is already enabled, so the tween and color resets below
        // run only when it goes from disabled to enabled.
        if (m_button.isEnabled)
        {
            return;
        }

        // Every tween component on the button is rewound to its start before the button is
        // enabled.
        var tweeners = m_button.GetComponents<UITweener>();
        foreach (var item in tweeners)
        {
            item.ResetToBeginning();
        }
        // Replaces the gray disabled tint that SetLock may have applied to every UIButton on the
        // object.
        var buttonColors = m_button.GetComponents<UIButton>();
        foreach (var item in buttonColors)
        {
            item.disabledColor = Color.white;
        }

        m_button.isEnabled = true;

        if (m_lock != null)
        {
            m_lock.enabled = true;
        }
        m_button_text.color = Color.white;
        m_button.defaultColor = Color.white;
        m_button.disabledColor = Color.white;
        // The second argument applies the Normal state immediately, so the white colors show
        // without waiting for a hover or press change.
        m_button.SetState(UIButtonColor.State.Normal, true);
    }

    public void DisableButton()
    {
        // Skips the work when the button is already disabled.
        if (!m_button.isEnabled)
        {
            return;
        }

        m_button.disabledSprite = "common_frame_56";
        m_button.isEnabled = false;

        if (m_lock != null)
        {
            m_lock.enabled = false;
        }
    }

    public void SetDefaultBG()
    {
        m_bg.spriteName = default_bg_name;
    }

    public void SetCompleteBG()
    {
        m_bg.spriteName = "item_box_bg";
    }

    /// <summary>
    /// Destroys any earlier icon, so a recycled row never holds two. The new icon is reparented
    /// under m_icon_node at zero offset and unit scale.
    /// </summary>
    public void SetIcon(ItemIcon icon)
    {
        if (m_icon != null)
        {
            UnityEngine.Object.Destroy(m_icon.gameObject);
        }

        Transform t = icon.transform;
        t.parent = m_icon_node;
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;

        m_icon = icon;
    }

    /// <summary>
    /// Adds to the click handlers already registered, whereas SetButtonDelegate replaces them all.
    /// </summary>
    public void AddButtonDelegate(UIEventListener.VoidDelegate action)
    {
        UIEventListener.Get(m_button.gameObject).onClick += action;
    }

    public void SetButtonDelegate(UIEventListener.VoidDelegate action)
    {
        UIEventListener.Get(m_button.gameObject).onClick = action;
    }

    /// <summary>
    /// Tints the disabled look gray and, when a lock component is assigned, arms it with the given
    /// trigger.
    /// </summary>
    public void SetLock(TutorialIngameDef trigger)
    {
        var buttonColors = m_button.GetComponents<UIButton>();
        foreach (var item in buttonColors)
        {
            item.disabledColor = Color.gray;
        }

        if (m_lock != null)
        {
            m_lock.unlockTrigger = trigger;
            m_lock.enabled = true;
        }
    }

    /// <summary>
    /// Hides the single button and shows the pair. A side whose action is null is hidden, and its
    /// click handler is overwritten with that null.
    /// </summary>
    public void SetButtonTwo(string text_l, UIEventListener.VoidDelegate action_l, string text_r, UIEventListener.VoidDelegate action_r)
    {
        m_button.gameObject.SetActive(false);
        m_button_2_root.SetActive(true);
        m_button_2_l.gameObject.SetActive(action_l != null);
        UIEventListener.Get(m_button_2_l.gameObject).onClick = action_l;
        m_button_2_l_text.SetTagText(text_l);
        m_button_2_r.gameObject.SetActive(action_r != null);
        UIEventListener.Get(m_button_2_r.gameObject).onClick = action_r;
        m_button_2_r_text.SetTagText(text_r);
    }
}
