using UnityEngine;
using System.Collections.Generic;


public class BtlFunc
{
	// -------- 定数.
	public static int PROFILE_LV_OFF		= 0;		// プロファイラー、OFF.
	public static int PROFILE_LV_CATEGORY	= 1;		// プロファイラー、カテゴリーレベル.
	public static int PROFILE_LV_CLASS		= 2;		// プロファイラー、クラスレベル.
	public static int PROFILE_LV_DETAIL		= 3;		// プロファイラー、詳細レベル.
	public static int PROFILE_LV_MAX		= 4;		// プロファイラー、LVの最大数.

	// ステータス変化倍率のインデックス（与ダメージ）.
	private const int ST_RATE_DAMAGE_SHIP_MIKATA	= 30;
	private const int ST_RATE_DAMAGE_CHARA_MIKATA	= 31;
	private const int ST_RATE_DAMAGE_MONSTER_TEKI	= 32;
	private const int ST_RATE_DAMAGE_SHIP_MOTHER	= 33;
	private const int ST_RATE_DAMAGE_SHIP_TRANS		= 34;
	private const int ST_RATE_DAMAGE_SHIP_ARMOR		= 35;
	private const int ST_RATE_DAMAGE_SHIP_FRIGATE	= 36;
	private const int ST_RATE_DAMAGE_SWORD			= 37;
	private const int ST_RATE_DAMAGE_GUNNER			= 38;
	private const int ST_RATE_DAMAGE_GIANT			= 39;
	private const int ST_RATE_DAMAGE_THIEF			= 40;
	private const int ST_RATE_DAMAGE_FLY			= 41;
	private const int ST_RATE_DAMAGE_CASTER			= 42;
	private const int ST_RATE_DAMAGE_HEALER			= 43;
	private const int ST_RATE_DAMAGE_KNIGHT			= 44;
	private const int ST_RATE_DAMAGE_SHIELD			= 45;
	private const int ST_RATE_DAMAGE_CANNONEER		= 46;
	private const int ST_RATE_DAMAGE_SUPPORT		= 47;
	private const int ST_RATE_DAMAGE_ACTIVE_SKILL	= 48;
	private const int ST_RATE_DAMAGE_UNIT_ATTACK	= 49;
	// ステータス変化倍率のインデックス（ダメージカット）.
	private const int ST_RATE_CUT_SHIP_MIKATA		= 50;
	private const int ST_RATE_CUT_CHARA_MIKATA		= 51;
	private const int ST_RATE_CUT_MONSTER_TEKI		= 52;
	private const int ST_RATE_CUT_SHIP_MOTHER		= 53;
	private const int ST_RATE_CUT_SHIP_TRANS		= 54;
	private const int ST_RATE_CUT_SHIP_ARMOR		= 55;
	private const int ST_RATE_CUT_SHIP_FRIGATE		= 56;
	private const int ST_RATE_CUT_SWORD				= 57;
	private const int ST_RATE_CUT_GUNNER			= 58;
	private const int ST_RATE_CUT_GIANT				= 59;
	private const int ST_RATE_CUT_THIEF				= 60;
	private const int ST_RATE_CUT_FLY				= 61;
	private const int ST_RATE_CUT_CASTER			= 62;
	private const int ST_RATE_CUT_HEALER			= 63;
	private const int ST_RATE_CUT_KNIGHT			= 64;
	private const int ST_RATE_CUT_SHIELD			= 65;
	private const int ST_RATE_CUT_CANNONEER			= 66;
	private const int ST_RATE_CUT_SUPPORT			= 67;
	// ステータス変化倍率のインデックス（貫通）.
	private const int ST_RATE_DAMAGE_PIERCE			= 89;
	private const int ST_RATE_DAMAGE_SPIERCE		= 90;

	// -------- ワーク.
	// ブラストエフェクトで使用するワーク.
	public static List<BtlObject> s_work_btl_object_list = new List<BtlObject>();

	// -------- static 変数.
	public static int s_attack_uniq;					// 攻撃のユニーク.
	public static int s_profile_lv;						// プロファイラーレベル。0:OFF. 1:呼び出し元.
	public static int s_attack_motion_uniq;				// 攻撃モーションのユニーク.
	private static System.Random s_rand = null;			// 乱数.

	// -------- ノードの名前関連.
	public static string[] s_btl_node_name = new string[] 
	{
		"vector",			// １つ目は船の姿勢制御用のダミー.
		"chest",			// キャラのセンター.
		"weapon_r",			// 武器右手.
		"weapon_l",			// 武器左手.
	};
	public static string[] s_btl_base_obj_node_name = new string[] 
	{
		"_baseobj_01_",
		"_baseobj_02_",
		"_baseobj_03_",
		"_baseobj_04_",
		"_baseobj_05_",
	};
	public static string[] s_btl_ship_obj_node_name = new string[] 
	{
		"_shipobj_01_",
		"_shipobj_02_",
		"_shipobj_03_",
		"_shipobj_04_",
		"_shipobj_05_",
		"_shipobj_06_",
		"_shipobj_07_",
		"_shipobj_08_",
		"_shipobj_09_",
		"_shipobj_10_",
		"_shipobj_11_",
		"_shipobj_12_",
		"_shipobj_13_",
		"_shipobj_14_",
		"_shipobj_15_",
		"_shipobj_16_",
		"_shipobj_17_",
		"_shipobj_18_",
		"_shipobj_19_",
		"_shipobj_20_",
		"_shipobj_21_",
		"_shipobj_22_",
		"_shipobj_23_",
		"_shipobj_24_",
		"_shipobj_25_",
		"_shipobj_26_",
		"_shipobj_27_",
		"_shipobj_28_",
		"_shipobj_29_",
		"_shipobj_30_",
		MastNodeConst.s_mast_node_name,
	};
	public static string[] s_btl_cannon_node_name = new string[]
	{
		"_basecannon_01_",
		"_basecannon_02_",
		"_basecannon_03_",
		"_basecannon_04_",
		"_basecannon_05_",
		"_basecannon_06_",
		"_basecannon_07_",
		"_basecannon_08_",
		"_basecannon_09_",
		"_basecannon_10_",
		"_basecannon_11_",
		"_basecannon_12_",
		"_basecannon_13_",
		"_basecannon_14_",
	};
	public static string[] s_btl_ram_node_name = new string[]
	{
		"_embolum_01_",
	};
	public static string[] s_btl_mast_node_name = new string[]
	{
		"_mast_01_",
		"_mast_02_",
		"_mast_03_",
	};
	public static string[] s_btl_hero_node_name = new string[]
	{
		"_heropos_01_",
		"_heropos_02_",
		"_heropos_03_",
		"_heropos_04_",
		"_heropos_05_",
	};
	public static string s_btl_flag = "_common_flag_";			// 船の旗に共通する文字列.
	public static string s_btl_ram = "_embolum_";				// 船の衝角に共通する文字列.
	public static string s_btl_grid = "_grid_";					// グリットに共通する文字列.

	// -------- デバッグ用関数.
	public static void DEBUG_BREAK()
	{
#if BTLDEBUG_PRINT
		Debug.Break();
#endif
	}
	public static void DEBUG_EXCEPTION()
	{
		throw new GeneralException();
	}
	public static void DEBUG_WARNING( string str )
	{
#if BTLDEBUG_PRINT
		Debug.LogWarning( str );
#endif
	}
	public static void DEBUG_LOG( string str )
	{
#if BTLDEBUG_PRINT
		Debug.Log( str );
#endif
	}
	public static void PROFILE_START( string str, int lv = 1 )
	{
#if BTLDEBUG_PROFILER
		if( PROFILE_LV_CATEGORY <= s_profile_lv )
		{
			UnityEngine.Profiling.Profiler.BeginSample( str );
		}
#endif
	}
	public static void PROFILE_END(  int lv = 1 )
	{
#if BTLDEBUG_PROFILER
		if( PROFILE_LV_CATEGORY <= s_profile_lv )
		{
			UnityEngine.Profiling.Profiler.EndSample();
		}
#endif
	}

	// -------- 静的変数初期化用.
	public static void Init()
	{
		SetStringTable();
		s_attack_uniq = 0;
		s_profile_lv = 0;
		s_attack_motion_uniq = 0;
	}

	// -------- 文字列変換テーブル生成.
	// 各要素の文字列が必要で、ToStringのパフォーマンスがよくないという場合に使用する.
	public static string[] s_str_hit_tgt;
	public static string[] s_str_fly_tgt_type;
	public static string[] s_str_passive_tgt;
	public static string[] s_str_passive_type;
	public static string[] s_str_btl_ship_type;
	public static string[] s_str_btl_tgt_type;
	public static string[] s_str_damage_type;
	public static string[] s_str_skill_condition;

	public static void SetStringTable()
	{
		// HIT_TGT.
		s_str_hit_tgt = new string[ (int)HIT_TGT.MAX ];
		for( int i = 0; i < (int)HIT_TGT.MAX; i++ )
		{
			HIT_TGT enmu_val = (HIT_TGT)i;
			s_str_hit_tgt[i] = enmu_val.ToString();
		}

		// FLY_TGT_TYPE.
		s_str_fly_tgt_type = new string[ (int)FLY_TGT_TYPE.MAX ];
		for( int i = 0; i < (int)FLY_TGT_TYPE.MAX; i++ )
		{
			FLY_TGT_TYPE enmu_val = (FLY_TGT_TYPE)i;
			s_str_fly_tgt_type[i] = enmu_val.ToString();
		}

		// PASSIVE_TGT.
		s_str_passive_tgt = new string[ (int)PASSIVE_TGT.MAX ];
		for( int i = 0; i < (int)PASSIVE_TGT.MAX; i++ )
		{
			PASSIVE_TGT enmu_val = (PASSIVE_TGT)i;
			s_str_passive_tgt[i] = enmu_val.ToString();
		}

		// PASSIVE_TYPE.
		s_str_passive_type = new string[ (int)PASSIVE_TYPE.MAX ];
		for( int i = 0; i < (int)PASSIVE_TYPE.MAX; i++ )
		{
			PASSIVE_TYPE enmu_val = (PASSIVE_TYPE)i;
			s_str_passive_type[i] = enmu_val.ToString();
		}

		// BTL_SHIP_TYPE.
		s_str_btl_ship_type = new string[ (int)BTL_SHIP_TYPE.NUM ];
		for( int i = 0; i < (int)BTL_SHIP_TYPE.NUM; i++ )
		{
			BTL_SHIP_TYPE enmu_val = (BTL_SHIP_TYPE)i;
			s_str_btl_ship_type[i] = enmu_val.ToString();
		}

		// BTL_TGT_TYPE.
		s_str_btl_tgt_type = new string[ (int)BTL_TGT_TYPE.NUM ];
		for( int i = 0; i < (int)BTL_TGT_TYPE.NUM; i++ )
		{
			BTL_TGT_TYPE enmu_val = (BTL_TGT_TYPE)i;
			s_str_btl_tgt_type[i] = enmu_val.ToString();
		}

		// DAMAGE_TYPE.
		s_str_damage_type = new string[ (int)DAMAGE_TYPE.MAX ];
		for( int i = 0; i < (int)DAMAGE_TYPE.MAX; i++ )
		{
			DAMAGE_TYPE enmu_val = (DAMAGE_TYPE)i;
			s_str_damage_type[i] = enmu_val.ToString();
		}

		// SKILL_CONDITION.
		s_str_skill_condition = new string[ (int)SKILL_CONDITION.MAX ];
		for( int i = 0; i < (int)SKILL_CONDITION.MAX; i++ )
		{
			SKILL_CONDITION enmu_val = (SKILL_CONDITION)i;
			s_str_skill_condition[i] = enmu_val.ToString();
		}
		
	}

	// HIT_TGT.
	public static string GetHitTgtString( HIT_TGT hit_tgt )
	{
		return s_str_hit_tgt[ (int)hit_tgt ];
	}
	// FLY_TGT_TYPE.
	public static string GetFlyTgtTypeString( FLY_TGT_TYPE fly_tgt_type )
	{
		return s_str_fly_tgt_type[ (int)fly_tgt_type ];
	}
	// PASSIVE_TGT.
	public static string GetPassiveTgtString( PASSIVE_TGT passive_tgt )
	{
		return s_str_passive_tgt[ (int)passive_tgt ];
	}
	// PASSIVE_TYPE.
	public static string GetPassiveTypeString( PASSIVE_TYPE passive_type )
	{
		return s_str_passive_type[ (int)passive_type ];
	}
	// BTL_SHIP_TYPE.
	public static string GetBtlShipTypeString( BTL_SHIP_TYPE ship_type )
	{
		return s_str_btl_ship_type[ (int)ship_type ];
	}
	// BTL_TGT_TYPE.
	public static string GetBtlTgtTypeString( BTL_TGT_TYPE tgt_type )
	{
		return s_str_btl_tgt_type[ (int)tgt_type ];
	}
	// DAMAGE_TYPE.
	public static string GetDamageTypeString( DAMAGE_TYPE damage_type )
	{
		return s_str_damage_type[ (int)damage_type ];
	}
	// SKILL_CONDITION.
	public static string GetSkillConditionString( SKILL_CONDITION skill_condition )
	{
		return s_str_skill_condition[ (int)skill_condition ];
	}

	// -------- static アクセス系.
	// 攻撃のユニークを取得.
	public static int GetIncreaseAttackUniq()
	{
		s_attack_uniq += BtlDef.ATTACK_HIT_ONE_MAX;
		return s_attack_uniq;
	}
	// 攻撃モーションのユニークを取得.
	public static int GetIncreaseAttackMotionUniq()
	{
		s_attack_motion_uniq++;
		return s_attack_motion_uniq;
	}

	// -------- 数式計算系.
	// 最大最小値に丸める.
	public static float Clampf( float val, float min, float max )
	{
		if( val > max )
		{
			val = max;
		}
		else
		if( val < min )
		{
			val = min;
		}
		return val;
	}

	// 最大最小値に丸める.
	public static int Clampi( int val, int min, int max )
	{
		if( val > max )
		{
			val = max;
		}
		else
		if( val < min )
		{
			val = min;
		}
		return val;
	}
	
	// 大きいほうの値を返す.
	public static float Maxf( float val1, float val2 )
	{
		if( val1 > val2 )
		{
			return val1;
		}
		return val2;
	}
	// 小さい方の値を返す.
	public static float Minf( float val1, float val2 )
	{
		if( val1 < val2 )
		{
			return val1;
		}
		return val2;
	}

	// サイン.
	public static float BtlSin( float rad )
	{
		return Mathf.Sin( rad );
	}
	// コサイン.
	public static float BtlCos( float rad )
	{
		return Mathf.Cos( rad );
	}
	// アークコサイン.
	public static float BtlACos( float rad )
	{
		return Mathf.Acos( rad );
	}
	// ルート.
	public static float BtlSqrt( float val )
	{
		return Mathf.Sqrt( val );
	}
	// 絶対値.
	public static float BtlAbsF( float val )
	{
		if( val > 0.0f )
		{
			return val;
		}
		return -val;
	}
	// 絶対値.
	public static int BtlAbsI( int val )
	{
		if( val > 0 )
		{
			return val;
		}
		return -val;
	}
	
	// アークタンジェント2.
	public static float BtlATan2( float val1, float val2 )
	{
		return Mathf.Atan2( val1, val2 );
	}
	// Tan.
	public static float BtlTan( float val1 )
	{
		return Mathf.Tan( val1 );
	}

	// ラジアンから度に変換.
	public static float RADtoDEG( float rad )
	{
		return rad * 360.0f / 2 / 3.141592f;
	}
	// 度からラジアンに変換.
	public static float DEGtoRAD( float deg )
	{
		return deg * 2 * 3.141592f / 360.0f;
	}

	// アフィン変換.
	public static void AffineTransformation( ref float out_x, ref float out_y, float x, float y, float deg )
	{
		float deg2 = DEGtoRAD( deg );
		float sin_val = BtlSin( deg2 );
		float cos_val = BtlCos( deg2 );
		out_x = x * cos_val - y * sin_val ;
		out_y = x * sin_val + y * cos_val ;
	}

	// -------- 乱数系.
	public static void BTL_RAND_SEED( int seed )
	{
		s_rand = new System.Random( seed );
	}
	// 乱数取得.
	public static int BTL_RAND_I()
	{
		int ret = 0;

		if( s_rand == null )
		{
			ret = UnityEngine.Random.Range( 0, int.MaxValue );
		}
		else
		{
			ret = s_rand.Next( 0, int.MaxValue );
		}

		return ret;
	}
	// 実数乱数取得.
	public static float BTL_RAND_F( float min, float max )
	{
		return UnityEngine.Random.Range( min, max );
	}

	// -------- ベクトル関連演算系.
	// 放物線計算.放物線の速度を円を描いた速度から算出する.
	public static float CalcHoubutu( float speed, float ay, Vector3 my_pos, Vector3 tgt_pos )
	{
		// 放物線スピードが0の場合は0を返し、計算しない.
		if( speed == 0.0f )
		{
			return 0.0f;
		}

		// X、Z平面の距離を計算.
		Vector3 tgt_pos_xz = tgt_pos;
		Vector3 my_pos_xz  = my_pos;
		tgt_pos_xz.y = 0;
		my_pos_xz.y  = 0;
		float distance = Vector3.Distance( tgt_pos_xz, my_pos_xz );

		// 目標到達時間を算出する.
		float speed_t  = distance / speed;

		// 目標到達時間を考慮した放物線計算を行い、必要な初速を割り出す.
		float speed_y = (( tgt_pos.y - my_pos.y ) / speed_t ) - 0.5f * ay * speed_t;

		return speed_y;
	}

	// 放物線の速度を時間から比率を算出する.
	public static float CalcHoubutuLockTime( out float speed, float time, float ay, Vector3 my_pos, Vector3 tgt_pos )
	{
		// 放物線の目標到達時間が 0 の場合は0を返し、計算しない.
		if( time <= 0.0f )
		{
			speed = 0.0f;
			return 0.0f;
		}

		// X、Z平面の距離を計算.
		Vector3 tgt_pos_xz = tgt_pos;
		Vector3 my_pos_xz  = my_pos;
		tgt_pos_xz.y = 0;
		my_pos_xz.y  = 0;
		float distance = Vector3.Distance( tgt_pos_xz, my_pos_xz );

		// 目標到達時間を算出する.
		speed = distance / time;

		// 目標到達時間を考慮した放物線計算を行い、必要な初速を割り出す.
		float speed_y = (( tgt_pos.y - my_pos.y ) / time ) - 0.5f * ay * time;

		return speed_y;
	}

	// 放物線の速度を、調整された円の速度を使って計算する.
	public static float CalcHoubutuVY( float speed_y, float ay, Vector3 tgt_pos, Vector3 my_pos )
	{
		Vector3 tgt_xz = tgt_pos;
		Vector3 my_xz  = my_pos;
		tgt_xz.y = 0;
		my_xz.y  = 0;

		Vector3 speed_xz;
		
		speed_xz = tgt_xz - my_xz;

		// 重力で登頂の高さを超えた時から
		// 着弾フレームを求める.
		float dh = tgt_pos.y - my_pos.y;
		float val = speed_y * speed_y + 2.0f * ay * dh;

		// 調整時間.
		float adjust_time = 0.0f;

		// 値が0より大きければ答えが求まるので、着弾時間と距離から初速度を求める.
		if( val > 0.0f )
		{
			// 着弾フレーム
			float t2 = -(speed_y + BtlSqrt( val )) / ay ;

			speed_xz.y = 0;
			float dist = speed_xz.magnitude;

			// 着弾フレームと距離から初速度を求める.
			adjust_time = dist / t2 ; 
		}

		return adjust_time;

	}

	// -------- 勢力関連系.
	// 反対の勢力を取得.
	public static AD_TYPE GetOppositeAD( AD_TYPE ad )
	{
		if( ad == AD_TYPE.ATTACK )
		{
			return AD_TYPE.DEFENSE;
		}

		return AD_TYPE.ATTACK;
	}

	// プレイヤーのタイプを取得.
	public static PLAYER_TYPE GetPlayerType( int pl_idx )
	{
		if( pl_idx == 0 )
		{
			return PLAYER_TYPE.PLAYER;
		}

		return PLAYER_TYPE.ENEMY;
	}
	// 逆プレイヤーのタイプを取得.
	public static PLAYER_TYPE GetOppositePlayerType( int pl_idx )
	{
		if( pl_idx == 0 )
		{
			return PLAYER_TYPE.ENEMY;
		}

		return PLAYER_TYPE.PLAYER;
	}

	// プレイヤーかどうか.
	public static bool IsPlayer( int pl_idx )
	{
		if( GetPlayerType( pl_idx ) == PLAYER_TYPE.PLAYER )
		{
			return true;
		}
		return false;
	}

	// エネミーかどうか.
	public static bool IsEnemy( int pl_idx )
	{
		if( GetPlayerType( pl_idx ) == PLAYER_TYPE.ENEMY )
		{
			return true;
		}
		return false;
	}

	// 逆プレイヤー番号を取得.
	// 味方が来たら敵のIDX(=1)を返す
	public static int GetOppositePlIdx( int pl_idx )
	{
		if( pl_idx == 0 )
		{
			return 1;
		}

		return 0;
	}

	// HPゲージの種類.
	public static BTL_SPRITE GetHPGaugeType( int pl_idx, bool is_leader )
	{
		if( is_leader == true )
		{
			return ( pl_idx == 0 ) ? BTL_SPRITE.UI_BTL_LEADERHPGAGE_BLUE : BTL_SPRITE.UI_BTL_LEADERHPGAGE_RED;
		}

		return ( pl_idx == 0 ) ? BTL_SPRITE.UI_BTL_HPGAGE_BLUE : BTL_SPRITE.UI_BTL_HPGAGE_RED;
	}
	// -------- 円の範囲内系.

	// 内部か外部か判定.
	/*
		Vector3 source_pos	円の中心
		Vector3 target_pos	対象の座標
		float	range_out	外周までの距離（半径）
		float	range_in	内周までの距離（半径）
		float	range_height	高さ（Y軸）
		float	deg			円弧（度数）
		float	my_rot_y	円の方向（度数）
	 */
	public static bool IsInsideOfRange( Vector3 source_pos, Vector3 target_pos, float range_out, float range_in, float range_height, float range_low, float deg, float my_rot_y )
	{
		bool on_circle = false;

		// 存在する角度か判定.
		if( deg < 0.0f )
		{
			// 範囲が「０以下」は跨ぐ判定を省略し一定時間を設けるための値なので、跨ぎ判定をスキップする.
			on_circle = true;
		}
		else
		{
			// 跨ぐ判定.
			float ta_deg       = CalcTargetDeg( source_pos, target_pos );
			float kakudo_gap   = CalcKakudoGap( ta_deg, my_rot_y );

			if( BtlAbsF( kakudo_gap ) < deg / 2 )
			{
				on_circle = true;
			}
		}
		
		if( on_circle )
		{
			// 範囲の定義は大きい方の円のため、内部か外部か判定する.
			// 相手がXZ平面での距離.

			float val_x = source_pos.x - target_pos.x;
			float val_y = target_pos.y - source_pos.y;
			float val_z = source_pos.z - target_pos.z;

			float range    = val_x * val_x + val_z * val_z;			// 2点間のX、Z平面での距離.
			float range_o  = range_out * range_out;					// 外側から指定した距離.
			float range_i  = range_in  * range_in;					// 内側から指定した距離.

			// 高さでの範囲内か判定.
			if( val_y < range_height && val_y > range_low )
			{
				// 指定した外側の距離、内側の距離が範囲内であることを判定.
				// 負の値が記録されている場合は判定なし.
				if( range < range_o || range_out < 0.0f )
				{
					if( range >= range_i || range_in <= 0.0f )
					{
						// 全ての判定に適合したら範囲内.
						return true;
					}
				}
			}
		}
		return false;
	}

	// -------- フレームと秒数で値を変換.
	// フレーム数から秒を取得. 秒単位.
	// 使用例：
	//	エクセルのフレームが２０FPSなら、ゲーム内部でも２０FPSになる.
	//	しかし３０ＦＰＳに修正を加えた場合.
	//	エクセルの２０ＦＰＳで計算し、
	//	ゲーム内部のＦＰＳで割ってやれば２０ＦＰＳか３０ＦＰＳで
	//	補正値を求めることができる.
	public static float ChangeFrame2Sec( int frame, int base_fps )
	{
		float fps = (float)BtlDef.FRAME_RATE /(float)base_fps;				// フレームレート補正値
		return ((float)frame / (float)BtlDef.FRAME_RATE) * fps;
	}
	// 秒数からフレーム数を取得.
	// エクセルの２０ＦＰＳで計算し、
	// ゲーム内部のＦＰＳと掛け算をして求める.
	public static int ChangeSec2Frame( float sec, int base_fps )
	{
		float fps = (float)base_fps / (float)BtlDef.FRAME_RATE;
		return (int)( sec * BtlDef.FRAME_RATE * fps );
	}

	// フレーム時間を取得.
	public static float GetFrameTime( bool no_time_stop = false )
	{
		float frame_time = 0.0f;
		if( no_time_stop == true )
		{
			frame_time = GetFrameTimeConst();
		}
		else
		{
			frame_time = BtlDef.FRAME_TIME;
		}
		return frame_time;
	}

	// フレーム時間を取得も含む.
	public static float GetFrameTimeConst()
	{
		return BtlDef.FRAME_TIME_CONST;
	}

	// -------- ターゲットとの角度、およびターゲットまでの距離とベクトルの計算
	// ターゲットとの角度を求める.
	public static float CalcTargetAngleXZ( Vector3 tgt_pos, Vector3 my_pos )
	{
		// X、Z平面での角度を計算する.
		float dx = tgt_pos.x - my_pos.x;
		float dz = tgt_pos.z - my_pos.z;

		float rad_y   = BtlATan2( dx, dz );
		float deg_y   = RADtoDEG( rad_y );

		return deg_y;
	}
	// ターゲットとの角度を求める.
	public static float CalcTargetRotX( Vector3 tgt_pos, Vector3 my_pos )
	{
		// X、Z平面での角度を計算する.
		float dx = tgt_pos.x - my_pos.x;
		float dz = tgt_pos.z - my_pos.z;
		float dy = tgt_pos.y - my_pos.y;

		float distance = BtlSqrt( dx*dx + dz*dz );

		float rad_x   = BtlATan2( dy, distance );
		float deg_x   = -RADtoDEG( rad_x );

		return deg_x;
	}

	// プレイヤーから移動方向ベクトルを取得し、角度を返す
	public static float CalcTargetAngleXZ( Vector3 d_pos )
	{
		float dx = d_pos.x;
		float dz = d_pos.z;

		float rad_y = BtlATan2( dx, dz );
		float deg_y = RADtoDEG( rad_y );

		return deg_y;
	}

	// 指定した度から、指定した距離のオフセットを計算し、求める.
	public static Vector3 CalcOffsetXZ( float deg, float len )
	{
		Vector3 target = Vector3.zero;

		float rad        = DEGtoRAD( deg ) ;		// === ラジアン変換

		float ydamping_s = BtlSin( rad );		// === アフィン変換 
		float ydamping_c = BtlCos( rad );		// === アフィン変換

		target.x += len * ydamping_c;			// === ターゲットにオフセットを加算する
		target.z += len * ydamping_s;			// === ターゲットにオフセットを加算する

		return target;
	}

	// -------- 当たり判定系.
	// キャラ同士の衝突
	// キャラの横幅指定必要.
	public static void CalcCharaCollision( CharaBase chara1, CharaBase chara2, float oidasi_ch1, float oidasi_ch2 )
	{
		if( chara1 == null || chara2 == null )
		{
			BtlFunc.DEBUG_BREAK();
			return;
		}

		// 移動拒否をする距離、半径.
		float range1, range2;
		range1 = chara1.m_radius;
		range2 = chara2.m_radius;

		// 座標情報.
		Vector3 pos1 = chara1.GetPosition();
		Vector3 pos2 = chara2.GetPosition();

		// 距離の計算.
		float valX   = pos1.x - pos2.x;
		float valZ   = pos1.z - pos2.z;
		float range  = valX * valX + valZ * valZ;				// 2点間のX、Z平面での距離.

		float range3  = ( range1 + range2 );
		float range4  = range3*range3;

		// 接触しているかどうか.
		if( 0 < range && range < range4 )
		{
			// 指定した分ずらす.
			Vector3 pos_sa = pos1 - pos2;
			float range_         = pos_sa.magnitude;			// 距離.
			float sin_range      = valX / range_;				// サイン(x) 傾いた角度.
			float cos_range      = valZ / range_;				// コサイン(z) 傾いた角度.

			float speed          = 0.1f;							// 押し返す速さ.(0.0f ～ 1.0f)
			float ajust_range    = range3 - range_;					// 重なっている候補.
			float calculated_val = ajust_range * speed * oidasi_ch1;	// 調整値.
			float calculated_val2 = ajust_range * speed * oidasi_ch2;	// 調整値.
			float calculated_speed_x  = calculated_val * sin_range;				// 押し返すX座標の調整値.
			float calculated_speed_z  = calculated_val * cos_range;				// 押し返すZ座標の調整値.

			float calculated_val2_x  = - ( calculated_val2 * sin_range );		// 押し返すX座標の調整値.
			float calculated_val2_z  = - ( calculated_val2 * cos_range );		// 押し返すZ座標の調整値.

			// 方向転換.
			pos1.x = pos1.x + calculated_speed_x;
			pos1.z = pos1.z + calculated_speed_z;

			// 方向転換（負荷をかける）
			pos2.x = pos2.x + calculated_val2_x;
			pos2.z = pos2.z + calculated_val2_z;

			chara1.m_move_controller.SetPosition( pos1, false );
			chara2.m_move_controller.SetPosition( pos2, false );
		}
	}

	// キャラと障害物の衝突判定処理.
	// キャラの横幅指定必要.
	// コリジョンデータ使うバージョン
	public static void CalcCharaMonsterCollision( CharaBase chara1, Monster monster, float oidasi_ch1 )
	{
		if( chara1 == null || monster == null )
		{
			DEBUG_BREAK();
			return;
		}

		if( monster.m_collision_data == null )
		{
			return;
		}

		if( monster.m_collision_data.m_data == null )
		{
			return;
		}

		for( int i = 0; i < monster.m_collision_data.m_data.Length; i++ )
		{
			// 移動拒否をする距離、半径.
			float range1 = chara1.m_radius;
			float range2 = monster.m_collision_data.m_data[ i ].radius;

			// 座標情報.
			Vector3 pos1 = chara1.GetPosition();
			Vector3 pos2 = monster.m_collision_data.GetOffsetPosition( i );

			// 距離の計算.
			float valX   = pos1.x - pos2.x;
			float valZ   = pos1.z - pos2.z;
			float range  = valX * valX + valZ * valZ;				// 2点間のX、Z平面での距離.

			float range3 = range1 + range2;
			float range4 = range3 * range3;

			// 接触しているかどうか.
			if( 0 < range && range < range4 )
			{
				// 指定した分ずらす.
				Vector3 pos_sa       = pos1 - pos2;
				float range_         = pos_sa.magnitude;			// 距離.
				float sin_range      = valX / range_;				// サイン(x) 傾いた角度.
				float cos_range      = valZ / range_;				// コサイン(z) 傾いた角度.

				float speed          = 0.1f;							// 押し返す速さ.(0.0f ～ 1.0f)
				float ajust_range    = range3 - range_;					// 重なっている候補.
				float calculated_val = ajust_range * speed * oidasi_ch1;	// 調整値.
				float calculated_speed_x = calculated_val * sin_range;				// 押し返すX座標の調整値.
				float calculated_speed_z = calculated_val * cos_range;				// 押し返すZ座標の調整値.

				// 方向転換.
				pos1.x = pos1.x + calculated_speed_x;
				pos1.z = pos1.z + calculated_speed_z;

				chara1.m_move_controller.SetPosition( pos1, false );
			}
		}
	}
	// -------- 円と箱の関係の範囲内系
	public static bool CalcColiCircleBoxXY( float cx , float cy , float cr , float x1 , float y1 , float x2 , float y2 , float x3 , float y3 , float x4 , float y4 )
	{
		float sx = 0.0f;
		float sy = 0.0f;
		float sl = 0.0f;
		float sr = 0.0f;
		float[] x = new float[ 4 ];		// 長方形のx座標.
		float[] y = new float[ 4 ];		// 長方形のy座標.

		x[ 0 ] = x1;
		x[ 1 ] = x2;
		x[ 2 ] = x3;
		x[ 3 ] = x4;
		y[ 0 ] = y1;
		y[ 1 ] = y2;
		y[ 2 ] = y3;
		y[ 3 ] = y4;

		// 四角の４点のいずれかが円の内部にあるか判定.
		for( int i = 0; i < 4; i++ )
		{
			sx = cx - x[ i ];
			sy = cy - y[ i ];
			sl = sx * sx + sy * sy;
			sr = cr * cr;

			// 円と四角の４点の当たり判定.
			if( sl < sr )
			{
				return true;
			}
		}

		// 長方形の内部に円が収まっているか.
		if( cx >= x1 && cx <= x3 && cy <= y1 && cy >= y2 )
		{
			return true;
		}

		// 外か内かの判定.
		// 上の辺と円の当たり判定.
		if( y1 > cy && y2 < cy && BtlAbsF( x1 - cx ) < cr )
		{
			return true;
		}
		// 左辺と円の当たり判定.
		if( x2 < cx && x3 > cx && BtlAbsF( y2 - cy ) < cr )
		{
			return true;
		}
		// 下辺と円の当たり判定.
		if( y4 > cy && y3 < cy && BtlAbsF( x3 - cx ) < cr )
		{
			return true;
		}
		// 右辺と円の当たり判定.
		if( x1 < cx && x4 > cx && BtlAbsF( y1 - cy ) < cr )
		{
			return true;
		}

		return false;
	}
	
	//　ベースの角度からの吹き飛び角度を求める
	public static void CalcHukitobiInfo( out float out_huki_rot_y, out float out_huki_kyori_rate, HUKI_MUKI_TYPE huki_type, float base_rot_y, Vector3 tgt_pos, float tgt_r, Vector3 my_pos, float my_r )
	{
		if( huki_type == HUKI_MUKI_TYPE.CIRCLE )
		{
			CalcHukitobiInfoSub( out out_huki_rot_y, out out_huki_kyori_rate, tgt_pos, tgt_r, my_pos, my_r );
		}
		else
		{
			out_huki_rot_y = base_rot_y;
			out_huki_kyori_rate = 1.0f;
		}
	}
	
	//　ターゲット位置を元にした吹き飛び角度を求める
	public static void CalcHukitobiInfoSub( out float out_huki_rot_y, out float out_huki_kyori_rate, Vector3 tgt_pos, float tgt_r, Vector3 my_pos, float my_r )
	{
		float dx = tgt_pos.x - my_pos.x;
		float dz = tgt_pos.z - my_pos.z;
		float dist = dx * dx + dz * dz;
		
		float hit_dist = ( my_r + tgt_r ) * ( my_r + tgt_r );
		
		out_huki_kyori_rate = BtlSqrt( dist ) / BtlSqrt( hit_dist );
		float rad = BtlATan2( dx, dz );

		out_huki_rot_y = RADtoDEG( rad );
	}

	// 球状の当たり判定.
	public static bool CalcAttackColiSphere( AttackHitData hit_data, Vector3 pos_attack_coli, Vector3 my_pos, float my_radius, float hit_rate )
	{
		float atk_radius = hit_data.radius * hit_rate + BtlDebugParam.DBGPRM.HIT_ADD_RADIUS;

		// 距離の計算.
		float val_x   = my_pos.x - pos_attack_coli.x;
		float val_y   = my_pos.y - pos_attack_coli.y;
		float val_z   = my_pos.z - pos_attack_coli.z;
		float range  = val_x * val_x + val_y * val_y + val_z * val_z;	// ２点間のX,Y,Z軸での距離.

		float range2 = atk_radius + my_radius;
		float range3 = range2 * range2;

		// 高さでの範囲内か判定.
		if( range <= range3 && val_y >= hit_data.y_min && val_y <= hit_data.y_max )
		{
			return true;
		}
		return false;
	}

	// 円状の当たり判定.
	public static bool CalcAttackColiCircle( AttackHitData hit_data, Vector3 pos_attack_coli, Vector3 my_pos, float my_radius, float hit_rate )
	{
		return CalcAttackColiCircle( hit_data.radius, hit_data.y_min, hit_data.y_max, pos_attack_coli, my_pos, my_radius, hit_rate );
	}

	// 円状の当たり判定.
	public static bool CalcAttackColiCircle( float atk_radius, float y_min, float y_max, Vector3 pos_attack_coli, Vector3 my_pos, float my_radius, float hit_rate )
	{
		return CalcAttackColiCircle( atk_radius, 0.0f, y_min, y_max, pos_attack_coli, my_pos, my_radius, hit_rate );
	}
	
	// 円状の当たり判定.
	public static bool CalcAttackColiCircle( float range_out, float range_in, float y_min, float y_max, Vector3 pos_attack_coli, Vector3 my_pos, float my_radius, float hit_rate )
	{
		float atk_radius_out    = range_out * hit_rate + BtlDebugParam.DBGPRM.HIT_ADD_RADIUS;
		float atk_radius_in     = range_in;

		// 距離の計算.
		float val_x   = my_pos.x - pos_attack_coli.x;
		float val_y   = my_pos.y - pos_attack_coli.y;
		float val_z   = my_pos.z - pos_attack_coli.z;
		float range  = val_x * val_x + val_z * val_z;	// ２点間のX,Z軸での距離.

		float range_o = atk_radius_out + my_radius;
		float range_o2 = range_o * range_o;

		float range_i = atk_radius_in;
		float range_i2 = range_i * range_i;

		// 距離範囲の判定（指定した外側の距離、内側の距離の範囲内であることを判定）
		if( range <= range_o2 && range >= range_i2 )
		{
			// 高さでの範囲内か判定.
			if( val_y >= y_min && val_y <= y_max )
			{
				return true;
			}
		}
		return false;
	}

	// カプセルの当たり判定.
	public static bool CalcAttackColiCapsuleXZ( Vector3 base_pos,
		float height_coli, float radius_coli, Vector3 pos_attack_coli,
		float rot_x, float rot_y, Vector3 my_pos, float my_radius, float y_min, float y_max, float hit_rate )
	{
		bool XZ = true;
		return CalcAttackColiCapsuleCore( base_pos, XZ,
			height_coli, radius_coli, pos_attack_coli,
			rot_x, rot_y, my_pos, my_radius, y_min, y_max, hit_rate );
	}

	// カプセルの当たり判定.
	public static bool CalcAttackColiCapsule( Vector3 base_pos,
		float height_coli, float radius_coli, Vector3 pos_attack_coli,
		float rot_x, float rot_y, Vector3 my_pos, float my_radius, float y_min, float y_max, float hit_rate )
	{
		bool XZ = false;
		return CalcAttackColiCapsuleCore( base_pos, XZ,
			height_coli, radius_coli, pos_attack_coli,
			rot_x, rot_y, my_pos, my_radius, y_min, y_max, hit_rate );
	}

	private static bool CalcAttackColiCapsuleCore( Vector3 base_pos, bool xz_axis,
		float height_coli, float radius_coli, Vector3 pos_attack_coli,
		float rot_x, float rot_y, Vector3 my_pos, float my_radius, float y_min, float y_max, float hit_rate )
	{
		Matrix4x4 m = Matrix4x4.identity;
		Quaternion qt = Quaternion.Euler( 0.0f, rot_y, 0.0f );
		m.SetTRS( Vector3.zero, qt, Vector3.one );

		// 自キャラ位置は打ち消しておく.
		Vector3 my_pos_d = my_pos - base_pos;

		// rot_y回転行列で前方ベクトルを回転させ、カプセル軸の向きを求める.
		Vector3 v_y = m.MultiplyVector( Vector3.forward );

		// 攻撃当たり判定の中心座標から目標座標へのベクトル.
		Vector3 v = my_pos - pos_attack_coli;

		// 発生源座標から攻撃当たり判定の中心座標までのベクトル.
		Vector3 base_coli_vec = pos_attack_coli - base_pos;

		// xz面での距離.
		float range2       = v.x * v.x + v.z * v.z;

		// カプセル軸での距離.
		float range_v_y    = Vector3.Dot( v, v_y );

		// 円柱部の当たり判定の高さ.
		float c_height = ( height_coli + BtlDebugParam.DBGPRM.HIT_ADD_HEIGHT )  * 0.5f;

		if( range_v_y < c_height && range_v_y > -c_height )
		{
			// カプセル軸上で目標に最も近い座標.
			Vector3 coli_door = pos_attack_coli + v_y * range_v_y;

			// 半径との距離.
			float range_r = radius_coli * hit_rate + BtlDebugParam.DBGPRM.HIT_ADD_RADIUS;

			// 目標座標とカプセル軸上の座標との差分.
			Vector3 coli_door_vec = my_pos - coli_door;

			// xz面での距離.
			float range_r2     = coli_door_vec.x * coli_door_vec.x + coli_door_vec.z * coli_door_vec.z;

			// 発生源座標から攻撃当たり判定の中心座標のXZ面での距離.
			float range_c2 = base_coli_vec.x * base_coli_vec.x + base_coli_vec.z * base_coli_vec.z;

			// 発生源座標から目標座標の距離.
			float my_target_dist = my_pos_d.x * my_pos_d.x + my_pos_d.z * my_pos_d.z;

			// 自キャラの攻撃当たり判定半径.
			float ri2          = ( my_radius + range_r ) * ( my_radius + range_r );

			// カプセルの判定と自キャラの当たり判定.
			// radius ＋ 自キャラの円半径
			if( range_r2 <= ri2 && my_pos_d.y  >= y_min && my_pos_d.y <= y_max )
			{
				if( xz_axis == true )
				{
					return true;
				}
				else
				{
					// カプセルの座標.
					float _range = BtlSqrt( range2 );
					// カプセルの傾き.
					float _value = BtlTan( DEGtoRAD( rot_x ) );
					// 発生源からの距離で傾きの向きを決める.
					// range_c2：攻撃当たり判定と基点の間の距離(XZ)
					// my_target_dist：自分から基点の距離(XZ)
					float _flag        = ( range_c2 < my_target_dist ) ? -1.0f : 1.0f ;

					float _h           = _flag * _value * _range;
					_h           += pos_attack_coli.y;

					float _hh          = _h - my_pos.y;
					float _hh2         = _hh * _hh;

					// カプセルの当たり判定の高さの誤差が範囲内なら当たり判定.
					if( _hh2 < ri2 )
					{
						return true;
					}
				}
			}
		}

		return false;
	}

	// シリンダー（円柱型）の当たり判定.
	public static bool CalcAttackColiCylinder( AttackHitData hit_data, Vector3 pos_attack_coli, Vector3 my_pos, float my_radius, float hit_rate, float height )
	{
		if( CalcAttackColiCircle( hit_data.radius, hit_data.y_min, hit_data.y_max, pos_attack_coli, my_pos, my_radius, hit_rate ) == true
		&& pos_attack_coli.y >= ( my_pos.y - hit_data.radius / 2 )
		&& pos_attack_coli.y <= my_pos.y + height + ( hit_data.radius / 2 ) )
		{
			return true;
		}
		return false;
	}

	// 箱状の当たり判定.
	public static bool CalcAttackColiBox( AttackHitData hit_data, Vector3 pos_attack_coli, Vector3 my_pos, float my_radius, float hit_rate )
	{
		// 指定した縦横の幅から初期地点を算出する.
		float width  = hit_data.width  * hit_rate;
		float height = hit_data.height * hit_rate;

		float x1 = pos_attack_coli.x - ( width / 2 );
		float y1 = pos_attack_coli.z + ( height / 2 );

		float x2 = pos_attack_coli.x - ( width / 2 );
		float y2 = pos_attack_coli.z - ( height / 2 );

		float x3 = pos_attack_coli.x + ( width / 2 );
		float y3 = pos_attack_coli.z - ( height / 2 );

		float x4 = pos_attack_coli.x + ( width / 2 );
		float y4 = pos_attack_coli.z + ( height / 2 );

		// 高さの判定.
		if( my_pos.y >= hit_data.y_min && my_pos.y <= hit_data.y_max )
		{
			// 四角に円が入っているか判定する.
			if( CalcColiCircleBoxXY( my_pos.x, my_pos.z, my_radius, x1, y1, x2, y2, x3, y3, x4, y4 ) == true )
			{
				return true;
			}
		}
		return false;
	}

	// -------- 当たり判定チェック.
	// 攻撃の当たり判定チェック.
	public static bool CalcAttackColi( AttackHitData hit_data, BTL_OBJ_COLI_TYPE coli_type, Vector3 pos_attack_coli, Vector3 my_pos, float my_radius, float my_height, float hit_rate, float my_rot_y, float rot_x )
	{
		bool is_hit = false;

		if( hit_data.katati == ATTACK_COLI_TYPE.SPHERE )
		{ 
			if( coli_type == BTL_OBJ_COLI_TYPE.CYLINDER )
			{
				// シリンダー（円柱状）の当たり判定.
				is_hit = CalcAttackColiCylinder( hit_data, pos_attack_coli, my_pos, my_radius, hit_rate, my_height );
			}
			else
			{
				// 球状の当たり判定.
				is_hit = CalcAttackColiSphere( hit_data, pos_attack_coli, my_pos, my_radius, hit_rate );
			}
		}
		else
		if( hit_data.katati == ATTACK_COLI_TYPE.CIRCLE )
		{
			// 円状の当たり判定.
			is_hit = CalcAttackColiCircle( hit_data, pos_attack_coli, my_pos, my_radius, hit_rate );
		}
		else
		if( hit_data.katati == ATTACK_COLI_TYPE.CAPSULE )
		{
			// カプセルの当たり判定.
			float rot_Y = my_rot_y + hit_data.rot_y;
			is_hit = CalcAttackColiCapsule( my_pos,
				hit_data.height, hit_data.radius, pos_attack_coli,
				rot_x, rot_Y, my_pos, my_radius, hit_data.y_min, hit_data.y_max, hit_rate );
		}
		else
		{
			// 箱状の当たり判定.
			is_hit = CalcAttackColiBox( hit_data, pos_attack_coli, my_pos, my_radius, hit_rate );
		}

		if( is_hit == true )
		{
			return true;
		}
		return false;
	}


	// -------- その他.

	// カプセルの移動する計算を行い、移動先の座標を求める.
	public static Vector3 CalcCapsulePos( Vector3 center_pos, float rot_x, float rot_y, float offset_dist )
	{
		// ここにキャラクター座標を設定.
		float ofs_px = BtlDebugParam.DBGPRM.FLY_ADD_OFS_PX;
		float ofs_py = BtlDebugParam.DBGPRM.FLY_ADD_OFS_PY;
		float ofs_pz = offset_dist + BtlDebugParam.DBGPRM.FLY_ADD_OFS_PZ;
		Vector3 offset = Vector3.zero;
		offset.Set( ofs_px, ofs_py, ofs_pz );

		Quaternion rot = Quaternion.Euler( rot_x, rot_y, 0.0f );

		float ofs_rot_x = rot_x + BtlDebugParam.DBGPRM.FLY_ADD_OFS_PRX;
		float ofs_rot_y = rot_y + BtlDebugParam.DBGPRM.FLY_ADD_OFS_PRY;
		float ofs_rot_z = 0.0f + BtlDebugParam.DBGPRM.FLY_ADD_OFS_PRZ;
		Quaternion rot_ofs = Quaternion.Euler( ofs_rot_x, ofs_rot_y, ofs_rot_z );

		// 攻撃者の初期位置.
		Vector3 pos = center_pos;

		// 攻撃の方向を回転させる座標を行列にして作成.
		Matrix4x4 m1     = Matrix4x4.TRS( Vector3.zero, rot_ofs, Vector3.one );		// （摂動）
		Matrix4x4 m2     = Matrix4x4.TRS( offset, Quaternion.identity, Vector3.one );	// （移動）
		Matrix4x4 m3     = Matrix4x4.TRS( Vector3.zero, rot, Vector3.one );			// （回転）
		Matrix4x4 m4     = Matrix4x4.TRS( pos, Quaternion.identity, Vector3.one );		// （移動）

		// 行列計算を行い、目的の座標を取得.
		Matrix4x4 m       = m4 * m3 * m2 * m1;
		Vector3 ret       = (Vector3)( m.GetColumn( 3 ) );

		return ret;
	}

	// 角度差を求める.
	public static float CalcKakudoGap( float rot1, float rot2 )
	{
		float gap = rot1 - rot2;

		if( gap > 180.0f || gap < -180.0f )
		{
			if( gap >= 0.0f )
			{
				gap = gap - 360.0f;
			}
			else
			{
				gap = gap + 360.0f;
			}
		}

		return gap;
	}

	// rot_yの角度を求める.
	public static float CalcTargetDeg( Vector3 my_pos, Vector3 tgt_pos )
	{
		Vector3 vec;
		vec.x = tgt_pos.x - my_pos.x;
		vec.z = tgt_pos.z - my_pos.z;

		float rad = BtlATan2( vec.x, vec.z );
		float deg = RADtoDEG( rad );

		return deg;
	}

	// 座標から角度を求める.
	public static float CalcDeg( float dx, float dz )
	{
		float rad     = BtlATan2( dx, dz );
		float deg     = RADtoDEG( rad );
		return deg;
	}

	// 衝角からのダメージカット率.
	public static float CalcDamageCut_Ram( BtlObject atk_obj, PassiveParam def_psv_param )
	{
		// 衝角からのダメージ.
		if( ShipObject.IsRam( atk_obj ) == true )
		{
			return def_psv_param.damage_cut_rate[ (int)PASSIVE_INDEX_DAMAGE_CUT.RAM ];
		}
		return 1.0f;
	}

	// 飛翔体からのダメージ.
	public static float CalcDamageCut_FlyObject( PassiveParam def_psv_param, FlyObject fly_object )
	{
		if( fly_object != null )
		{
			return def_psv_param.damage_cut_rate[ (int)PASSIVE_INDEX_DAMAGE_CUT.FLY_OBJECT ];
		}
		return 1.0f;
	}
	// 飛翔体ではないからのダメージ.
	public static float CalcDamageCut_NotFlyObject( PassiveParam def_psv_param, FlyObject fly_object )
	{
		if( fly_object == null )
		{
			return def_psv_param.damage_cut_rate[ (int)PASSIVE_INDEX_DAMAGE_CUT.NOT_FLY_OBJECT ];
		}
		return 1.0f;
	}

	// パッシブでのダメージ倍率判定.
	public static float CalcPassiveDamageRate( BtlObject atk_obj, BtlObject def_obj )
	{
		float rate = CalcPassiveDamageRateCore( atk_obj.m_passive_param.damage_rate, def_obj );
		rate *= atk_obj.m_passive_param.add_atk_rate;		// 地形や天候による攻撃力の増強倍率を掛ける
		return rate;
	}
	// パッシブでのダメージカット倍率判定.
	public static float CalcPassiveDamageCutRate( BtlObject atk_obj, BtlObject def_obj )
	{
		float rate = CalcPassiveDamageRateCore( def_obj.m_passive_param.damage_cut_rate, atk_obj );
		return rate;
	}

	private static float CalcPassiveDamageRateCore( float[] rate, BtlObject obj )
	{
		float rate1 = 1.0f;

		switch( (BTL_OBJ_TYPE)( obj.m_obj_type ) )
		{
		// 対象がキャラの場合はキャラ系;
		case BTL_OBJ_TYPE.CHARA:
			rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.CHARA_MIKATA ];

			// キャラの場合は職種を加算.
			CharaHero hero = obj as CharaHero;
			if( hero != null )
			{
				// ユニット種別のデータを取得.
				ClUnitTypeData unit_type_data = DataTableManager.GetData<ClUnitTypeData>( hero.m_cl_hero_data.unit_type_id );

				switch( unit_type_data.unit_type )
				{
					case UNIT_TYPE.SWORD:			rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.SWORD ];		break;
					case UNIT_TYPE.GUNNER:			rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.GUNNER ];		break;
					case UNIT_TYPE.GIANT:			rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.GIANT ];		break;
					case UNIT_TYPE.THIEF:			rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.THIEF ];		break;
					case UNIT_TYPE.FLY:				rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.FLY ];			break;
					case UNIT_TYPE.CASTER:			rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.CASTER ];		break;
					case UNIT_TYPE.HEALER:			rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.HEALER ];		break;
					case UNIT_TYPE.KNIGHT:			rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.KNIGHT ];		break;
					case UNIT_TYPE.SHIELD:			rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.SHIELD ];		break;
					case UNIT_TYPE.CANNONEER:		rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.CANNONEER ];	break;
					case UNIT_TYPE.SUPPORT:			rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.SUPPORT ];		break;
				}
			}
			break;

		// 対象が船の場合は船系.
		case BTL_OBJ_TYPE.SHIP_OBJ:
			rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.SHIP_MIKATA ];

			ShipObject ship_obj = obj as ShipObject;
			if( ship_obj != null )
			{
				switch( ship_obj.m_owner.m_cl_ship_data.ship_type )
				{
				case BTL_SHIP_TYPE.MOTHER:	rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.SHIP_MOTHER ];	break;
				case BTL_SHIP_TYPE.TRANS:	rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.SHIP_TRANS ];	break;
				case BTL_SHIP_TYPE.ARMOR:	rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.SHIP_ARMOR ];	break;
				case BTL_SHIP_TYPE.FRIGATE:	rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.SHIP_FRIGATE ];break;
				}
			}
			break;

		// 対象が怪獣の場合は怪獣系.
		case BTL_OBJ_TYPE.MONSTER:
			rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.MONSTER_TEKI];

			ShipObject monster_obj = obj as ShipObject;
			if( monster_obj != null )
			{
				// 今まで船の情報を流用していたので、船の情報を参照する.
				switch( monster_obj.m_owner.m_cl_ship_data.ship_type )
				{
				case BTL_SHIP_TYPE.DRAGON_TRANS:	rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.SHIP_TRANS ];	break;
				case BTL_SHIP_TYPE.DRAGON_ARMOR:	rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.SHIP_ARMOR ];	break;
				case BTL_SHIP_TYPE.MOTHER :			rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.SHIP_MOTHER ];	break;
				case BTL_SHIP_TYPE.TRANS :			rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.SHIP_TRANS ];	break;
				case BTL_SHIP_TYPE.ARMOR :			rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.SHIP_ARMOR ];	break;
				case BTL_SHIP_TYPE.FRIGATE :		rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.SHIP_FRIGATE ];break;
				}
			}
			break;
		
		// 船砲台は船砲台.
		case BTL_OBJ_TYPE.MOTHER_CANNON:
			rate1 *= rate[ (int)PASSIVE_INDEX_DAMAGE.SHIP_JIHO];
			break;

		default:
			DEBUG_BREAK();
			break;
		}
		return rate1;
	}

	//	ヒット情報から攻撃者のダメージレートを計算.
	public static float CalcHitDamageRate( BtlObject def_obj, AttackHitData hit_data )
	{
		float dmg_rate = 1.0f;

		switch( (BTL_OBJ_TYPE)( def_obj.m_obj_type ) )
		{
		// 防御者がキャラの場合はキャラ系;
		case BTL_OBJ_TYPE.CHARA:
			{
				CharaBase charaa = (CharaBase)def_obj;
				if( charaa.m_cl_unit_type_data.unit_type == UNIT_TYPE.FLY )
				{
					dmg_rate *= hit_data.fly_damage;
				}
				else
				{
					dmg_rate *= hit_data.unit_damage;
				}
			}
			break;
		case BTL_OBJ_TYPE.SHIP_OBJ:
			dmg_rate *= hit_data.obj_damage;
			break;

		// 防御者が怪獣の場合は怪獣系.
		case BTL_OBJ_TYPE.MONSTER:
			dmg_rate *= hit_data.monster_damage;
			break;

		default:
			DEBUG_BREAK();
			break;
		}

		return dmg_rate;
	}
	//	ステータス変化での攻撃倍率判定.
	public static float CalcStatusChangeDamageRate( BtlObject atk_obj, BtlObject def_obj, AttackHitData hit_data, FlyObject fly_object )
	{
		float rate = 1.0f;

		switch( (BTL_OBJ_TYPE)( def_obj.m_obj_type ) )
		{
		// 防御者がキャラの場合はキャラ系;
		case BTL_OBJ_TYPE.CHARA:
			rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_CHARA_MIKATA ];

			// キャラの場合は職種を加算.
			CharaHero hero = def_obj as CharaHero;
			if( hero != null )
			{
				// ユニット種別のデータを取得.
				ClUnitTypeData unit_type_data = DataTableManager.GetData<ClUnitTypeData>( hero.m_cl_hero_data.unit_type_id );

				switch( unit_type_data.unit_type )
				{
					case UNIT_TYPE.SWORD:			rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_SWORD ];	break;
					case UNIT_TYPE.GUNNER:			rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_GUNNER ];	break;
					case UNIT_TYPE.GIANT:			rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_GIANT ];	break;
					case UNIT_TYPE.THIEF:			rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_THIEF ];	break;
					case UNIT_TYPE.FLY:				rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_FLY ];	break;
					case UNIT_TYPE.CASTER:			rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_CASTER ];	break;
					case UNIT_TYPE.HEALER:			rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_HEALER ];	break;
					case UNIT_TYPE.KNIGHT:			rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_KNIGHT ];	break;
					case UNIT_TYPE.SHIELD:			rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_SHIELD ];	break;
					case UNIT_TYPE.CANNONEER:		rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_CANNONEER ];	break;
					case UNIT_TYPE.SUPPORT:			rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_SUPPORT ];	break;
				}
			}
			break;

		// 防御者が船の場合は船系.
		case BTL_OBJ_TYPE.SHIP_OBJ:
			rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_SHIP_MIKATA ];

			ShipObject ship_obj = def_obj as ShipObject;
			if( ship_obj != null )
			{
				switch( ship_obj.m_owner.m_cl_ship_data.ship_type )
				{
				case BTL_SHIP_TYPE.MOTHER:	rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_SHIP_MOTHER ];	break;
				case BTL_SHIP_TYPE.TRANS:	rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_SHIP_TRANS ];	break;
				case BTL_SHIP_TYPE.ARMOR:	rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_SHIP_ARMOR ];	break;
				case BTL_SHIP_TYPE.FRIGATE:	rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_SHIP_FRIGATE ];	break;
				}
			}
			break;

		// 防御者が怪獣の場合は船系.
		case BTL_OBJ_TYPE.MONSTER:
			rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_MONSTER_TEKI ];

			ShipObject monster_obj = def_obj as ShipObject;
			if( monster_obj != null )
			{
				switch( monster_obj.m_owner.m_cl_ship_data.ship_type )
				{
				case BTL_SHIP_TYPE.DRAGON_TRANS:	rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_SHIP_TRANS ];	break;
				case BTL_SHIP_TYPE.DRAGON_ARMOR:	rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_SHIP_ARMOR ];	break;
				
				case BTL_SHIP_TYPE.MOTHER :			rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_SHIP_MOTHER ];	break;
				case BTL_SHIP_TYPE.TRANS :			rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_SHIP_TRANS ];	break;
				case BTL_SHIP_TYPE.ARMOR :			rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_SHIP_ARMOR ];	break;
				case BTL_SHIP_TYPE.FRIGATE :		rate *= atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_SHIP_FRIGATE ];	break;
				}
			}
			break;

		default:
			DEBUG_BREAK();
			break;
		}

		// 貫通数に応じて、増幅数を計算する
		// fly_object がNULLならスキップ
		if( fly_object != null )
		{
			if( FlyObject.IsPierceFly( fly_object.m_fly_data ) == true )
			{
				// ピアスレートが1.0より大きければ倍率の計算を行う
				if( atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_PIERCE ] > 1.0f )
				{
					// 各貫通回数のステータス倍率を掛けて計算
					rate *= 1.0f + ( atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_PIERCE ] - 1.0f ) * fly_object.m_hit_count ;
				}
				else
				{
					// スキルからのピアスレート
					if( atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_SPIERCE ] > 1.0f )
					{
						if( fly_object.m_fly_data.pierce_skill_flg == true )
						{
							// 各貫通回数のスキルピアス倍率を掛けて計算
							rate *= 1.0f + ( atk_obj.m_st_change_rate[ ST_RATE_DAMAGE_SPIERCE ] - 1.0f ) * fly_object.m_hit_count ;
						}
					}
				}
			}
		}

		return rate;
	}

	//	ステータス変化でのダメージカット倍率判定.
	public static float CalcStatusChangeDamageCutRate( BtlObject atk_obj, BtlObject def_obj )
	{
		float rate = 1.0f;

		switch( (BTL_OBJ_TYPE)( atk_obj.m_obj_type ) )
		{
		// 攻撃者がキャラの場合はキャラ系;
		case BTL_OBJ_TYPE.CHARA:
			rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_CHARA_MIKATA ];

			// キャラの場合は職種を加算.
			CharaHero hero = atk_obj as CharaHero;
			if( hero != null )
			{
				// ユニット種別のデータを取得.
				ClUnitTypeData unit_type_data = DataTableManager.GetData<ClUnitTypeData>( hero.m_cl_hero_data.unit_type_id );

				switch( unit_type_data.unit_type )
				{
					case UNIT_TYPE.SWORD:			rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_SWORD ];	break;
					case UNIT_TYPE.GUNNER:			rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_GUNNER ];	break;
					case UNIT_TYPE.GIANT:			rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_GIANT ];	break;
					case UNIT_TYPE.THIEF:			rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_THIEF ];	break;
					case UNIT_TYPE.FLY:				rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_FLY ];	break;
					case UNIT_TYPE.CASTER:			rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_CASTER ];	break;
					case UNIT_TYPE.HEALER:			rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_HEALER ];	break;
					case UNIT_TYPE.KNIGHT:			rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_KNIGHT ];	break;
					case UNIT_TYPE.SHIELD:			rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_SHIELD ];	break;
					case UNIT_TYPE.CANNONEER:		rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_CANNONEER ];	break;
					case UNIT_TYPE.SUPPORT:			rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_SUPPORT ];	break;
				}
			}
			break;

		// 攻撃者が船の場合は船系.
		case BTL_OBJ_TYPE.SHIP_OBJ:
			rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_SHIP_MIKATA ];

			ShipObject ship_obj = atk_obj as ShipObject;
			if( ship_obj != null )
			{
				switch( ship_obj.m_owner.m_cl_ship_data.ship_type )
				{
				case BTL_SHIP_TYPE.MOTHER:	rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_SHIP_MOTHER ];	break;
				case BTL_SHIP_TYPE.TRANS:	rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_SHIP_TRANS ];	break;
				case BTL_SHIP_TYPE.ARMOR:	rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_SHIP_ARMOR ];	break;
				case BTL_SHIP_TYPE.FRIGATE:	rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_SHIP_FRIGATE ];	break;
				}
			}
			break;

		// 攻撃者が怪獣の場合は船系.
		case BTL_OBJ_TYPE.MONSTER:
			rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_MONSTER_TEKI ];

			ShipObject monster_obj = atk_obj as ShipObject;
			if( monster_obj != null )
			{
				switch( monster_obj.m_owner.m_cl_ship_data.ship_type )
				{
				case BTL_SHIP_TYPE.DRAGON_TRANS:	rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_SHIP_TRANS ];	break;
				case BTL_SHIP_TYPE.DRAGON_ARMOR:	rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_SHIP_ARMOR ];	break;

				case BTL_SHIP_TYPE.MOTHER :			rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_SHIP_MOTHER ];	break;
				case BTL_SHIP_TYPE.TRANS :			rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_SHIP_TRANS ];	break;
				case BTL_SHIP_TYPE.ARMOR :			rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_SHIP_ARMOR ];	break;
				case BTL_SHIP_TYPE.FRIGATE :		rate *= def_obj.m_st_change_rate[ ST_RATE_CUT_SHIP_FRIGATE ];	break;
				}
			}
			break;

		// 船砲台は船砲台.
		case BTL_OBJ_TYPE.MOTHER_CANNON:
			break;

		default:
			DEBUG_BREAK();
			break;
		}

		return rate;
	}

	//	職種での攻撃者のダメージレートを計算.
	public static float CalcAttackPowerRate( BtlObject atk_obj, BtlObject def_obj )
	{
		BTL_OBJ_TYPE def_type = def_obj.m_obj_type;

		float dmg_rate = 1.0f;

		switch( (BTL_OBJ_TYPE)( def_type ) )
		{
		// 防御者がキャラの場合はキャラ系;
		case BTL_OBJ_TYPE.CHARA:
			{
				CharaBase chara = (CharaBase)def_obj;
				UNIT_TYPE chara_unit_type = chara.m_cl_unit_type_data.unit_type;

				// 防御者のユニット系で攻撃者の倍率を参照
				dmg_rate *= atk_obj.m_attack_power.unit_type_rate[ (int)chara_unit_type ];
			}
			break;
		case BTL_OBJ_TYPE.SHIP_OBJ:
			dmg_rate *= atk_obj.m_attack_power.ship_obj_rate;
			break;

		// 防御者が怪獣の場合は怪獣系.
		case BTL_OBJ_TYPE.MONSTER:
			dmg_rate *= atk_obj.m_attack_power.monster_rate;
			break;
		}

		return dmg_rate;
	}

	// 特定の条件の設定コードからレートを計算する
	private static float CalcHeroCountRate( string damage_type, BtlObject atk_obj, AttackHitData hit_data )
	{
		float hitdata_ = 1.0f;

		// 特定の条件の設定コードからレートを計算する
		if( damage_type.Contains( "HERO_COUNT" ) == true )
		{
			BtlPlayer player = null;

			// 味方かどうか判定
			if( damage_type.Contains( "MIKATA" ) == true )
			{
				player = atk_obj.m_my_player;
			}else{
				player = atk_obj.m_en_player;
			}

			// 初期化を確認後に処理する
			if( player != null )
			{
				// 生存している数を取得→レートの計算
				int alive_count = player.CalcLiveHeroCount();

				// 条件がHighならデータを＋する
				if( damage_type.Contains( "HIGH" ) == true )
				{
					hitdata_ = ( alive_count + hit_data.damage_param_2 ) * hit_data.damage_param_1;
				}
				else
				{
					hitdata_ = ( hit_data.damage_param_2 - alive_count ) * hit_data.damage_param_1;
				}
			}
		}

		return hitdata_;
	}
	private static float CalcShipCountRate( string damage_type, BtlObject atk_obj, AttackHitData hit_data )
	{
		float hitdata_ = 1.0f;

		// 特定の条件の設定コードからレートを計算する
		if( damage_type.Contains( "SHIP_COUNT" ) == true )
		{
			BtlPlayer player = null;

			// 味方かどうか判定
			if( damage_type.Contains( "MIKATA" ) == true )
			{
				player = atk_obj.m_my_player;
			}else{
				player = atk_obj.m_en_player;
			}

			// 初期化を確認後に処理する
			if( player != null )
			{
				// 生存している数を取得→レートの計算
				int alive_count = player.CalcLiveShipCount();

				// 条件がHighならデータを＋する
				if( damage_type.Contains( "HIGH" ) == true )
				{
					hitdata_ = ( alive_count + hit_data.damage_param_2 ) * hit_data.damage_param_1;
				}
				else
				{
					hitdata_ = ( hit_data.damage_param_2 - alive_count ) * hit_data.damage_param_1;
				}
			}
		}

		return hitdata_;
	}
	private static float CalcHPRate( BtlObject atk_obj, AttackHitData hit_data )
	{
		float hitdata_ = 1.0f;

		float hp = atk_obj.GetHP();
		if( hit_data.damage_type == DAMAGE_TYPE.HP_HIGH )
		{
			hitdata_ = ( hp + hit_data.damage_param_2 ) * hit_data.damage_param_1;
		}
		else
		if( hit_data.damage_type == DAMAGE_TYPE.HP_LOW )
		{
			hitdata_ = ( hit_data.damage_param_2 - hp ) * hit_data.damage_param_1;
		}

		return hitdata_;
	}
	private static float CalcHPDamageRate( BtlObject atk_obj, AttackHitData hit_data )
	{
		float hitdata_ = 1.0f;

		float hp_d = atk_obj.GetMaxHP() - atk_obj.GetHP();
		if( hit_data.damage_type == DAMAGE_TYPE.HP_MINUS_HIGH )
		{
			hitdata_ = ( hp_d + hit_data.damage_param_2 ) * hit_data.damage_param_1;
		}
		else
		if( hit_data.damage_type == DAMAGE_TYPE.HP_MINUS_LOW )
		{
			hitdata_ = ( hit_data.damage_param_2 - hp_d ) * hit_data.damage_param_1;
		}

		return hitdata_;
	}

	// 主動スキルのレート判定（ユニットのみ）
	private static float CalcActiveSkillDamageRateHero( CharaHero hero, AttackHitData hit_data )
	{
		float hitdata_ = 1.0f;

		// ヒーロー以外は対象外.
		if( hero == null )
		{
			return hitdata_;
		}

		// 主動スキルレート
		bool flg = hero.m_skill_controller.IsActiveSkillAttackHitData( hit_data );
		if( flg == true )
		{
			hitdata_ *= hero.m_passive_param.damage_rate[ (int)PASSIVE_INDEX_DAMAGE.ACTIVE_SKILL ];
			hitdata_ *= hero.m_st_change_rate[ ST_RATE_DAMAGE_ACTIVE_SKILL ];
		}
		else
		{
			hitdata_ *= hero.m_passive_param.damage_rate[ (int)PASSIVE_INDEX_DAMAGE.UNIT_ATTACK ];
			hitdata_ *= hero.m_st_change_rate[ ST_RATE_DAMAGE_UNIT_ATTACK ];
		}

		return hitdata_;
	}

	// 主動スキルのレート判定
	private static float CalcActiveSkillDamageRate( BtlObject atk_obj, AttackHitData hit_data, FlyObject fly_object )
	{
		float hitdata_ = 1.0f;
		CharaHero hero = null;

		// objの種別から、取得先を変える.
		switch( atk_obj.m_obj_type )
		{
		case BTL_OBJ_TYPE.CHARA:
			// ユニットの場合はユニット情報取得.
			hero = atk_obj as CharaHero;
			break;
		case BTL_OBJ_TYPE.SHIP_OBJ:
			// 飛翔体の場合は、オーナ参照.
			if( fly_object != null )
			{
				hero = fly_object.m_owner_chara;
			}
			break;
		default:
			break;
		}
		
		// ユニットがいなければ対象なし.
		if( hero != null )
		{
			hitdata_ = CalcActiveSkillDamageRateHero( hero, hit_data );
		}

		return hitdata_;
	}

	// パッシブ、ステータス変化での防御者の援護倍率判定.
	private static float CalcTotalGuardRate( BtlObject atk_obj, BtlObject def_obj, AttackHitData hit_data, FlyObject fly_object )
	{
		float rate = 1.0f;

		// パッシブでのカット率.
		PassiveParam def_psv_param = def_obj.m_passive_param;

		// 防御者のダメージカット倍率判定.
		float rate1 = CalcStatusChangeDamageCutRate( atk_obj, def_obj );	// ステータス変化カット率
		float rate2 = CalcPassiveDamageCutRate( atk_obj, def_obj );		// パッシブカット率
		float rate3 = CalcDamageCut_Ram( atk_obj, def_psv_param );
		float rate4 = def_obj.GetGuardRate();					// 防御者のガード.
		float rate5 = CalcDamageCut_FlyObject( def_psv_param, fly_object );
		float rate6 = CalcDamageCut_NotFlyObject( def_psv_param, fly_object );

		rate        = rate2 * rate3 * rate1 * rate4 * rate5 * rate6;
		rate        = CalcDamageCutIgnore( rate, atk_obj, def_obj );

		return rate;
	}

	// ダメージカット率無視による援護倍率の補正
	private static float CalcDamageCutIgnore( float guard_rate, BtlObject atk_obj, BtlObject def_obj )
	{
		// 援護倍率が1.0以上は計算しない.
		if( guard_rate >= 1.0f )
		{
			return guard_rate;
		}

		// 乱数で算出した値.
		int val      = BTL_RAND_I() % 100;

		// 成功率
		int val_prob = 0;

		// 計算に必要な値を計算・格納.
		float rate1_ = 0.0f;
		float rate2_ = 0.0f;

		// 攻撃者種別での判定.
		if( atk_obj.m_obj_type == BTL_OBJ_TYPE.CHARA )
		{
			// キャラなら直接.
			rate1_ = atk_obj.m_passive_param.damage_cut_ignore_prob[ (int)DAMAGE_CUT_IGNORE_RATE_INDEX.RATE_1 ];
			rate2_ = atk_obj.m_passive_param.damage_cut_ignore_prob[ (int)DAMAGE_CUT_IGNORE_RATE_INDEX.RATE_2 ];
		}
		else
		if( atk_obj.m_obj_type == BTL_OBJ_TYPE.SHIP_OBJ
		&&  ( atk_obj as ShipObject ).GetAliveAssignHero() != null )
		{
			// 船なら船用プロパティ参照.
			rate1_ = atk_obj.m_passive_param.damage_cut_ignore_prob_ship[ (int)DAMAGE_CUT_IGNORE_RATE_INDEX.RATE_1 ];
			rate2_ = atk_obj.m_passive_param.damage_cut_ignore_prob_ship[ (int)DAMAGE_CUT_IGNORE_RATE_INDEX.RATE_2 ];
		}
		else
		if( atk_obj.m_obj_type == BTL_OBJ_TYPE.MONSTER
		&&  ( atk_obj as ShipObject ).GetAliveAssignHero() != null 
		&&  ( atk_obj as ShipObject ).m_owner != null 
		&&	( atk_obj as ShipObject ).m_owner.IsMonsterShip() == true )
		{
			// 怪獣は船に依存.
			// 船用プロパティ参照.
			rate1_ = atk_obj.m_passive_param.damage_cut_ignore_prob_ship[ (int)DAMAGE_CUT_IGNORE_RATE_INDEX.RATE_1 ];
			rate2_ = atk_obj.m_passive_param.damage_cut_ignore_prob_ship[ (int)DAMAGE_CUT_IGNORE_RATE_INDEX.RATE_2 ];
		}

		// 防御者種別での判定.
		if( def_obj.m_obj_type == BTL_OBJ_TYPE.CHARA
		&&  rate1_ > 0.0f )
		{
			// キャラなら直接.
			val_prob = (int)( rate1_ * 100 );
		}
		else
		if( def_obj.m_obj_type == BTL_OBJ_TYPE.SHIP_OBJ 
		&&  rate2_ > 0.0f )
		{
			// 船ならIDXが船用.
			val_prob = (int)( rate2_ * 100 );
		}
		else
		if( def_obj.m_obj_type == BTL_OBJ_TYPE.MONSTER 
		&&  ( def_obj as ShipObject ).m_owner != null 
		&&	( def_obj as ShipObject ).m_owner.IsMonsterShip() == true
		&&  rate2_ > 0.0f )
		{
			// 怪獣は船に依存.
			// IDXが船用.
			val_prob = (int)( rate2_ * 100 );
		}

		if( val < val_prob )
		{
			// 乱数が出力した値が算出した成功率比較して小さい値だった場合は無視.
			guard_rate = 1.0f;
		}

		return guard_rate;
	}

	// ダメージの計算.
	public static int CalcDamagePoint( out bool is_critical,
		BtlObject atk_obj, BtlObject def_obj, AttackHitData hit_data, FlyObject fly_object )
	{
		int dmg_pt = 0;

		AttackParam     atk_param = atk_obj.m_attack_param;
		PassiveParam    atk_psv_param  = atk_obj.m_passive_param;		// 攻撃者のパッシブパラメータ.
		PassiveParam    def_psv_param  = def_obj.m_passive_param;		// 防御者のパッシブパラメータ.

		// カラー相性による攻撃倍率を取得
		float atk_col_atk = GetColorAttackPower( atk_obj.GetColorType(), def_obj.GetColorType() );	// 攻撃
		float atk_col_rec = GetColorRecoveryPower( atk_obj.GetColorType(), def_obj.GetColorType() );	// 回復

		// 初期化.
		is_critical = false;

		switch( hit_data.damage_type )
		{
		case DAMAGE_TYPE.PERCENT:											// 割合ダメージ
		case DAMAGE_TYPE.PERCENT_STATUS_DAMAGE:
			{
				int max_hp    = (int)def_obj.GetMaxHP();						// 防御者の最大HPを取得.
				float percent = atk_obj.GetPercentPower();						// 10.0 とか 20.0 の値.
				float rate3   = CalcDamageCut_Ram( atk_obj, def_psv_param );		// 衝角だった場合は、ダメージが減る.
				dmg_pt        = (int)( max_hp * hit_data.damage * percent * rate3 * atk_col_atk / 100.0f );
			}
			break;

		case DAMAGE_TYPE.PERCENT_ONLY:										// 割合ダメージ（防御力の影響なし）
		case DAMAGE_TYPE.PERCENT_ONLY_STATUS_DAMAGE:
			{
				int max_hp    = (int)def_obj.GetMaxHP();						// 防御者の最大HPを取得.
				dmg_pt        = (int)( max_hp * hit_data.damage / 100.0f );
			}
			break;

		case DAMAGE_TYPE.PERCENT_GUARD:										// 割合ダメージ
		case DAMAGE_TYPE.PERCENT_GUARD_STATUS_DAMAGE:
			{
				int max_hp    = (int)def_obj.GetMaxHP();						// 防御者の最大HPを取得.
				float percent = atk_obj.GetPercentPower();						// 10.0 とか 20.0 の値.
				float rate3   = CalcTotalGuardRate( atk_obj, def_obj, hit_data, fly_object );				// 防御者が援護の場合は、ダメージが減る.
				dmg_pt        = (int)( max_hp * hit_data.damage * percent * rate3 / 100.0f );
			}
			break;

		case DAMAGE_TYPE.DIRECT:											// 固定ダメージ（計算なし：攻防の影響なし）.
			dmg_pt        = hit_data.damage;
			break;
		
		default:
			{
				string damage_type = GetDamageTypeString( hit_data.damage_type );

				// hp依存のレート判定.
				float rate1         = CalcHeroCountRate( damage_type, atk_obj, hit_data );
				float rate2         = CalcShipCountRate( damage_type, atk_obj, hit_data );
				float rate3         = CalcHPRate( atk_obj, hit_data );
				float rate4         = CalcHPDamageRate( atk_obj, hit_data );
				float rate5			= CalcActiveSkillDamageRate( atk_obj, hit_data, fly_object );
	
				// HPでのレートは一括で貯める
				float hp_rate       = rate1 * rate2 * rate3 * rate4 * rate5;

				//	ヒット情報から攻撃者のダメージレートを計算.
				float type_rate  = CalcHitDamageRate( def_obj, hit_data );
			
				//	パッシブ情報の攻撃者のダメージレートを計算.
				float passive_rate  = CalcPassiveDamageRate( atk_obj, def_obj );
				//	職種ダメージレートを計算.
				float attack_rate = CalcAttackPowerRate( atk_obj, def_obj );
				//	ステータス変化で増えたダメージレートを計算.
				float status_rate   = CalcStatusChangeDamageRate( atk_obj, def_obj, hit_data, fly_object );
				//	ガードレートを計算.
				float guard_rate    = CalcTotalGuardRate( atk_obj, def_obj, hit_data, fly_object );
				//	回復、ステータス変化回復ダメージレートを計算.
				float chara_rate = atk_obj.m_st_change_rate[ (int)PASSIVE_INDEX_DAMAGE_ETC.RATE_RECOVERY ];

				// 回復塔での回復.
				float healtoweru_rate = def_obj.GetHealTowerHealUpRate();		// 回復塔の回復量に応じた倍率
				float total_rate    = 1.0f;
				if( hit_data.damage_type == DAMAGE_TYPE.KAIHUKU )
				{
					// ダメージレートの計算.
					total_rate = ( atk_param.bonus * type_rate * passive_rate * attack_rate * status_rate * atk_col_rec * chara_rate * healtoweru_rate );

				}
				else
				{
					// ダメージレートの計算.
					total_rate = ( atk_param.bonus * type_rate * passive_rate * attack_rate * status_rate * atk_col_atk * guard_rate );
				}

				// 総合倍率補正の計算を行う.
				// 総合倍率が上限より大きかった場合は上限にする.
				if( total_rate > BtlDef.TOTAL_ATTACK_RATE_LIMIT )
				{
					total_rate = BtlDef.TOTAL_ATTACK_RATE_LIMIT;
				}

				// ダメージの計算を行う.
				// 途中で整数に切ると誤差が生まれてしまうため、切らない
				dmg_pt       = (int)( hit_data.damage * atk_param.power * total_rate * hp_rate );

				// ダメージに乱数で揺れを与える.
				dmg_pt += CalcRandPercent( dmg_pt, hit_data.rand_percent );

				// クリティカル判定.
				if( atk_psv_param.critical > 0.0f )
				{
					// クリティカル率を％にして、整数値と整数値の比較.
					int val      = (int)( atk_psv_param.critical * 100 );
					int val2     = BTL_RAND_I() % 100;

					// 乱数で出力された値と、クリティカル.
					// 発生値の比較を行い、乱数で出力された値が小さく設定されていた場合は適応を行う.
					if( val2 < val )
					{
						dmg_pt         = (int)( dmg_pt * BtlDef.CRITICAL_RATE );
						is_critical = true;
					}
				}

				if( hit_data.damage > 0 && dmg_pt <= 0 )
				{
					dmg_pt = 1;
				}

			}
			break;

		}

		// バリアの判定はここ
		// バリア中はダメージをゼロにするこで対応する
		int barrier_cnt = def_obj.m_st_change_count[ (int)PASSIVE_INDEX_STCHANGE_COUNT.BARRIER ];
		if( barrier_cnt > 0 )
		{
			if( IsBarrierCountDownAttack( hit_data ) == true )
			{
				dmg_pt = 0;

				// エフェクトを再生
				// カウントダウンでステータス変化が消える前に、エフェクトIDを
				// 参照してエフェクトを再生する
				int effect_id = def_obj.SearchStatusChangeHitEffectID( STATUS_CHANGE_TYPE.BARRIER );

				// バリアのカウントダウン
				def_obj.SetStatusChangeCountDown( STATUS_CHANGE_TYPE.BARRIER );
				
				// 再生を行う
				if( effect_id != 0 )
				{
					def_obj.SetEffectPlay(  effect_id, 0.0f , 0.0f , false, false, -1.0f, false );
				}
			}
		}

		
		// 回復の場合は回復塔の回復量アップを設定する
		if( hit_data.damage_type == DAMAGE_TYPE.KAIHUKU )
		{
			def_obj.SetHealTowerHealUpStatusChange( atk_obj );
		}
		
		return dmg_pt;
	}

	// バリアのカウントダウンに影響あるか
	public static bool IsBarrierCountDownAttack( AttackHitData hit_data  )
	{
		// ダメージがあって、バリアダウンに影響ないもの以外
		if( 0 < hit_data.damage  &&
				hit_data.damage_type != DAMAGE_TYPE.STATUS_DAMAGE &&
				hit_data.damage_type != DAMAGE_TYPE.PERCENT_STATUS_DAMAGE &&
				hit_data.damage_type != DAMAGE_TYPE.PERCENT_ONLY_STATUS_DAMAGE &&
				hit_data.damage_type != DAMAGE_TYPE.PERCENT_GUARD_STATUS_DAMAGE )
		{
			return true;
		}
		return false;
	}


	
	// 割合でゆれを作る
	// 「0〜100」のような数字が飛んでくるので、0.01を掛けて割合にする
	public static int CalcRandPercent( int val, int rand_percent )
	{
		// 揺れ幅.
		int rand_ = (int)( val * (int)rand_percent * 0.01f );
		int rand_range = 0;

		// 変化幅がなければ乱数が取れないため.
		if( rand_ > 0 )
		{
			// 1以上ならプラスに対し乱数を取る.
			rand_range = BtlFunc.BTL_RAND_I() % ( rand_ * 2 );
		}
		else
		if( rand_ < 0 )
		{
			// 「-１以下」ならマイナスに対して乱数を取る.
			rand_range = -BtlFunc.BTL_RAND_I() % ( -rand_ * 2 );
		}

		// 中心をずらした乱数
		int rand_ret = rand_range - rand_;

		return rand_ret;
	}



	// オーシャンを置く.
	public static Ocean CreateOcean( string mdl_name )
	{
		Ocean ocean = Ocean.Create( mdl_name );
		return ocean;
	}

	// スピードを設定.
	public static void SetGameSpeedRate( float rate )
	{
		if( rate == 1 )
		{
			// 1.3倍速にしておく.
			rate = 1.3f;
		}

		Time.timeScale = rate;
		BtlDef.GAME_SPEED = rate;
		
		// タイムスケールを反映.
		BtlDef.FRAME_RATE = (int)( (float)BtlDef.BASE_FRAME_RATE / (float)BtlDef.TIME_SPEED );
		BtlDef.FRAME_TIME = 1.0f / BtlDef.FRAME_RATE;
	}
	
	// ゲームストップ
	public static void SetGameStop()
	{
		Time.timeScale = 0.0f;
		BtlDef.GAME_SPEED = 0.0f;
		
		// タイムスケールを反映.
		BtlDef.FRAME_RATE = 100000;	// 反映されないように大きく設定.
		BtlDef.FRAME_TIME = 0.0f;
	}
	
	// ゲーム一時停止中.
	public static bool IsGameStop()
	{
		if( BtlDef.GAME_SPEED == 0.0f )
		{
			return true;
		}
		
		return false;
	}

	// ビルボード化.
	private static readonly Quaternion bill_qua = Quaternion.Euler( new Vector3( 0, 180, 0 ) );
	public static Quaternion CalcBillboard()
	{
		return Camera.main.transform.rotation * bill_qua;
	}

	// タイムスケールの設定.
	public static void SetTimeSpeed( int speed )
	{
		if( speed <= 0 )
		{
			BtlFunc.DEBUG_BREAK();
			return;
		}

		// 倍速設定を行う.
		BtlDef.TIME_SPEED = speed;
		BtlFunc.SetGameSpeedRate( 1 * speed );
	}
	
	// tgt_typeが回復を狙っているか.
	public static bool IsHealTarget( BTL_TGT_TYPE tgt_type )
	{
		if( tgt_type == BTL_TGT_TYPE.HEAL
		||	tgt_type == BTL_TGT_TYPE.HEAL_UNIT
		||	tgt_type == BTL_TGT_TYPE.HEAL_SHIP )
		{
			return true;
		}
		
		return false;
	}

	// ターゲット検索のプレイヤーIDを取得.
	public static int GetFindTargetPlayerIdx( int my_pl_idx, BTL_TGT_TYPE tgt_type )
	{
		if( BtlFunc.IsHealTarget( tgt_type ) )
		{
			return my_pl_idx;
		}

		return BtlFunc.GetOppositePlIdx( my_pl_idx );
	}

	// 指定の時点で、ヒットしているかの計算.
	public static bool IsAttackHitSec( AttackHitData hit_data, float sec )
	{
		// 現在の時点で、何フレーム目かを算出.
		int frame_now = BtlFunc.ChangeSec2Frame( sec, BtlDef.EXCEL_FRAME_RATE );
		int frame_s   = hit_data.start_f + BtlDebugParam.DBGPRM.HIT_ADD_START_FRAME;
		int frame_e   = hit_data.end_f + BtlDebugParam.DBGPRM.HIT_ADD_END_FRAME;

		// 現在のフレームが開始フレームと終了フレームの間にいるか.
		if(  frame_now >= frame_s
		&&	 frame_now <= frame_e )
		{
			return true;
		}
		return false;
	}
	
	// ヒーリングかステータス変化タイプのHitDataかどうかの判定関数
	public static bool IsHealOrStatusChange( AttackHitData hit_data )
	{
		// ダメージがヒーリングと指定されているか、ステータス変化が入っているかどうか判定
		if( hit_data.damage_type == DAMAGE_TYPE.KAIHUKU ||
			hit_data.status_change != 0 )
		{
			return true;
		}
		return false;
	}
	
	// オブジェクトのノードIDからマストかどうか判定する.
	public static bool IsMastObject( out int mast_idx, out int yard_idx, int ship_obj_node_idx )
	{
		mast_idx = -1;
		yard_idx = -1;

		// 30番目にマストが割り当てられている.
		if( ship_obj_node_idx == 30 )
		{
			mast_idx = 0;
			yard_idx = 0;
			return true;
		}
		return false;
	}

	public static int GetAttackUniqHit( AttackData attack_data, int attack_uniq, int hit_idx )
	{
		// 連続ヒットの設定が1の場合はヒット番号を差し引く。
		if( attack_data.multi_hit == 1 )
		{
			return attack_uniq - hit_idx;
		}
		return attack_uniq;
	}
	
	// helper heroが出ているか.
	public static bool IsFriendHero( int pl_idx, int ship_idx, int hero_idx )
	{
		if( GetPlayerType( pl_idx ) == PLAYER_TYPE.PLAYER
		&& ship_idx == 0
		&& hero_idx > 0 )
		{
			// ヘルパー or フレンドヒーロー.
			return true;
		}
		return false;
	}
	
	public static FRIEND_NAME_TYPE GetFriendNameType( SvFriendProfileData helper_data, bool friend_hero )
	{
		if( friend_hero )
		{
			// フレンド状態ならフレンド、それ以外はヘルパー.
			if( helper_data != null && helper_data.status == 3 )
			{
				return FRIEND_NAME_TYPE.FRIEND;
			}

			return FRIEND_NAME_TYPE.HELPER;
		}
		return FRIEND_NAME_TYPE.NONE;
	}
	
	public static string GetFriendName( FRIEND_NAME_TYPE friend_name_type )
	{
		if( friend_name_type == FRIEND_NAME_TYPE.FRIEND )
		{
			return Localization.Get( "BTL_LBL_FRIEND" );	// フレンド.
		}
		else
		if( friend_name_type == FRIEND_NAME_TYPE.HELPER )
		{
			return Localization.Get( "BTL_LBL_HELPER" );	// ヘルパー.
		}

		return string.Empty;
	}

	// 座標の移動において、マップチップの高さよりも下にあるか調べ
	// マップチップの高さよりも上に戻っているか調べる.
	public static COLLISION_HIT_TYPE CalcMoveCollision( ref int out_ship_pl_idx, ref int out_ship_idx, Vector3 now_pos, Vector3 old_pos, float offset_y )
	{
		// マップチップの高さと座標の高さを調べる.
		float now_y  = now_pos.y + offset_y;
		float old_y  = old_pos.y + offset_y;

		// out_player_type.
		out_ship_pl_idx  = -1;
		out_ship_idx = -1;

		// 古い位置が新しい位置よりも高いなら下方向へ移動してのヒット判定とする.
		if( old_y > now_y )
		{
			float ocean_height = BtlMain.GetBtlMain().GetOceanHeight();

			// OceanのY座標と新しい位置と古い位置の間に収まっていれば、Ocean.
			if( old_y > ocean_height
			&&	now_y <= ocean_height )
			{
				return COLLISION_HIT_TYPE.OCEAN;
			}

			// 念の為、新しい位置がOceanよりも低ければOceanとヒットさせる.
			if( now_y <= ocean_height )
			{
				return COLLISION_HIT_TYPE.OCEAN;
			}

			// 船とのヒット探索.
			for( int idx_pl = 0; idx_pl < BtlDef.PLAYER_MAX; idx_pl++ )
			{
				BtlPlayer pl = BtlMain.GetBtlMain().m_player[ idx_pl ];

				foreach( Ship ship in pl.m_ship )
				{
					if( ship != null
					&&	ship.IsLive() )
					{
						// 座標がグリットの範囲内なら船と当たり判定する
						int index = ship.Grid.GetCellIndex( now_pos );
						if( index != -1 )
						{
							Vector3 center_pos = ship.Grid.GetCellCenter(index);
							if( ship.Grid.IsShip( index ) == true )
							{
								// 相手船がモンスターシップで、距離が1mより高かったらヒットしない.
								float gap_y = center_pos.y - now_y;
								bool flag = true;
								if( ship.IsMonster()
								&&	ship.m_cl_ship_data.not_jump == 0
								&&	gap_y > 1.0f )
								{
									// 高さがあるので、船としてのヒットはしない.
									flag = false;
								}

								// セルの高さ以下なら船とヒット.
								if( now_y <= center_pos.y
								&&	flag )
								{
									out_ship_pl_idx  = idx_pl;
									out_ship_idx = ship.m_index;
									return COLLISION_HIT_TYPE.SHIP;
								}
							}
						}
					}
				}
			}
		}

		return COLLISION_HIT_TYPE.NO_HIT;
	}

	// 攻撃当たり判定の座標を求める.
	public static Vector3 CalcAttackPosition( BtlObject tgt_obj, ATK_TGT atk_tgt, AttackHitData hit_data, Vector3 base_pos, float rot_y )
	{
		Vector3 ret = Vector3.zero;
		ret.Set( hit_data.off_x + BtlDebugParam.DBGPRM.HIT_ADD_OFS_X, hit_data.off_y + BtlDebugParam.DBGPRM.HIT_ADD_OFS_Y, hit_data.off_z + BtlDebugParam.DBGPRM.HIT_ADD_OFS_Z );

		Quaternion rot = Quaternion.Euler( 0.0f, rot_y, 0.0f );

		Matrix4x4 m = Matrix4x4.identity;

		// 攻撃の方向を回転させる座標を行列にして作成.
		Matrix4x4 m1 = Matrix4x4.TRS( ret, Quaternion.identity, Vector3.one );	// （移動）
		Matrix4x4 m2 = Matrix4x4.TRS( base_pos, rot, Vector3.one );				// （回転）

		// 行列計算を行い、目的の座標を取得.
		m = m2 * m1;
		ret = (Vector3)( m.GetColumn( 3 ) );


		// タイプによってはターゲットの座標を使用.
		if( atk_tgt == ATK_TGT.AREA_TARGET
		||	atk_tgt == ATK_TGT.AREA_TARGET_EXCEPT_MYSELF )
		{
			if( tgt_obj != null )
			{
				ret = tgt_obj.GetPosition();
			}
		}

		return ret;
	}
	
	// アタックの描画位置を計算する.
	public static Vector3 CalcSkillDrawPosition( BtlObject tgt_obj, SKILL_ATTACK_RANGE_TYPE type, AttackHitData hit_data, Vector3 base_pos, float rot_y, AttackFlyData fly_data )
	{
		Vector3 ret = Vector3.zero;
		ret.x = hit_data.off_x + BtlDebugParam.DBGPRM.HIT_ADD_OFS_X;
		ret.y = hit_data.off_y + BtlDebugParam.DBGPRM.HIT_ADD_OFS_Y;
		ret.z = hit_data.off_z + BtlDebugParam.DBGPRM.HIT_ADD_OFS_Z;

		if( fly_data != null )
		{
			ret.x += fly_data.mx;
			ret.y += fly_data.my;
			ret.z += fly_data.mz;
		}

		Quaternion rot = Quaternion.Euler( 0.0f, rot_y, 0.0f );

		Matrix4x4 m = Matrix4x4.identity;

		// 攻撃の方向を回転させる座標を行列にして作成.
		Matrix4x4 m1 = Matrix4x4.TRS( ret, Quaternion.identity, Vector3.one );	// （移動）
		Matrix4x4 m2 = Matrix4x4.TRS( base_pos, rot, Vector3.one );				// （回転）

		// 行列計算を行い、目的の座標を取得.
		m = m2 * m1;
		ret = (Vector3)( m.GetColumn( 3 ) );
		

		if( type == SKILL_ATTACK_RANGE_TYPE.CIRCLE_HIT_TARGET
		||	type == SKILL_ATTACK_RANGE_TYPE.CIRCLE_RANGE_TARGET )
		{
			if( tgt_obj != null )
			{
				ret = tgt_obj.GetPosition();
			}
		}
		
		return ret;
	}

	// カラー相性レート取得（攻撃側）.
	public static float GetColorAttackPower( ColorTypeDef atk_col, ColorTypeDef def_col )
	{
		// 相手のカラーに応じた攻撃値を返す.
		ColorTypeData c_data = DataTableManager.GetData<ColorTypeData>( (int)atk_col );
		if( c_data == null )
		{
			return 1.0f;
		}

		if( (int)def_col >= 0
		&&	(int)def_col <  c_data.attack_power.Length )
		{
			return c_data.attack_power[ (int)def_col ];
		}

		DEBUG_BREAK();

		return 1.0f;
	}

	// カラー相性レート取得（回復側）.
	public static float GetColorRecoveryPower( ColorTypeDef atk_col, ColorTypeDef def_col )
	{
		// 相手のカラーに応じた回復値を返す.
		ColorTypeData c_data = DataTableManager.GetData<ColorTypeData>( (int)atk_col );
		if( c_data == null )
		{
			return 1.0f;
		}

		if( (int)def_col >= 0
		&&	(int)def_col <  c_data.recovery_power.Length )
		{
			return c_data.recovery_power[ (int)def_col ];
		}

		DEBUG_BREAK();

		return 1.0f;
	}

	// 飛翔体ターゲットがランダムかどうか.
	public static bool IsFlyTgtTypeRandom( FLY_TGT_TYPE tgt_type )
	{
		// OR条件.
		switch( tgt_type )
		{
		case FLY_TGT_TYPE.RANDOM:
		case FLY_TGT_TYPE.RANDOM_MIKATA:
		
		case FLY_TGT_TYPE.RANDOM_MIKATA_GREEN:
		case FLY_TGT_TYPE.RANDOM_MIKATA_BLUE:
		case FLY_TGT_TYPE.RANDOM_MIKATA_RED:
		case FLY_TGT_TYPE.RANDOM_MIKATA_WHITE:
		
		case FLY_TGT_TYPE.RANDOM_MIKATA_CHARA:
		case FLY_TGT_TYPE.RANDOM_MIKATA_CHARA_GREEN:
		case FLY_TGT_TYPE.RANDOM_MIKATA_CHARA_BLUE:
		case FLY_TGT_TYPE.RANDOM_MIKATA_CHARA_RED:
		case FLY_TGT_TYPE.RANDOM_MIKATA_CHARA_WHITE:
		
		case FLY_TGT_TYPE.RANDOM_MIKATA_SHIPOBJ:
		case FLY_TGT_TYPE.RANDOM_MIKATA_SHIPOBJ_GREEN:
		case FLY_TGT_TYPE.RANDOM_MIKATA_SHIPOBJ_BLUE:
		case FLY_TGT_TYPE.RANDOM_MIKATA_SHIPOBJ_RED:
		case FLY_TGT_TYPE.RANDOM_MIKATA_SHIPOBJ_WHITE:
		
		case FLY_TGT_TYPE.RANDOM_TEKI:
		case FLY_TGT_TYPE.RANDOM_TEKI_GREEN:
		case FLY_TGT_TYPE.RANDOM_TEKI_BLUE:
		case FLY_TGT_TYPE.RANDOM_TEKI_RED:
		case FLY_TGT_TYPE.RANDOM_TEKI_WHITE:
		
		case FLY_TGT_TYPE.RANDOM_TEKI_CHARA:
		case FLY_TGT_TYPE.RANDOM_TEKI_CHARA_GREEN:
		case FLY_TGT_TYPE.RANDOM_TEKI_CHARA_BLUE:
		case FLY_TGT_TYPE.RANDOM_TEKI_CHARA_RED:
		case FLY_TGT_TYPE.RANDOM_TEKI_CHARA_WHITE:
		
		case FLY_TGT_TYPE.RANDOM_TEKI_SHIPOBJ:
		case FLY_TGT_TYPE.RANDOM_TEKI_SHIPOBJ_GREEN:
		case FLY_TGT_TYPE.RANDOM_TEKI_SHIPOBJ_BLUE:
		case FLY_TGT_TYPE.RANDOM_TEKI_SHIPOBJ_RED:
		case FLY_TGT_TYPE.RANDOM_TEKI_SHIPOBJ_WHITE:
		return true;
		}

		return false;
	}

	// 飛翔体ターゲットが総体攻撃かどうか.
	public static bool IsFlyTgtTypeAll( FLY_TGT_TYPE tgt_type )
	{
		// OR条件.
		switch( tgt_type )
		{
		case FLY_TGT_TYPE.ALL:
		case FLY_TGT_TYPE.ALL_MIKATA:
		case FLY_TGT_TYPE.ALL_MIKATA_GREEN:
		case FLY_TGT_TYPE.ALL_MIKATA_BLUE:
		case FLY_TGT_TYPE.ALL_MIKATA_RED:
		case FLY_TGT_TYPE.ALL_MIKATA_WHITE:
		case FLY_TGT_TYPE.ALL_MIKATA_CHARA:
		case FLY_TGT_TYPE.ALL_MIKATA_CHARA_GREEN:
		case FLY_TGT_TYPE.ALL_MIKATA_CHARA_BLUE:
		case FLY_TGT_TYPE.ALL_MIKATA_CHARA_RED:
		case FLY_TGT_TYPE.ALL_MIKATA_CHARA_WHITE:
		case FLY_TGT_TYPE.ALL_MIKATA_SHIPOBJ:
		case FLY_TGT_TYPE.ALL_MIKATA_SHIPOBJ_GREEN:
		case FLY_TGT_TYPE.ALL_MIKATA_SHIPOBJ_BLUE:
		case FLY_TGT_TYPE.ALL_MIKATA_SHIPOBJ_RED:
		case FLY_TGT_TYPE.ALL_MIKATA_SHIPOBJ_WHITE:
		case FLY_TGT_TYPE.ALL_TEKI:
		case FLY_TGT_TYPE.ALL_TEKI_GREEN:
		case FLY_TGT_TYPE.ALL_TEKI_BLUE:
		case FLY_TGT_TYPE.ALL_TEKI_RED:
		case FLY_TGT_TYPE.ALL_TEKI_WHITE:
		case FLY_TGT_TYPE.ALL_TEKI_CHARA:
		case FLY_TGT_TYPE.ALL_TEKI_CHARA_GREEN:
		case FLY_TGT_TYPE.ALL_TEKI_CHARA_BLUE:
		case FLY_TGT_TYPE.ALL_TEKI_CHARA_RED:
		case FLY_TGT_TYPE.ALL_TEKI_CHARA_WHITE:
		case FLY_TGT_TYPE.ALL_TEKI_SHIPOBJ:
		case FLY_TGT_TYPE.ALL_TEKI_SHIPOBJ_GREEN:
		case FLY_TGT_TYPE.ALL_TEKI_SHIPOBJ_BLUE:
		case FLY_TGT_TYPE.ALL_TEKI_SHIPOBJ_RED:
		case FLY_TGT_TYPE.ALL_TEKI_SHIPOBJ_WHITE:
			return true;
		}
		return false;
	}

	// スキルの判定が、ヒット判定のセットタイプかどうか.
	public static bool IsSkillAttackRangeTypeHit( SKILL_ATTACK_RANGE_TYPE tgt_type )
	{
		// OR条件.
		switch( tgt_type )
		{
		case SKILL_ATTACK_RANGE_TYPE.NONE_HIT:
		case SKILL_ATTACK_RANGE_TYPE.CIRCLE_HIT:
		case SKILL_ATTACK_RANGE_TYPE.CIRCLE_HIT_TARGET:
		case SKILL_ATTACK_RANGE_TYPE.LINE_HIT:
		return true;

		}
		return false;
	}

	// スキルの判定が、レンジ表示のセットタイプかどうか.
	public static bool IsSkillAttackRangeTypeRange( SKILL_ATTACK_RANGE_TYPE tgt_type )
	{
		// OR条件.
		switch( tgt_type )
		{
		case SKILL_ATTACK_RANGE_TYPE.NONE_RANGE:
		case SKILL_ATTACK_RANGE_TYPE.CIRCLE_RANGE:
		case SKILL_ATTACK_RANGE_TYPE.CIRCLE_RANGE_TARGET:
		case SKILL_ATTACK_RANGE_TYPE.LINE_RANGE:
		case SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_XZ:
		case SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_HERO_POS:
		case SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_GRAD:
		case SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_GRAD_XZ:
		case SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_GRAD_HERO_POS:
		return true;

		}
		return false;
	}

	// 目標とするオブジェクトの数を取得する.
	public static int CalcTargetObjectCount( BtlObject[] tgt_objects )
	{
		int count = 0;
		if( tgt_objects == null )
		{
			return count;
		}

		for( int i = 0; i < tgt_objects.Length; i++ )
		{
			if( tgt_objects[ i ] != null )
			{
				count += 1;
			}
		}

		return count;
	}

	// ％計算を行う.
	public static int ToPercentage( float value, float coef = 1f )
	{
		return (int) Mathf.Round( ( value * coef ) * 100f );
	}

	// 船オブジェクトに武器の情報が入っているか.
	public static bool IsShipObjectHadWeapon( BtlObject obj )
	{
		if( obj is ShipObject )
		{
			ShipObject ship_obj = (ShipObject)obj;

			if( ship_obj.m_cl_ship_obj_data.weapon_id <= 0 )
			{
				return false;
			}
		}
		return true;
	}

	// ヒット所得判定を特別扱いするパッシブ判定.
	public static bool IsAttackHitPassive( PASSIVE_TYPE passive_type )
	{
		switch( passive_type )
		{
		case PASSIVE_TYPE.ATTACK_HIT_STATUS_CHANGE_CHARA:
		case PASSIVE_TYPE.ATTACK_HIT_STATUS_CHANGE_SHIP:
		case PASSIVE_TYPE.ATTACK_HIT_STATUS_CHANGE_MONSTER:
			return true;
		}

		return false;
	}

	// ステータス変化のバフ倍率計算.
	// バフ無視率があれば、バフ（デバフ）を1.0に近づけてからデバフ倍率を掛ける.
	public static float CalcStatusChangeBuffRate( float buff_rate = 1.0f, float debuff_rate = 1.0f, float buff_ignore_rate = 1.0f )
	{
		float rate = 1.0f;

		// バフ無視率の分だけ、バフ倍率を1.0に近づける.
		if( buff_ignore_rate < 1.0f )
		{
			if( buff_rate > 1.0f )
			{
				buff_rate = buff_rate - ( 1.0f - buff_ignore_rate );
				if( buff_rate < 1.0f )
				{
					buff_rate = 1.0f;
				}
			}
			else
			if( buff_rate < 1.0f )
			{
				buff_rate = buff_rate + ( 1.0f - buff_ignore_rate );
				if( buff_rate > 1.0f )
				{
					buff_rate = 1.0f;
				}
			}
		}

		// 最終的な計算を行う.
		rate = ( buff_rate * debuff_rate );
		return rate;
	}
}
