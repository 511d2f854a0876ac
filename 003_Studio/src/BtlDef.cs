/*
 * Holds the battle's shared constants and static settings, plus the plain data classes that carry
 * setup, start, result, targeting, hit, status, bridge and grid information. Most classes have an
 * Init method that puts every field back to a fixed start value, so one instance can be reused
 * instead of allocated again. BtlStartData is the largest: its constructor allocates the
 * per-round, per-player and per-ship arrays, and its Init later resets their contents in place.
 * The sizes of those arrays come from the BtlDef constants, so changing a constant changes every
 * array built from it.
 */
using UnityEngine;


/*------------------------------------------------

	バトルの定数と、バトル中に変わる速度設定

--------------------------------------------------*/
public class BtlDef
{
	public const int PLAYER_MAX = 2;						// 0:自分 1:相手
	public const int SHIP_MAX = 19;							// 母艦と前中後の各列(SortieSelect.SORTIE_LINE_MAX)
	public const int HERO_MAX = SHIP_MAX;					// 一隻に一人
	public const int NEED_SHIP_NUM = 1;
	public const int GA_ROUND_MAX = 3;						// 攻撃デッキ三つ (GA_DECK1..3)

	// フレーム
	public const int BASE_FRAME_RATE = 30;
	public const int EXCEL_FRAME_RATE = 30;					// 表データのフレーム数の基準
	/// <summary>
	/// Computed from BASE_FRAME_RATE at compile time: 1 / 30 is about 0.0333 seconds per frame, and
	/// it follows any change to the base rate.
	/// </summary>
	public const float FRAME_TIME_CONST = 1.0f / BASE_FRAME_RATE;
	/// <summary>
	/// These four are static and writable, unlike the constants above. They start equal to their
	/// constant counterparts, are shared by everything in the process, and keep their last assigned
	/// value until code sets them again.
	/// </summary>
	public static int FRAME_RATE = BASE_FRAME_RATE;
	public static float FRAME_TIME = FRAME_TIME_CONST;
	public static int TIME_SPEED = 1;
	public static float GAME_SPEED = 1.0f;

	// ストック数
	public const int STATUS_COUNT_MAX = 16;
	public const int DAMAGE_DATA_MAX = 32;
	public const int DEFEAT_ATK_CACHE_MAX = 16;
	public const int ATTACK_SKILL_CACHE_MAX = 16;
	public const int ATTACK_HIT_ONE_MAX = 5;				// AttackData.hit の数
	public const int ATTACK_FLY_ONE_MAX = 5;				// AttackData.fly の数
	public const int ATTACK_EFF_ONE_MAX = 5;				// AttackData.eff_play の数
	public const int EFF_STOCK_CHARA_MAX = 8;
	public const int SPRITE_DISP_STOCK_DEFAULT = 4;

	// ダメージ
	public const float CRITICAL_RATE = 1.5f;
	public const float TOTAL_ATTACK_RATE_LIMIT = 10.0f;
	public const float SIM_PARAM_CHANGE_RATE = 1.0f;

	// 移動
	public const float CELL_SIZE = 1.0f;
	public const float OCEAN_MOVE_RATE = 0.5f;				// 海の上
	public const float DOWN_OCEAN_HEIGHT = 1.0f;
	public const float FLY_MIN_ROT_X_RANGE = 1.0f;
	public const float SHIP_STATIC_FRICTION = 0.6f;
	public const float SHIP_DYNAMIC_FRICTION = 0.4f;
	public const float SHIP_STATIC_FRICTION_ROT = 0.6f;
	public const float SHIP_DYNAMIC_FRICTION_ROT = 0.4f;

	// PvPの相手の初期位置と向き
	public static readonly Vector3 PvP_ENEMY_INIT_POS = new Vector3( 0.0f, 0.0f, 60.0f );
	public const float PvP_ENEMY_INIT_DIR = 180.0f;

	// パス
	public const string CHARA_MDL_PATH = "Assets/Resources/Prefabs/Chara/";
	public const string PTC_PATH = "Assets/Resources/Prefabs/Particle/";

	// デバッグ
	public static bool TEST_RESULT = false;
	public static bool TEST_REPLAY = false;
	public static bool TEST_FRIEND_LEADER = false;
	public static bool TEST_FORCE_ITEMGET = false;
	public static bool TEST_FORCE_SPSHIP = false;
	public static int TEST_JOB_CHANGE_TYPE = 0;
	public static int TEST_USE_RIGIDBODY = 0;
}

/*------------------------------------------------

	ソートデータ構造体

	ソート時に使われます

--------------------------------------------------*/
public class SortData
{
	/// <summary>
	/// Pairs an index with the float value that is sorted on, so the original position can be found
	/// again after sorting.
	/// </summary>
	public int idx;

	public float val;
}


/*------------------------------------------------

	キャラパラメータ

--------------------------------------------------*/
//パラメータのベース構造体
public class CharaBaseSetupData
{
	public Vector3 				pos;			//大本の位置
	
	public int					ship_pl_idx;

	public int					ship_idx;
	
	public Transform 			parent;			//親

	public Vector3				def_pos;		//初期位置

	public int 					mast_idx;

	public int 					mast_yard_idx;

	public int 					node_idx;

	public Team 				team;

	public int					team_idx;

	public float				remain_hp_rate;

	public BtlUnitOneData 		unit_data;
	
	public float				rot_y;

	public bool					item_drop;
};

//兵士設定用構造体
public class CharaSoldierSetupData
{
	//　ベース
	public CharaBaseSetupData 	chara_base_setup;

	/// <summary>
	/// Allocates the shared base block here, so chara_base_setup is never null on a newly
	/// constructed object. The same holds for the hero variant below.
	/// </summary>
	public CharaSoldierSetupData()
	{
		chara_base_setup = new CharaBaseSetupData();
	}
};

//ヒーロー設定用構造体
public class CharaHeroSetupData
{
	//　ベース
	public CharaBaseSetupData 	chara_base_setup;

	public CharaHeroSetupData()
	{
		chara_base_setup = new CharaBaseSetupData();
	}
};


/*------------------------------------------------

	キャラクターのパラメータ

	構造体です

--------------------------------------------------*/
//攻撃パラメータ構造体
[System.Serializable()]
public class AttackParam
{
	public float power;

	public float bonus;
	
	public float attack_speed;

	/// <summary>
	/// Resets all three factors to 1.0, the value that leaves a product unchanged.
	/// </summary>
	public void Init()
	{
		power 			= 1.0f;
		bonus 			= 1.0f;
		attack_speed 	= 1.0f;
	}
}


//パッシブパラメータ構造体
[System.Serializable()]
public class PassiveParam
{
	public float 	add_atk_rate;
	public float 	add_atk_spd_rate;
	public float 	add_ship_atk_rate;
	public float 	add_ship_atk_spd_rate;
	
	public float 	add_range_rate;
	public float 	add_hit_range_rate;

	public float 	add_speed_rate;

	public float 	add_guard_rate;

	public float	add_hp_rate;

	public float 	skill_reload_rate;

	public float	move_speed_rate;
	public float	swim_speed_rate;

	public float	critical;
	public bool		knock_back_off;
	public bool		trap_release;
	public bool		trap_invalid;
	public bool		pierce_invalid;
	public float	paralysis_resist;
	public float	poison_resist;
	public float    debuff_resist;

	public bool		force_knock_back;

	public float	chain_kaihuku;
	public float	chain_charge_skill;

	public float	ship_protect_rate;

	public float[]	damage_rate;
	public float[]	damage_cut_rate;
	public float[]	damage_cut_ignore_prob;
	public float[]	damage_cut_ignore_prob_ship;

	/// <summary>
	/// Resets every *_rate field to 1.0, the chances, resists and chain values to 0.0, and every
	/// flag to false. The four per-target arrays stay null until Init has run once, so Init must be
	/// called before anything indexes them.
	/// </summary>
	public void Init()
	{
		add_atk_rate 	          = 1.0f;
		add_atk_spd_rate          = 1.0f;
		add_ship_atk_rate         = 1.0f;
		add_ship_atk_spd_rate     = 1.0f;
		
		add_range_rate            = 1.0f;
		add_hit_range_rate        = 1.0f;
		add_speed_rate            = 1.0f;
		add_guard_rate 	          = 1.0f;
		
		add_hp_rate               = 1.0f;
		skill_reload_rate         = 1.0f;

		move_speed_rate           = 1.0f;
		swim_speed_rate           = 1.0f;
		
		critical                  = 0.0f;
		knock_back_off            = false;
		trap_release              = false;
		trap_invalid              = false;
		pierce_invalid            = false;
		paralysis_resist          = 0.0f;
		poison_resist         	  = 0.0f;
		debuff_resist         	  = 0.0f;

		force_knock_back 		  = false;

		chain_kaihuku			  = 0.0f;
		chain_charge_skill		  = 0.0f;

		ship_protect_rate		  = 1.0f;

		// Per-target arrays are indexed by PASSIVE_INDEX_DAMAGE and rebuilt on every Init, so references
		// held before Init become stale.
		damage_rate				  = new float[(int)PASSIVE_INDEX_DAMAGE.NUM];
		damage_cut_rate			  = new float[(int)PASSIVE_INDEX_DAMAGE.NUM];
		damage_cut_ignore_prob    = new float[(int)PASSIVE_INDEX_DAMAGE.NUM];
		damage_cut_ignore_prob_ship = new float[(int)PASSIVE_INDEX_DAMAGE.NUM];

		// Each index begins with neutral damage factors of 1.0 and a 0.0 chance of ignoring damage
		// cuts.
		for (int i = 0; i < (int)PASSIVE_INDEX_DAMAGE.NUM; i++)
		{
			damage_rate[i] = 1.0f;
			damage_cut_rate[i] = 1.0f;
			damage_cut_ignore_prob[i] = 0.0f;
			damage_cut_ignore_prob_ship[i] = 0.0f;
		}
	}
}

//キャラクターパラメータ構造体
[System.Serializable()]
public class CharaSoldierParam
{
	//キャラクターのリアルタイムパラメータ
	public int 			hp;					//Ｈｐ		
	public int 			shield_hp;			//シールド
	
	public int 			max_hp;				//最大ＨＰ
	
	public int 			atk;				//攻撃力

	public float		ship_atk_power;			//船を攻撃する時の倍率

	public float		ship_atk_speed;			//船に対する攻撃速度倍率

	/// <summary>
	/// hp and max_hp both start at 1, so a freshly reset character has nonzero HP and an HP ratio
	/// of 1.0. Both ship attack factors reset to 1.0.
	/// </summary>
	public void Init()
	{
		hp = 1;
		shield_hp = 0;
		max_hp = 1;
		atk = 0;
		ship_atk_power = 1.0f;
		ship_atk_speed = 1.0f;
	}
}



//オブジェクトパラメータ構造体
[System.Serializable()]
public class ShipObjectParam
{
	//キャラクターのリアルタイムパラメータ
	public int 			hp;					//Ｈｐ		
	public int 			shield_hp;			//シールド

	public int 			max_hp;				//最大ＨＰ
	
	public int 			atk;				//攻撃力

	/// <summary>
	/// Same reset as the character parameters, without the ship attack factors.
	/// </summary>
	public void Init()
	{
		hp = 1;
		shield_hp = 0;
		max_hp = 1;
		atk = 0;
	}
}


[System.Serializable()]
public class ShipCannonParam
{
	//キャラクターのリアルタイムパラメータ
	public int 			atk;				//攻撃力
}

//船リアルタイムパラメータ構造体
[System.Serializable()]
public class ShipParam
{
	public int 			hp;					//Ｈｐ		

	public int 			max_hp;				//最大ＨＰ
}


/*------------------------------------------------

	スプライトディスプレイデータ

--------------------------------------------------*/
public class SpriteDispStock
{
	public BTL_SPRITE			sprite_id;		//　どのスプライトか
	
	public SPRITE_DISP_STATE	state;			//　どこのステート中か

	public int 					sprite_idx;		//	何番目のスプライトのインスタンスか？
	
	public Vector3				offset_pos;		//	親からの相対位置
	
	public float				disp_timer;		//	スプライトの表示時間(START_FRM_FOLLOWなど

	/// <summary>
	/// sprite_idx is set to -1 rather than 0 because 0 is a valid instance index.
	/// </summary>
	public void Init()
	{
		sprite_id 	= BTL_SPRITE.NONE;
		state 		= SPRITE_DISP_STATE.NONE;
		sprite_idx	= -1;
		offset_pos 	= Vector3.zero;
		disp_timer 	= 0;
	}
}

/*------------------------------------------------

	バトル開始データ

--------------------------------------------------*/
[System.Serializable()]
public class BtlStartShipData
{
	public string       name;						 //エネミーの名前

	public BTL_SHIP_TYPE  btl_ship_type;

	public int 			btl_ship_id;				 //船のＩＤ

	public int 			preset_id;					 //プリセットＩＤ

	public int[]		team_id;					 //チームのＩＤ

	public Vector3 		initial_pos_offset = Vector3.zero;  //初期オフセット

	public float 		speed;

	public float 		curve;

	/// <summary>
	/// HideInInspector only hides the field in the Unity Inspector; Unity still serializes it.
	/// </summary>
	[HideInInspector()]
	public SvShipAllData ship_all_data;
}

[System.Serializable()]
public class BtlStartPlayerData
{
	public string				name;				//　フレンドの名前

	public BtlStartShipData[] 	ship_data;

	public int					active_ship_idx;	//　アクティブな船の添字

	public Vector3				init_pos;			//　船の初期位置

	public float				init_dir;			//　船の初期方向

	public SvFriendProfileData	helper_data;		//　助っ人

	public AD_TYPE				hero_ad_type; 		//	英雄の攻撃タイプ（エネミー用）
	
	public bool					ship_atk;			//　船が攻撃可能か

	/// <summary>
	/// The constructor leaves ship_data null; callers must assign the array before indexing it.
	/// </summary>
	public BtlStartPlayerData()
	{
		active_ship_idx = 0;
		ship_atk = false;
	}
}

[System.Serializable()]
public class BtlStartData
{
	public BATTLE_ID 			battle_id;

	public BtlStartPlayerData[] 	player_data;

	public SvVictoryCondition[] victory_conditions = null;

	public string bg_model;
	public string bgm_name;

	public int time_limit;

	public int star_ship_idx;
	
	public int sp_ship_num;

	//コンティニュー用データ
	public BtlContinueData continue_data = null;

	//pvpで使う対戦相手
	public SvOpponentParam pvp_oponent_param;

	public SvPvPPointData pvp_point_data;

	public SvPvPLeaderData pvp_leader_data;

	public bool is_player_atk = true;

	//継続戦闘で使う各値
	public int continue_count;

	public int next_ready_cost;

	//　ギルドアタック用
	public BtlStartPlayerData[][] ga_player_data = new BtlStartPlayerData[(int)GArena.TEAM.NUM][];

	public int start_round;
	public int round;
	public int[] ga_win = new int[(int)BtlDef.GA_ROUND_MAX];
	
	//　リプレイ用
	public bool replay = false;					//　リプレイモードフラグ
	public int replay_round;					//　ラウンドを決める上で必要
	/// <summary>
	/// The three replay arrays have one entry per round, GA_ROUND_MAX = 3, the same size as ga_win.
	/// </summary>
	public int[] replay_rand_seed = new int[BtlDef.GA_ROUND_MAX];
	public int[] replay_start_frame = new int[BtlDef.GA_ROUND_MAX];
	public int[] replay_end_frame = new int[BtlDef.GA_ROUND_MAX];
	public int chain_round_end;		//	チェインバトルの終了ラウンド
	public int chain_mother_bullet;		//	チェインバトルで何回行動させた僚機が残っているか（リプレイ用)
	/// <summary>
	/// Jagged arrays with PLAYER_MAX rows of SHIP_MAX (or HERO_MAX) entries, 2 × 19 each. They are
	/// allocated only in the constructor.
	/// </summary>
	public int[][] total_ship_attack_damage;		// 船単位の総ダメージ
	public int[][] total_hero_attack_damage;		// 英雄単位の総ダメージ

	//　ギルドアタック（チェインバトル）
	public int guild_chain_attack_id; //ギルドアタックのchain_idが入っていることがある

	//　オブジェクトパラメータログ用
	public System.Text.StringBuilder ga_object_param;

	//　ダメージログ用
	public System.Text.StringBuilder ga_damage;

	//　戦闘力ログ用
	public System.Text.StringBuilder ga_fighting_power;

	//　GVGで使うためのデータ
	public int gvg_chain_attack_id;

	//　リプレイ用
	public string replay_cmd = null;					//　リプレイに使用する操作

	//　GVG用
	public int gvg_boss_flag;
	public int gvg_box_got;	//　宝箱を取った数

	//　クエストで使用する使用済みハッシュ
	public System.Collections.Generic.Dictionary<long, SvSaveShip> save_my_ship = new System.Collections.Generic.Dictionary<long, SvSaveShip>();
	public System.Collections.Generic.Dictionary<long, SvSaveHero> save_my_hero = new System.Collections.Generic.Dictionary<long, SvSaveHero>();
	public System.Collections.Generic.Dictionary<long, SvSaveShip> save_enemy_ship = new System.Collections.Generic.Dictionary<long, SvSaveShip>();
	public System.Collections.Generic.Dictionary<long, SvSaveHero> save_enemy_hero = new System.Collections.Generic.Dictionary<long, SvSaveHero>();

	//　ギルドチェインアタック用
	public System.Collections.Generic.HashSet<long> guild_chain_used_hero = new System.Collections.Generic.HashSet<long>();

	//　GVG用
	public System.Collections.Generic.HashSet<long> gvg_used_hero = new System.Collections.Generic.HashSet<long>();
	public System.Collections.Generic.HashSet<long> gvg_used_ship = new System.Collections.Generic.HashSet<long>();

	/// <summary>
	/// Stays empty after construction; only Init fills it, with one entry per color.
	/// </summary>
	public System.Collections.Generic.Dictionary<int,float> color_bonus_hero = new System.Collections.Generic.Dictionary<int, float>();

	/// <summary>
	/// Allocates every array and sets start values. Init later repeats most of these resets without
	/// allocating again.
	/// </summary>
	public BtlStartData()
	{
		this.player_data 	 = new BtlStartPlayerData[BtlDef.PLAYER_MAX];

		this.ga_player_data[0] 	 = new BtlStartPlayerData[BtlDef.PLAYER_MAX];
		this.ga_player_data[1] 	 = new BtlStartPlayerData[BtlDef.PLAYER_MAX];
		this.ga_player_data[2] 	 = new BtlStartPlayerData[BtlDef.PLAYER_MAX];
		this.is_player_atk = true;

		this.continue_data = null;
		this.continue_count = 0;
		
		this.start_round = 0;
		this.round = 0;
		this.ga_win = new int[BtlDef.GA_ROUND_MAX] ;

		this.replay = false;
		this.replay_round = 0;
		this.replay_rand_seed = new int[BtlDef.GA_ROUND_MAX];
		this.replay_start_frame = new int[BtlDef.GA_ROUND_MAX];
		this.replay_end_frame = new int[BtlDef.GA_ROUND_MAX];
		this.chain_round_end = 0;
		// -1 is stored here as the start value. Init uses -1 as well.
		this.chain_mother_bullet = -1;
		this.sp_ship_num = 0;

		this.guild_chain_attack_id = 0;
		
		this.victory_conditions = null;

		this.gvg_chain_attack_id = 0;

		replay_cmd = null;

		// Every round's entry is set to -1, so 0 is never the reset value.
		for (int i = 0; i < this.ga_win.Length ; i++)
		{
			this.ga_win[i] = -1;
		}

		// Seeds start at 0 and both frame bounds at -1 for each of the three rounds.
		for(int i = 0; i < BtlDef.GA_ROUND_MAX; i++)
		{
			this.replay_rand_seed[i] = 0;
			this.replay_start_frame[i] = -1;
			this.replay_end_frame[i] = -1;
		}

		// These are the only allocations of the damage totals. Init relies on them and would throw
		// if these rows were missing.
		this.total_ship_attack_damage = new int[BtlDef.PLAYER_MAX][];
		this.total_hero_attack_damage = new int[BtlDef.PLAYER_MAX][];
		for (int i = 0; i < BtlDef.PLAYER_MAX ; i++)
		{
			this.total_ship_attack_damage[i] = new int[BtlDef.SHIP_MAX];
			this.total_hero_attack_damage[i] = new int[BtlDef.HERO_MAX];
		}

		this.ga_object_param = null;
		this.ga_damage = null;

		this.ga_fighting_power = null;
	}
	
	/// <summary>
	/// Resets the battle state in place and does not reallocate. It does not touch player_data,
	/// ga_player_data, victory_conditions, the pvp and gvg fields, the save dictionaries or the
	/// used-hero and used-ship sets.
	/// </summary>
	public void Init()
	{
		this.is_player_atk = true;

		this.continue_data = null;
		this.continue_count = 0;
		
		this.start_round = 0;
		this.round = 0;

		this.replay = false;
		this.replay_round = 0;
		// Init sets this to 1, whereas the constructor sets it to 0.
		this.chain_round_end = 1;
		this.chain_mother_bullet = -1;
		this.sp_ship_num = 0;

		replay_cmd = null;
		
		for (int i = 0; i < this.ga_win.Length ; i++)
		{
			this.ga_win[i] = -1;
		}
		
		for (int i = 0; i < BtlDef.GA_ROUND_MAX; i++)
		{
			this.replay_rand_seed[i] = 0;
			this.replay_start_frame[i] = -1;
			this.replay_end_frame[i] = -1;
		}

		// Clears 2 × 19 ship totals and 2 × 19 hero totals in the existing rows.
		for (int p = 0; p < BtlDef.PLAYER_MAX; p++)
		{
			for (int i = 0; i < BtlDef.SHIP_MAX; i++)
			{
				this.total_ship_attack_damage[p][i] = 0;
			}
			for (int i = 0; i < BtlDef.HERO_MAX; i++)
			{
				this.total_hero_attack_damage[p][i] = 0;
			}
		}

		// The dictionary indexer adds a missing key or overwrites an existing one, so calling Init
		// again does not throw. Each color's bonus ends at 1.0.
		foreach (ColorTypeDef color in System.Enum.GetValues(typeof(ColorTypeDef)))
		{
			this.color_bonus_hero[(int)color] = 1.0f;
		}
	}

}


//continue用に保持しておくデータ
public class BtlContinueData
{
	/// <summary>
	/// None of the arrays are allocated here; they stay null until assigned.
	/// </summary>
	public int 			got_item_count;			//	入手アイテム数

	public int 			sp_item_count;

	public int[]		defeat_ship_lv;			//	撃破した船のＬｖ

	public long[]		defeat_ship_id;			//	撃破した船のＩＤ

	public int[]		defeat_hero_lv;			//	撃破した勇者のＬｖ

	public int[]		defeat_hero_id;			//	撃破した勇者のＩＤ
}


/*------------------------------------------------

	バトル結果データ

--------------------------------------------------*/
public class BtlResultData
{
	public SvQuestResultData		result_data;			//	リザルト

	public UserData 				user_data;

	public SvQuestAllData[]			open_friend_share_quests;
}


/*------------------------------------------------

	ブリッジデータ

--------------------------------------------------*/
public class BridgeData
{
	//状態
	public BRIDGE_STATE state;

	//始点と終点のプレイヤーと船数
	public int start_pl_idx;
	public int start_ship_idx;
	public BRIDGE_NODE start_bridge_node;
	
	public int end_pl_idx;
	public int end_ship_idx;
	public BRIDGE_NODE end_bridge_node;

	public float progress;		//進捗度

	/// <summary>
	/// Every endpoint index is set to -1 and both nodes to NONE, so a reset bridge has no start or
	/// end ship, and progress returns to 0.
	/// </summary>
	public void Init()
	{
		state = BRIDGE_STATE.NONE;

		start_pl_idx = -1;
		start_ship_idx = -1;
		start_bridge_node = BRIDGE_NODE.NONE;
	
		end_pl_idx = -1;
		end_ship_idx = -1;
		end_bridge_node = BRIDGE_NODE.NONE;

		progress = 0.0f;		
	}
}



/*------------------------------------------------

	ターゲット探索用構造体

--------------------------------------------------*/
//ターゲットのコンストラクタ構造体
public class TargetGetData
{
	public ATK_TYPE 		atk_type;						//　攻撃の種類

	public BTL_MOVE_TYPE	atk_move_type;					//　攻撃時の行動形式
	
	public SEARCH_TYPE		search_type;					//　探索種類

	public BTL_TGT_TYPE		tgt_type;						//　攻撃対象のオブジェクトタイプ	

	public bool				tgt_any;						//	攻撃対象がどれか

	public OBJ_FIND_TYPE	find_type;						//	攻撃対象のオブジェクト、タイプが同じか？

	public ColorTypeDef			find_color_type;				//	攻撃対象のカラー

	public float			search_range_out;				//　索敵距離

	public float			search_range_in;				//　索敵距離

	public float			search_h_max;					//　索敵高さ

	public float			search_h_min;					//　索敵高さ

	public float 			deg;							//　角度検索(-180 < deg < +180)

	public float			my_rot_y;
}



//当たったBtlObjectのとり方のためのコンストラクタ構造体
public class HitBtlObjectGetData
{
	public AttackData	attack_data; 

	public AttackHitData hit_data;

	// 自分を取る用
	public BtlObject	my_object; 
	public Vector3		atk_pos;
	public Quaternion	atk_qua;

	// 対象のオブジェクト
	public BtlObject	tgt_object;
	public Vector3 		tgt_pos;

	// 当たり判定の時定数
	public float 		hit_rate;

	// キャラが自分自身のとき、自分を含まないために使用
	public int			except_chara_idx;

	// 船が自分自身のとき、自分を含まないために使用
	public int			except_shipobj_idx;

}

[System.Serializable()]
public class ObjMastData
{
	public MAST_STATE		mast_state;

	public int 				mast_idx;

	public int 				yard_idx;

	public int 				node_idx;

	public int				go_up_yard_idx;

	public int				numbered_ticket;

	/// <summary>
	/// Every index, including numbered_ticket, is set to -1 rather than 0 because 0 is a usable
	/// value.
	/// </summary>
	public void Init()
	{
		mast_state 		= MAST_STATE.NONE;
		mast_idx 		= -1;
		yard_idx 		= -1;
		node_idx 		= -1;
		go_up_yard_idx 	= -1;
		numbered_ticket	= -1;
	}
}



//バトルで使用するスプライトのセットアップ構造体
[System.Serializable()]
public class SpriteSetupData
{
	public GameObject prefab;

	public int 		  count;
}


/*------------------------------------------------

	コース決定用構造体

--------------------------------------------------*/
[System.Serializable()]
public class ShipCourseSetupData
{
	public Vector3 target_pos_rate;

	public float controll_value;

	public int allow_min;

	public int allow_max;
}


/*------------------------------------------------

	ダメージゲージ用構造体

--------------------------------------------------*/
public class DamageData
{
	public int  attack_uniq;												//　攻撃ユニークＩＤ

	public int	hit_count;													//	ヒットカウント

	public float hit_timer;													//	ヒットタイマー

	public void Init()
	{
		// -1 keeps a reset entry distinct from any attack whose unique ID is 0.
		attack_uniq = -1;													//　攻撃ユニークＩＤ
		hit_count = 0;														//	ヒットカウント
		hit_timer = 0.0f;														//	ヒットタイマー
	}
}


/*------------------------------------------------

	ステータス再生用構造体

--------------------------------------------------*/
[System.Serializable()]
public class StatusPlayData
{
	public int id;												// id

	public int eff_play_stock_idx;								// エフェクトのストック添字

	public float time;											// 設定時間

	public float gap_time;

	public float wait_time;										//表示までの待ち時間

	public int start_frame;										//表示されるフレーム 

	public BtlObject 		atk_object;							//攻撃オブジェクト

	public int plus_count;										//加算数

	public float coef;											//効果倍率

	public System.Action<BtlObject, AttackHitData> eventDefated;

	public System.Action<BtlObject, AttackHitData> eventKnockBack;

	/// <summary>
	/// Clears both callbacks and the attacker reference, so a reused entry does not keep handlers
	/// or an object from its previous use. coef returns to 1.0.
	/// </summary>
	public void Init()
	{
		id = 0;												// id

		time = 0;											// 設定時間

		gap_time = 0.0f;

		eff_play_stock_idx = -1;							// エフェクトのストック添字

		wait_time = 0.0f;									//表示までの待ち時間

		start_frame = 0;									//表示されるフレーム

		atk_object = null;									//攻撃オブジェクト

		plus_count = 0; 									//加算数

		coef = 1.0f;										//効果倍率

		eventDefated = null;

		eventKnockBack = null;
	}
}



/*------------------------------------------------

	グリッド情報構造体

--------------------------------------------------*/
public class GridInfo
{
	public int grid_x;						//　X座標

	public int grid_z;						//　Z座標

	public int height;						//　高さ

	public GRID_JUMP_FLAG jump_flag;		//　ジャンプ跳躍不可能フラグ

	public GRID_PANEL_TYPE panel_type;			//　パネル種類

	public bool no_entry;                   //　進入禁止

}
