/*
 * Item shop panel. It copies the guild's shop items, sorts in-stock items ahead of sold-out ones
 * and then by priority, and builds the shop cells. A random greeting voice plays after the opening
 * tweens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// ショップタブ
public class GuildUI_ItemShop : GuildUIContentBase {
	private const int CHARACTER_ID = 20080;

    public GuildShop m_shop;

    private List<SvGuildShopItem> m_items = new List<SvGuildShopItem>();

    protected override string BGName { get { return "bg_65.png"; } }
    protected override string CharaTexName { get { return HeroUtil.GetTexturePath( CHARACTER_ID, CharacterData.CHARA_TEX_SIZE.L_SIZE, HeroAwakeningTypeDef.Normal ); } }

    public static GuildUIContentBase Create() {
        var m = ( GameObject )ResourceLoader.Load( "Assets/Resources/Prefabs/Interfaces/Guild/guild_itemshop.prefab" );
        var n = Instantiate( m ) as GameObject;
        var o = n.GetComponent< GuildUIContentBase >();
        return o;
    }

    public override void Open() {
        base.Open();

        // Starts empty because GuildUI creates a new panel for every switch.
        m_items.AddRange( Guild.ShopItemData );
        m_items.Sort( ( a, b ) => {
            // A stock_count of -1 always counts as in stock. For example, stock 5 with 5 bought
            // sorts after every in-stock item, and two in-stock items with priorities 2 and 4 are
            // listed with 2 first.
            bool a_stock = a.stock_count == -1 || a.buy_count < a.stock_count;
            bool b_stock = b.stock_count == -1 || b.buy_count < b.stock_count;
            if( a_stock == b_stock ) {
                return a.priority - b.priority;
            } else if( a_stock ) {
                return -1;
            } else {
                return 1;
            }
        } );

        m_shop.CreateCellItemShop( m_items,
			() => {
				// ショップ開いたら言わせる
				var chara_data = DataTableManager.GetData<CharacterData>( CHARACTER_ID );
				// Plays when the shop reports it opened, separate from the greeting below.
				HeroUtil.PlayCharacterVoice( chara_data, HERO_VOICE_ID.VOICE_4 );
			} );

		StartCoroutine( PlayVoice() );

		TutorialManager.RequestTutorial_Ingame( TutorialIngameDef.GUILD_ItemShop );
    }

	/// <summary>
	/// Same timing as the command shop: waits out the tweens, then chooses index 0 to 2.
	/// </summary>
	private IEnumerator PlayVoice() {
		// とりあえずショップ開いて喋らせる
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

    public void OnChange( int i ) {
        Debug.Log( i.ToString() );
    }
}
