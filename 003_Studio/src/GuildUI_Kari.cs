/*
 * Fallback panel that GetContent creates for a content type outside the four cases. It shows the
 * bg_65 background with no character. Its sub-menu gets three labels built from the host's current
 * type, and choosing one only logs the index.
 */
using UnityEngine;

// 仮コンテンツ準備中
public class GuildUI_Kari : GuildUIContentBase {
    protected override string BGName { get { return "bg_65.png"; } }
    protected override string CharaTexName { get { return string.Empty; } }

    public static GuildUIContentBase Create() {
        var m = ( GameObject )ResourceLoader.Load( "Assets/Resources/Prefabs/Interfaces/Guild/guild_top_kari.prefab" );
        var n = Instantiate( m ) as GameObject;
        var o = n.GetComponent< GuildUIContentBase >();
        return o;
    }

    public override void Open() {
        base.Open();
		
		string[] container = new string[3];
		// The enum is concatenated by name, so type Top gives "test1Top".
		container[0] = "test1" + m_ui.m_current_content_type;
		container[1] = "test2" + m_ui.m_current_content_type;
		container[2] = "test3" + m_ui.m_current_content_type;

        m_ui.SetSubMenuList( container, OnChange );
    }

    public void OnChange( int i ) {
        Debug.Log( i.ToString() );
    }
}
