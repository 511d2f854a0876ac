/*
 * Command exchange panel. On open it shows the comment widgets only for one member role. It reuses
 * the cached lineup if that was fetched within the refresh interval, and otherwise requests it
 * from the server. The commands are then sorted by priority and handed to the shop to build cells.
 * A random greeting voice plays once the opening tweens finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 交換所ハブ
public class GuildUI_CommandShop : GuildUIContentBase {
    public GuildShop m_shop;
    public UISprite m_comment_base;
    public GameObject m_comment_text;

    /// <summary>
    /// In seconds, compared with the age of Guild.ShopCommandGotTime.
    /// </summary>
    private const double LINE_UP_REFRESH_INTERVAL = 60;
    private const int CHARACTER_ID = 20081;

    private List<SvGuildShopCommand> m_commands = new List<SvGuildShopCommand>();
    protected override string BGName { get { return "bg_65.png"; } }
    protected override string CharaTexName { get { return HeroUtil.GetTexturePath( CHARACTER_ID, CharacterData.CHARA_TEX_SIZE.L_SIZE, HeroAwakeningTypeDef.Normal ); } }

    bool m_is_member;

    public static GuildUIContentBase Create() {
        var m = ( GameObject )ResourceLoader.Load( "Assets/Resources/Prefabs/Interfaces/Guild/guild_command_shop.prefab" );
        var n = Instantiate( m ) as GameObject;
        var o = n.GetComponent< GuildUIContentBase >();
        return o;
    }

    public override void Open() {
        base.Open();

        // The same check drives the comment widgets and the inverted flag passed to
        // CreateCellCommandShop.
        m_is_member = Guild.MyGuildMemberData.roll_status == 100;
        m_comment_base.enabled	= m_is_member;
        m_comment_text.SetActive( m_is_member );

        var time = TimeUtil.Now;
        // For example, data fetched at time t and reopened at t+45 s is reused, while a reopen at
        // t+61 s sends a new request.
        if ( Guild.ShopCommandData == null || ( time - Guild.ShopCommandGotTime ).TotalSeconds > LINE_UP_REFRESH_INTERVAL ) {
            var con = new ConnectBase();
            con.Request( GameGuildGetCommandShopLineupRequest.Create(),
                (success, resp) => {
                    // On failure nothing is cached or built; errors go through
                    // Guild.GuildErrorHandler.
                    if ( !success ) { return; }
                    var r = ( GameGuildGetCommandShopLineupResponse )resp;
                    Guild.ShopCommandData = r.lineup;
					Guild.ActiveCommands = r.active_commands;
                    CreateList();
                    // Stores the time Open ran, not the time the response arrived.
                    Guild.ShopCommandGotTime = time;
                }, false, true, Guild.GuildErrorHandler );
        }
        else {
            CreateList();
        }

		TutorialManager.RequestTutorial_Ingame( TutorialIngameDef.GUILD_CommandShop );

		StartCoroutine( PlayVoice() );
    }

	/// <summary>
	/// Waits for the opening tweens, then picks one of three voices; the integer Random.Range
	/// excludes its upper bound, so the index is 0 to 2.
	/// </summary>
	private IEnumerator PlayVoice() {
		// とりあえず交換所開いて喋らせる
		while( this.IsTweenPlaying ) {
			yield return null;
		}

		var voice_tbl = new HERO_VOICE_ID[ 3 ] {
			HERO_VOICE_ID.VOICE_1,
			HERO_VOICE_ID.VOICE_2,
			HERO_VOICE_ID.VOICE_3,
		};
		var chara_data = DataTableManager.GetData<CharacterData>( CHARACTER_ID );
		HeroUtil.PlayCharacterVoice( chara_data, voice_tbl[ UnityEngine.Random.Range( 0, 3 ) ] );
	}

    private void CreateList() {
        m_commands.Clear();
        m_commands.AddRange( Guild.ShopCommandData );
        // Ascending priority, so a command with priority 3 is listed before one with 7.
        m_commands.Sort( ( a, b ) => { return a.priority - b.priority; } );

        m_shop.CreateCellCommandShop( m_commands, !m_is_member ,
			() => {
				// 交換所開いたら鳴らさせて終了
				var chara_data = DataTableManager.GetData<CharacterData>( CHARACTER_ID );
				HeroUtil.PlayCharacterVoice( chara_data, HERO_VOICE_ID.VOICE_4 );
			}
		);
    }

    public void OnChange( int i ) {
        Debug.Log( i.ToString() );
    }
}
