/*
 * Manages league menu buttons whose selection effect is exclusive across every button registered
 * in a static cache. SetEventClick hides the effect, registers the button and wires its click.
 * Unless effects are ignored, a click first hides every cached effect, then shows this button's
 * own, then plays the select sound and runs the caller's action. SelectEff sets the same exclusive
 * highlight from code, and ClearCache empties the shared list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// リーグボタンクラス
/// </summary>
public class UILeagueButton : MonoBehaviour
{
	/// <summary>
	/// ボタン
	/// </summary>
	[SerializeField]
	private UIButton m_button;
    
    /// <summary>
    /// エフェクト
    /// </summary>
    [SerializeField]
    private GameObject m_eff;

    /// <summary>
    /// エフェクト無効
    /// </summary>
    [SerializeField]
    private bool m_ignore_eff;

    /// <summary>
    /// ボタンのキャッシュ配列
    /// </summary>
    public static List<UILeagueButton> s_cache = new List<UILeagueButton>();

    /// <summary>
    /// 有効になっているかどうか
    /// </summary>
    public bool IsActive()
    {
        // Reports the button object's own active flag, not whether its parents are active.
        return m_button.gameObject.activeSelf;
    }

    /// <summary>
    /// 有効・無効を設定
    /// </summary>
    public void SetActive(bool active)
    {
        m_button.gameObject.SetActive(active);
    }

    /// <summary>
    /// 無効・有効の切り替え
    /// </summary>
    public void SetEnable(bool enable)
    {
        // This changes clickability through isEnabled without hiding the button, unlike SetActive.
        m_button.isEnabled = enable;
    }

    /// <summary>
    /// ボタンの押した時のイベントを設定をする 
    /// </summary>
    public void SetEventClick(System.Action clicked)
    {
        this.SetActiveEff(false);

        // Each call appends the button again, so calling twice lists it twice.
        s_cache.Add(this);

        m_button.onClick.Clear();
        EventDelegate.Add(m_button.onClick, ()=>
        {
            // A button with m_ignore_eff leaves every effect as it is when clicked.
            if(!m_ignore_eff)
            {
                HideEffAll();
                SetActiveEff(true);
            }
            
            SeManager.PlaySelect();
            clicked();
        });
    }

    /// <summary>
    /// エフェクトの表示非表示
    /// </summary>
    public void SetActiveEff(bool active)
    {
        m_eff.gameObject.SetActive(active);
    }

    /// <summary>
    /// 今押しているボタンもエフェクトの表示非表示
    /// </summary>
    public static void SelectEff(UILeagueButton button)
    {
        for (int i = 0; i < s_cache.Count; i++)
        {
            // Only the entry equal to the given button turns on. Passing null or an unlisted
            // button turns every effect off.
            s_cache[i].SetActiveEff((button == s_cache[i]));
        }
    }

    /// <summary>
    /// 保持しているすべてのボタンのエフェクトを非表示
    /// </summary>
    private static void HideEffAll()
    {
        for (int i = 0; i < s_cache.Count; i++)
        {
            s_cache[i].SetActiveEff(false);
        }
    }

    /// <summary>
    /// キャッシュをクリア
    /// </summary>
    public static void ClearCache()
    {
        s_cache.Clear();
    }
}
