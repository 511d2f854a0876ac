/*
 * Shared base for the window's parts. Awake hides the part's root, Init stores the
 * LeagueCommonData that subclasses read in their UpdateParts overrides, and SetActive switches the
 * root object on or off.
 */
using UnityEngine;

public class LeagueRankingWindowParts_Base : MonoBehaviour
{
	[SerializeField] private GameObject m_root;


    //==============================
    // original
    //==============================
    protected LeagueCommonData m_comm;


    //==============================
    // unity
    //==============================
    protected virtual void Awake()
    {
        SetActive(false);
    }

    //==============================
    // virtual
    //==============================
    /// <summary>
    /// 初期化
    /// </summary>
    public virtual void Init( LeagueCommonData comm )
    {
        m_comm = comm;
    }

    /// <summary>
    /// 表示更新
    /// </summary>
    public virtual void UpdateParts()
    {
    }

    //==============================
    // overall
    //==============================
    /// <summary>
    /// 表示非表示
    /// </summary>
    public void SetActive( bool active )
    {
        m_root.gameObject.SetActive(active);
    }
}
