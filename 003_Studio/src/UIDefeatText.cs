/*
 * Shows one line of battle log text on an NGUI label. The public setters fill a localized template
 * and pass it to SetDefeatText, which swaps color tokens for label color tags, loads the display
 * timer, activates the object and parks the tween at its start. Exec counts the timer down, then
 * plays the tween; the tween's finish callback, wired in Init, clears and hides the object. Init
 * must run first, since it wires that callback and sets the tween group and draw depth. The static
 * IsDrawStatusChangeText overloads decide whether a status change gets a line at all.
 */
using UnityEngine;

/// <summary>
/// 撃墜テキスト.
/// </summary>
public class UIDefeatText : MonoBehaviour {

	//================================================================
	// 定数定義
	//================================================================

	//! 表示時間
	private const float DEFEAT_TEXT_DRAW_TIME = 3.0f;

	//! プレイヤーカラーコード
	private static string PL_COL_CODE	= "{pl_color}";
	//! エネミーカラーコード
	private static string EN_COL_CODE   = "{en_color}";
	//! 撃墜テキストカラーコード
	private static string DEFEAT_COL_CODE = "{defeat_color}";
	//! ステータステキスト関連カラーコード
	private static string ST_COL_CODE = "{st_color}";
	/// <summary>
	/// These are the tokens for the raised and lowered value parts of a status line. Each token is
	/// wrapped in braces and none contains another, so they never collide with the other tokens.
	/// </summary>
	private static string ST_VAL_UP_COL_CODE = "{st_val_up_color}";
	private static string ST_VAL_DOWN_COL_CODE = "{st_val_down_color}";
	//! 行動不能テキストカラーコード
	private static string DEAD_COL_CODE = "{dead_color}";
	//! パッシブスキル関連カラーコード
	private static string PSV_COL_CODE = "{psv_color}";
	//! カラーコード終了
	private static string END_COL_CODE   = "{col_end}";

	//! プレイヤーカラー
	private static string m_pl_color 	     = "[00adff]";
	//! エネミーカラー
	private static string m_en_color         = "[ff6633]";
	//! 撃墜テキストカラー
	private static string m_defeat_color     = "[ffffff]";
	//! 行動不能テキストカラー
	private static string m_dead_color       = "[aaaaaa]";

	//! ステータステキスト関連カラーコード
	private static string m_st_color         = "[66ff66]";
	/// <summary>
	/// The replacement values use NGUI's bracketed hex color markup, which UILabel reads when it
	/// renders, and the end token becomes "[-]", which closes the most recent color.
	/// </summary>
	private static string m_st_val_up_color  = "[ffff00]";
	private static string m_st_val_down_color= "[9393ff]";

	//! パッシブスキル関連カラーコード
	private static string m_psv_color        = "[66ff66]";

	//================================================================
	// SerializeField
	//================================================================

	/// <summary>
	/// ラベル.
	/// </summary>
	[SerializeField]
	private UILabel m_label;

	/// <summary>
	/// This tween plays the text out. Init disables it and gives it this text's group, and Exec
	/// starts it once the display time has run out.
	/// </summary>
	[SerializeField]
	private UITweener m_tween;

	//================================================================
	// 内部データ
	//================================================================

	/// <summary>
	/// オブジェクトの存在時間
	/// </summary>
	public float m_timer = 0.0f;

	//! フラグ
	public bool m_flag;

	//! インデックス
	public int m_index;

	//================================================================
	// publicメソッド/インタフェース
	//================================================================

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init( int idx) {
		// The index sets both the tween group and the label depth below, so texts with different
		// indices get separate groups and draw orders, with higher indices drawn on top.
		m_index = idx;
		m_timer = 0.0f;
		m_flag = false;

		// TweenFinish付加
		m_tween.AddOnFinished(new EventDelegate(new EventDelegate.Callback( OnTweenFinished)));
		// The tween stays disabled so it cannot run before Exec starts it. When it finishes, the
		// callback added just above calls OnTweenFinished.
		m_tween.enabled = false;
		m_tween.tweenGroup = m_index;

		// 表示の優先順位
		m_label.depth = 100 + m_index;
	}

	//-------------------------------

	/// <summary>
	/// 各種撃墜テキスト
	/// </summary>
    /// <param name="str">文字列</param>
	private void SetDefeatText( string str) {
		// カラーコードを置換
		str = str.Replace( PL_COL_CODE, m_pl_color);
		// The replacement order does not change the result: no token is a substring of another,
		// and the tag values contain no braces that a later Replace could match.
		str = str.Replace( EN_COL_CODE, m_en_color);
		str = str.Replace( DEFEAT_COL_CODE, m_defeat_color);
		str = str.Replace( DEAD_COL_CODE, m_dead_color);
		// "{col_end}" becomes NGUI's "[-]", which ends the color that was opened most recently.
		str = str.Replace( END_COL_CODE, "[-]");

		str = str.Replace( ST_COL_CODE, m_st_color);
		str = str.Replace( ST_VAL_UP_COL_CODE, m_st_val_up_color);
		str = str.Replace( ST_VAL_DOWN_COL_CODE, m_st_val_down_color);

		str = str.Replace( PSV_COL_CODE, m_psv_color);

        // From this point the text is live: m_flag marks it in use, and the timer holds it fully
        // shown for DEFEAT_TEXT_DRAW_TIME of Exec countdown.
        m_flag = true;
        m_timer = DEFEAT_TEXT_DRAW_TIME;
        m_label.text = str;
        this.gameObject.SetActive( true);
        // Rewinding and then disabling the tween shows the label in its start state and keeps it
        // there, even if a previous play-out was still running when this call came in.
        m_tween.ResetToBeginning();
		m_tween.enabled = false;
    }

	/// <summary>
	/// 敵キャラ撃墜記録.
	/// </summary>
	public void SetDefeatTextEnemyChara( string chara_name_1) {
		// Names are inserted before SetDefeatText's color pass, so color tokens written around the
		// name placeholder in the template are resolved afterwards.
		string format_text = Localization.Get("BTL_DEFEAT_TEXT_CHARA_1");
		format_text = format_text.Replace( "{chara_name_1}", chara_name_1);
		
		SetDefeatText( format_text);
	}

	/// <summary>
	/// 敵キャラ撃墜記録.
	/// </summary>
	public void SetDefeatTextEnemyChara( string chara_name_1, string chara_name_2) {
		// Each placeholder is replaced at every place it occurs in the template, not only the
		// first.
		string format_text = Localization.Get("BTL_DEFEAT_TEXT_CHARA_2");
		format_text = format_text.Replace( "{chara_name_1}", chara_name_1);
		format_text = format_text.Replace( "{chara_name_2}", chara_name_2);
		
		SetDefeatText( format_text);
	}

	/// <summary>
	/// 自キャラ撃墜記録.
	/// </summary>
	public void SetDefeatTextMyChara( string chara_name_1) {
		string format_text = Localization.Get("BTL_DEFEAT_TEXT_MY_CHARA");
		format_text = format_text.Replace( "{chara_name_1}", chara_name_1);
		
		SetDefeatText( format_text);
	}

	//-------------------------------

	/// <summary>
	/// 自艦撃墜記録.
	/// </summary>
	public void SetDefeatTextMyShip( string ship_name_1) {
		string format_text = Localization.Get("BTL_DEFEAT_TEXT_MY_SHIP");
		format_text = format_text.Replace( "{ship_name_1}", ship_name_1);
		
		SetDefeatText( format_text);
	}

	/// <summary>
	/// 敵艦撃墜記録.
	/// </summary>
	public void SetDefeatTextEnemyShip( string ship_name_1) {
		string format_text = Localization.Get("BTL_DEFEAT_TEXT_ENEMY_SHIP");
		format_text = format_text.Replace( "{ship_name_1}", ship_name_1);
		
		SetDefeatText( format_text);
	}

	/// <summary>
	/// 敵砦撃墜記録.
	/// </summary>
	public void SetDefeatTextEnemyFort( string ship_name_1) {
		// The fort template uses the same "{ship_name_1}" placeholder as the ship templates, so
		// the fort's name arrives in the ship_name_1 parameter.
		string format_text = Localization.Get("BTL_DEFEAT_TEXT_ENEMY_FORT");
		format_text = format_text.Replace( "{ship_name_1}", ship_name_1);
		
		SetDefeatText( format_text);
	}

	/// <summary>
	/// 敵モンスター撃墜記録.
	/// </summary>
	public void SetDefeatTextEnemyMonster( string ship_name_1) {
		// Monsters also reuse the "{ship_name_1}" placeholder for their name.
		string format_text = Localization.Get("BTL_DEFEAT_TEXT_ENEMY_MONSTER");
		format_text = format_text.Replace( "{ship_name_1}", ship_name_1);
		
		SetDefeatText( format_text);
	}

	//---------------------------------

	/// <summary>
	/// 敵艦＋キャラ撃墜記録.
	/// </summary>
	public void SetDefeatTextEnemyShipChara( string ship_name_1, string chara_name_1) {
		// The ship name is filled in before the character name. If the ship name itself contained
		// "{chara_name_1}", the second Replace would rewrite that part too.
		string format_text = Localization.Get("BTL_DEFEAT_TEXT_ENEMY_SHIP_CHARA");
		format_text = format_text.Replace( "{ship_name_1}", ship_name_1);
		format_text = format_text.Replace( "{chara_name_1}", chara_name_1);

        SetDefeatText(format_text);
    }

	/// <summary>
	/// 敵砦＋キャラ撃墜記録.
	/// </summary>
	public void SetDefeatTextEnemyFortChara( string ship_name_1, string chara_name_1) {
		string format_text = Localization.Get("BTL_DEFEAT_TEXT_ENEMY_FORT_CHARA");
		format_text = format_text.Replace( "{ship_name_1}", ship_name_1);
		format_text = format_text.Replace( "{chara_name_1}", chara_name_1);
		
		SetDefeatText( format_text);
	}

	/// <summary>
	/// 敵モンスター＋キャラ撃墜記録.
	/// </summary>
	public void SetDefeatTextEnemyMonsterChara( string ship_name_1, string chara_name_1) {
		string format_text = Localization.Get("BTL_DEFEAT_TEXT_ENEMY_MONSTER_CHARA");
		format_text = format_text.Replace( "{ship_name_1}", ship_name_1);
		format_text = format_text.Replace( "{chara_name_1}", chara_name_1);
		
		SetDefeatText( format_text);
	}

	//---------------------------------

	/// <summary>
	/// テキストを表示可能か
	/// </summary>
	public static bool IsDrawStatusChangeText( BtlObject btl_obj, PASSIVE_TYPE passive_type, float val) {
		// The decision takes two passes. The first switch admits the listed types and drops an
		// enemy's rise, and the second vetoes based on what the object is; types in neither list
		// stay false. Example: an enemy ATTACK_CHANGE with val 1.2 is dropped in the first pass,
		// while with val 0.8 it passes unless the object has no weapon.
		bool success = false;

		switch ( passive_type) {
		case PASSIVE_TYPE.ATTACK_CHANGE:
		case PASSIVE_TYPE.ATK_SPD_CHANGE:
		case PASSIVE_TYPE.RANGE_CHANGE:
		case PASSIVE_TYPE.HIT_RANGE_CHANGE:
		case PASSIVE_TYPE.SPEED_CHANGE:
		case PASSIVE_TYPE.HP_CHANGE:
		case PASSIVE_TYPE.SKILL_RELOAD:
		case PASSIVE_TYPE.HOUGEKI_TEC_CHANGE:
		case PASSIVE_TYPE.SOUTEN_TEC_CHANGE:
			success = true;
			// 敵側の上昇は表示しない
			if ( BtlFunc.GetPlayerType( btl_obj.m_pl_idx) == PLAYER_TYPE.ENEMY && val >= 1.0f) {
				success = false;
			}
			break;
		// For guard the test is inverted: an enemy with val 0.9 is hidden, and one with val 1.1 is
		// shown.
		case PASSIVE_TYPE.GUARD_CHANGE:
			success = true;
			// 敵側の防御上昇(1未満)は表示しない
			if ( BtlFunc.GetPlayerType( btl_obj.m_pl_idx) == PLAYER_TYPE.ENEMY && val < 1.0f) {
				success = false;
			}
			break;
		}

		// 砲が積んでいない場合、攻撃関連の変化はログに表示されない
		bool had_weapon = BtlFunc.IsShipObjectHadWeapon( btl_obj);
		switch ( passive_type) {
			// 生存能力に関するバフはどの船にも適応する。どちらとも
		case PASSIVE_TYPE.ATTACK_CHANGE:
			if ( had_weapon == false) {
				success = false;
			}
			break;
			
		case PASSIVE_TYPE.ATK_SPD_CHANGE:
			if ( had_weapon == false) {
				success = false;
			}
			break;
			
		case PASSIVE_TYPE.RANGE_CHANGE:
			if ( had_weapon == false) {
				success = false;
			}
			break;
			
		case PASSIVE_TYPE.HIT_RANGE_CHANGE:
			if ( had_weapon == false) {
				success = false;
			}
			break;
			
		// Speed and the two technique changes are hidden for any ShipObject, armed or not.
		// HP_CHANGE, SKILL_RELOAD and GUARD_CHANGE have no check in this pass.
		case PASSIVE_TYPE.SPEED_CHANGE:
			if ( btl_obj is ShipObject) {
				success = false;
			}
			break;

		case PASSIVE_TYPE.HOUGEKI_TEC_CHANGE:
			if ( btl_obj is ShipObject) {
				success = false;
			}
			break;

		case PASSIVE_TYPE.SOUTEN_TEC_CHANGE:
			if ( btl_obj is ShipObject) {
				success = false;
			}
			break;

		default:
			break;
		}
		
		return success;
	}

	/// <summary>
	/// The same two-pass rule applies to timed status changes. An enemy's GUARD_UP or GUARD_DOWN
	/// with val below 1.0 is hidden whichever of the two it is, and BUFF_VALUE_CUT, both reload
	/// types and both guard types skip the second pass.
	/// </summary>
	public static bool IsDrawStatusChangeText( BtlObject btl_obj, STATUS_CHANGE_TYPE st_type, float val) {
		bool success = false;
		
		switch ( st_type) {
		case STATUS_CHANGE_TYPE.ATK_UP:
		case STATUS_CHANGE_TYPE.SPD_UP:
		case STATUS_CHANGE_TYPE.ATK_SPD_UP:
		case STATUS_CHANGE_TYPE.ATK_DOWN:
		case STATUS_CHANGE_TYPE.SPD_DOWN:
		case STATUS_CHANGE_TYPE.ATK_SPD_DOWN:
		case STATUS_CHANGE_TYPE.RANGE_CHANGE:
		case STATUS_CHANGE_TYPE.HIT_RANGE_CHANGE:
		case STATUS_CHANGE_TYPE.HOUGEKI_TEC_UP:
		case STATUS_CHANGE_TYPE.SOUTEN_TEC_UP:
		case STATUS_CHANGE_TYPE.HOUGEKI_TEC_DOWN:
		case STATUS_CHANGE_TYPE.SOUTEN_TEC_DOWN:
		case STATUS_CHANGE_TYPE.SKILL_RELOAD_UP:
		case STATUS_CHANGE_TYPE.SKILL_RELOAD_DOWN:
		case STATUS_CHANGE_TYPE.BUFF_VALUE_CUT:
			success = true;
			// 敵側の上昇は表示しない
			if ( BtlFunc.GetPlayerType( btl_obj.m_pl_idx) == PLAYER_TYPE.ENEMY && val >= 1.0f) {
				success = false;
			}
			
			break;
		case STATUS_CHANGE_TYPE.GUARD_UP:
		case STATUS_CHANGE_TYPE.GUARD_DOWN:
			success = true;
			// 敵側の防御上昇(1未満)は表示しない
			if ( BtlFunc.GetPlayerType( btl_obj.m_pl_idx) == PLAYER_TYPE.ENEMY && val < 1.0f) {
				success = false;
			}
			break;
		}

		// 砲が積んでいない場合、攻撃関連の変化はログに表示されない
		bool had_weapon = BtlFunc.IsShipObjectHadWeapon( btl_obj);
		// UP and DOWN types of one stat share a rule: attack, attack speed, range and hit range
		// need a weapon, and speed and technique are hidden on a ShipObject.
		switch ( st_type) {
			// 生存能力に関するバフはどの船にも適応する。どちらとも
		case STATUS_CHANGE_TYPE.ATK_UP:
			if ( had_weapon == false) {
				success = false;
			}
			break;

		case STATUS_CHANGE_TYPE.SPD_UP:
			if ( btl_obj is ShipObject) {
				success = false;
			}
			break;

		case STATUS_CHANGE_TYPE.ATK_SPD_UP:
			if ( had_weapon == false) {
				success = false;
			}
			break;
			
		case STATUS_CHANGE_TYPE.RANGE_CHANGE:
			if ( had_weapon == false) {
				success = false;
			}
			break;
			
		case STATUS_CHANGE_TYPE.HIT_RANGE_CHANGE:
			if ( had_weapon == false) {
				success = false;
			}
			break;

		case STATUS_CHANGE_TYPE.HOUGEKI_TEC_UP:
			if ( btl_obj is ShipObject) {
				success = false;
			}
			break;
			
		case STATUS_CHANGE_TYPE.SOUTEN_TEC_UP:
			if ( btl_obj is ShipObject) {
				success = false;
			}
			break;

		case STATUS_CHANGE_TYPE.ATK_DOWN:
			if ( had_weapon == false) {
				success = false;
			}
			break;
			
		case STATUS_CHANGE_TYPE.SPD_DOWN:
			if ( btl_obj is ShipObject) {
				success = false;
			}
			break;
			
		case STATUS_CHANGE_TYPE.ATK_SPD_DOWN:
			if ( had_weapon == false) {
				success = false;
			}
			break;

		case STATUS_CHANGE_TYPE.HOUGEKI_TEC_DOWN:
			if ( btl_obj is ShipObject) {
				success = false;
			}
			break;
			
		case STATUS_CHANGE_TYPE.SOUTEN_TEC_DOWN:
			if ( btl_obj is ShipObject) {
				success = false;
			}
			break;

		default:
			break;
		}

		return success;
	}

	/// <summary>
	/// ステータス変更
	/// </summary>
	public void SetStatusChangeText( PLAYER_TYPE pl_type, string name, PASSIVE_TYPE passive_type, float val, float coef) {
		// ステータスと増減の名称を取得
		string st_name = string.Empty;
		string val_name = string.Empty;
		bool success = false;
		// val is a multiplier around 1.0. success picks the UP or DOWN template, and showVal
		// becomes the distance of the percentage from 100: a percentage of 120 gives UP with 20,
		// and one of 85 gives DOWN with -15, printed as 15 after BtlAbsI.
		int showVal = BtlFunc.ToPercentage( val, coef);

		switch ( passive_type) {
		case PASSIVE_TYPE.ATTACK_CHANGE:
			val_name = Localization.Get( "BTL_ST_LOG_ATK");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case PASSIVE_TYPE.ATK_SPD_CHANGE:
			val_name = Localization.Get( "BTL_ST_LOG_ATK_SPD");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case PASSIVE_TYPE.RANGE_CHANGE:
			val_name = Localization.Get( "BTL_ST_LOG_RANGE");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case PASSIVE_TYPE.HIT_RANGE_CHANGE:
			val_name = Localization.Get( "BTL_ST_LOG_HIT_RANGE");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case PASSIVE_TYPE.SPEED_CHANGE:
			val_name = Localization.Get( "BTL_ST_LOG_SPD");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case PASSIVE_TYPE.GUARD_CHANGE:
			val_name = Localization.Get( "BTL_ST_LOG_GUARD");
			// Guard is inverted: val below 1.0 picks the UP template and showVal becomes 100 minus
			// the percentage. A percentage of 80 shows UP 20, and one of 110 shows DOWN with -10,
			// printed as 10.
			success = val < 1f;
			showVal = 100 - showVal;
			break;
			
		case PASSIVE_TYPE.HP_CHANGE:
			val_name = Localization.Get( "BTL_ST_LOG_HP");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case PASSIVE_TYPE.SKILL_RELOAD:
			val_name = Localization.Get( "BTL_ST_LOG_SKILL_RELOAD");
			success = val >= 1f;
			showVal -= 100;
			break;

		case PASSIVE_TYPE.HOUGEKI_TEC_CHANGE:
			val_name = Localization.Get( "BTL_ST_LOG_HOUGEKI_TEC");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case PASSIVE_TYPE.SOUTEN_TEC_CHANGE:
			val_name = Localization.Get( "BTL_ST_LOG_SOUTEN_TEC");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		// An unlisted type leaves val_name empty, success false and showVal as the raw percentage,
		// so it prints the DOWN template with an empty "{param}".
		default:
			break;
		}

		showVal = BtlFunc.BtlAbsI( showVal);

		string down_up = string.Empty;
		// Only PLAYER selects the _PL templates; every other side value gets _EN.
		if ( pl_type == PLAYER_TYPE.PLAYER) {
			down_up = "PL";
		}
		else {
			down_up = "EN";
		}

		// The template key joins the two choices: a rise on an enemy gives
		// "BTL_STATUS_TEXT_UP_EN".
		if ( success == true) {
			st_name = Localization.Get( "BTL_STATUS_TEXT_UP_" + down_up);
		}
		else {
			st_name = Localization.Get( "BTL_STATUS_TEXT_DOWN_" + down_up);
		}
		
		// 表示
		st_name = st_name.Replace( "{name}", name);
		// "{name}", "{param}" and "{val}" are filled here, before the color tokens are resolved in
		// SetDefeatText.
		st_name = st_name.Replace( "{param}", val_name);
		st_name = st_name.Replace( "{val}", showVal.ToString());
		
		SetDefeatText( st_name);
	}
	
	/// <summary>
	/// ステータス変更
	/// </summary>
	public void SetStatusChangeText( PLAYER_TYPE pl_type, string name, STATUS_CHANGE_TYPE st_type, float val, float coef) {
		// ステータスと増減の名称を取得
		string st_name = string.Empty;
		string val_name = string.Empty;
		bool success = false;
		// The UP or DOWN in the type name does not pick the template. ATK_DOWN with val 1.1 still
		// uses the UP text, because only val compared with 1.0 decides, with guard inverted as in
		// the passive overload.
		int showVal = BtlFunc.ToPercentage( val, coef);
		
		switch ( st_type) {
		case STATUS_CHANGE_TYPE.ATK_UP:
			val_name = Localization.Get( "BTL_ST_LOG_ATK");
			success = val >= 1f;
			showVal -= 100;
			break;
		
		case STATUS_CHANGE_TYPE.SPD_UP:
			val_name = Localization.Get( "BTL_ST_LOG_SPD");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case STATUS_CHANGE_TYPE.ATK_SPD_UP:
			val_name = Localization.Get( "BTL_ST_LOG_ATK_SPD");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case STATUS_CHANGE_TYPE.GUARD_UP:
			val_name = Localization.Get( "BTL_ST_LOG_GUARD");
			success = val < 1f;
			showVal = 100 - showVal;
			break;
			
		case STATUS_CHANGE_TYPE.RANGE_CHANGE:
			val_name = Localization.Get( "BTL_ST_LOG_RANGE");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case STATUS_CHANGE_TYPE.HIT_RANGE_CHANGE:
			val_name = Localization.Get( "BTL_ST_LOG_HIT_RANGE");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case STATUS_CHANGE_TYPE.HOUGEKI_TEC_UP:
			val_name = Localization.Get( "BTL_ST_LOG_HOUGEKI_TEC");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case STATUS_CHANGE_TYPE.SOUTEN_TEC_UP:
			val_name = Localization.Get( "BTL_ST_LOG_SOUTEN_TEC");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case STATUS_CHANGE_TYPE.ATK_DOWN:
			val_name = Localization.Get( "BTL_ST_LOG_ATK");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case STATUS_CHANGE_TYPE.SPD_DOWN:
			val_name = Localization.Get( "BTL_ST_LOG_SPD");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case STATUS_CHANGE_TYPE.ATK_SPD_DOWN:
			val_name = Localization.Get( "BTL_ST_LOG_ATK_SPD");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case STATUS_CHANGE_TYPE.GUARD_DOWN:
			val_name = Localization.Get( "BTL_ST_LOG_GUARD");
			success = val < 1f;
			showVal = 100 - showVal;
			break;
			
		case STATUS_CHANGE_TYPE.HOUGEKI_TEC_DOWN:
			val_name = Localization.Get( "BTL_ST_LOG_HOUGEKI_TEC");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case STATUS_CHANGE_TYPE.SOUTEN_TEC_DOWN:
			val_name = Localization.Get( "BTL_ST_LOG_SOUTEN_TEC");
			success = val >= 1f;
			showVal -= 100;
			break;
		
		case STATUS_CHANGE_TYPE.SKILL_RELOAD_UP:
			val_name = Localization.Get( "BTL_ST_LOG_SKILL_RELOAD");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case STATUS_CHANGE_TYPE.SKILL_RELOAD_DOWN:
			val_name = Localization.Get( "BTL_ST_LOG_SKILL_RELOAD");
			success = val >= 1f;
			showVal -= 100;
			break;
			
		case STATUS_CHANGE_TYPE.BUFF_VALUE_CUT:
			val_name = Localization.Get( "BTL_ST_LOG_BUFF_DOWN");
			success = val >= 1f;
			showVal -= 100;
			break;
		}

		// A type without a case here reaches this point with an empty val_name, success false and
		// an unadjusted percentage.
		showVal = BtlFunc.BtlAbsI( showVal);

		string down_up = string.Empty;
		if ( pl_type == PLAYER_TYPE.PLAYER) {
			down_up = "PL";
		}
		else {
			down_up = "EN";
		}

		if ( success == true) {
			st_name = Localization.Get( "BTL_STATUS_TEXT_UP_" + down_up);
		}
		else {
			st_name = Localization.Get( "BTL_STATUS_TEXT_DOWN_" + down_up);
		}

		// 表示
		st_name = st_name.Replace( "{name}", name);
		st_name = st_name.Replace( "{param}", val_name);
		st_name = st_name.Replace( "{val}", showVal.ToString());
		
		SetDefeatText( st_name);
	}

	/// <summary>
	/// 毎フレーム実行
	/// </summary>
	public void Exec() {
		// Counting happens only while the timer is positive, so Exec does nothing before any text
		// is set or after the play-out has started. If GetFrameTime returned 0.016 on every frame,
		// the 3.0 timer would run out on the 188th call.
		if ( m_timer > 0f) {
			m_timer -= BtlFunc.GetFrameTime( false);
			if ( m_timer <= 0.0f) {
				// Clamping the timer to zero makes later calls skip this block, so the tween is
				// started once per text.
				m_timer = 0.0f;
				m_tween.ResetToBeginning();
				m_tween.PlayForward();
			}
		}
	}

	/// <summary>
	/// 終了アニメーション終了通知.
	/// </summary>
	public void OnTweenFinished() {
		// This returns the object to the idle state Init left it in. It is deactivated before
		// SortDefeatPosition runs, so that call already sees it hidden.
		m_flag = false;
		m_timer = 0;
		m_label.text = string.Empty;
		this.gameObject.SetActive( false);

		BtlUI.Instance.defeatInfo.SortDefeatPosition();
	}

	/// <summary>
	/// パッシブスキルテキストを表示
	/// </summary>
	public void SetPassiveSkillText( int pl_idx, string chara_name, string skill_name) {
		// Only player-side passive skills produce a line. For any other side the enemy template is
		// fetched and the method returns without showing anything.
		PLAYER_TYPE pl_type = BtlFunc.GetPlayerType( pl_idx);

		string text = string.Empty;
		if ( pl_type == PLAYER_TYPE.PLAYER) {
			text = Localization.Get( "BTL_ST_LOG_PSV_SKILL_PL");
		}
		else {
			text = Localization.Get( "BTL_ST_LOG_PSV_SKILL_EN");
			return;
		}

		// 表示
		text = text.Replace( "{0}", chara_name);
		// "{0}" and "{1}" are filled with Replace rather than string.Format, so the other brace
		// tokens in the template, such as the color codes, pass through untouched.
		text = text.Replace( "{1}", skill_name);
		
		SetDefeatText( text);
	}
}
