/*
 * Information tab with three sub-menus (profile, pending members and search) chosen through the
 * host's sub-menu bar. Each sub-menu is created the first time it is selected, then kept and only
 * shown or hidden. ChangeMenu hides them all before showing one, and Close hides them before the
 * base reverses its tweens.
 */
using UnityEngine;

// 情報タブ
public class GuildUI_Info : GuildUIContentBase {
    /// <summary>
    /// These indices match the label order of the array built in Open.
    /// </summary>
    private const int SUB_MENU_PROFILE			= 0;
    private const int SUB_MENU_PENDING_MEMBER	= 1;
    private const int SUB_MENU_SEARCH			= 2;

    private GuildProfileMenu m_prof_menu;
    private GuildPendingMemberList m_pending_list;
    private GuildSearchMenu m_search_menu;
    public GuildSearchMenu SearchMenu { get { return m_search_menu; } }

    protected override string BGName { get { return "bg_64.png"; } }
    /// <summary>
    /// An empty path makes the host unload the previous character and show none.
    /// </summary>
    protected override string CharaTexName { get { return string.Empty; } }

    public static GuildUIContentBase Create() {
        var m = ( GameObject )ResourceLoader.Load( "Assets/Resources/Prefabs/Interfaces/Guild/guild_info_tab.prefab" );
        var n = Instantiate( m ) as GameObject;
        var o = n.GetComponent< GuildUIContentBase >();
        return o;
    }

    public override void Open() {
		base.Open();

		string[] container = new string[3];
		container[0] = Localization.Get("GUILD_WINDOW_SUB_MENU_PROFILE");
		container[1] = Localization.Get("GUILD_WINDOW_SUB_MENU_JOIN_REQUEST");
		container[2] = Localization.Get("GUILD_WINDOW_SUB_MENU_SERCH");

		m_ui.SetSubMenuList(container, ChangeMenu);

		TutorialManager.RequestTutorial_Ingame( TutorialIngameDef.GUILD_Info );
    }

    public override void Close() {
        HideMenuAll();
        base.Close();
    }

    /// <summary>
    /// Replaces the base tween check. A visible profile counts as playing while any of its current
    /// out tweens is enabled. A visible pending list or search menu always counts as playing. With
    /// none visible it returns false.
    /// </summary>
    public override bool IsTweenPlaying {
        get {
            if ( m_prof_menu != null && m_prof_menu.gameObject.activeSelf ) {
                foreach( var tw in m_prof_menu.m_current.TweensOut ) {
                    if ( tw.enabled == true ) { return true; }
                }
            }
            else if ( m_pending_list != null && m_pending_list.gameObject.activeSelf ) {
                return true;
            }
            else if ( m_search_menu != null && m_search_menu.gameObject.activeSelf ) {
                return true;
            }
            return false; 
        }
    }

    private void ChangeMenu( int i ) {
        HideMenuAll();
        switch( i ) {
            case SUB_MENU_PROFILE: {
                if ( m_prof_menu == null ) {
                    m_prof_menu = GuildProfileMenu.Create( Guild.MyGuildMemberData.roll_status );
                    m_prof_menu.transform.parent = transform;
                    m_prof_menu.transform.localPosition = Vector3.zero;
                    m_prof_menu.transform.localScale = Vector3.one;
                }
                m_prof_menu.SetActive( true );
            }
            break;

            case SUB_MENU_PENDING_MEMBER: {
                if ( m_pending_list == null ) {
                    var p = ( GameObject )ResourceLoader.Load( "Assets/Resources/Prefabs/Interfaces/Guild/guild_user_list.prefab" );
                    var q = Instantiate( p ) as GameObject;
                    m_pending_list = q.GetComponent< GuildPendingMemberList >();
                    m_pending_list.transform.parent = transform;
                    m_pending_list.transform.position = Vector3.zero;
                    m_pending_list.transform.localScale = Vector3.one;

                    // Runs only when the list is first created; later selections show the same
                    // list again.
                    m_pending_list.GetPendingMemberList();
                }
                m_pending_list.SetActive(true);
            }
            break;

            case SUB_MENU_SEARCH: {
                if ( m_search_menu == null ) {
                    m_search_menu = GuildSearchMenu.Create( transform );
                }
                m_search_menu.SetActive( true );
            }
            break;
        }      
    }

    /// <summary>
    /// Hides whichever sub-menus exist; the profile is touched only while it is active.
    /// </summary>
    private void HideMenuAll() {
        if( m_prof_menu != null && m_prof_menu.gameObject.activeSelf ) {
            m_prof_menu.SetActive(false);
        }
        if( m_pending_list != null ) {
            m_pending_list.SetActive(false);
        }
        if( m_search_menu != null ) {
            m_search_menu.SetActive(false);
        }
    }
}
