//艦隊の情報（計算）
public class SvShipAllData {
	public long key;                        // 船の基本ID
	public float pos_x;                     // X軸の中央値
	public float pos_y;                     // Y軸の中央値
	public float atk_pos_x;                 // X軸で射撃する目標場所
	public float atk_pos_y;                 // Y軸で射撃する目標場所
	/// <summary>
	/// The order of this ship within a sortie.
	/// </summary>
	public int sortie_index;                // 今何艦目の出撃なのか
	public int is_building;                 // 建造フラグ
	public int level;                       // 艦のレベル
	public int ship_id;                     // 船のマスターID
	public SvSoldierTeamObj[] soldiers;               // soldiers 船に搭乗している提督の情報リスト
	public SvShipObjectOne[] objdata;                 // objdata 船の施設の配置を記述したリスト
	public long last_build_start_time;      // 建造開始時間
	public long last_build_end_time;        // 建造終了時間
	public int is_drop;                     // 撃沈された船であるなら１
	/// <summary>
	/// Plunder is 0 when there is none; a value above zero is what can be taken.
	/// </summary>
	public int plunder_gold;                // 強奪できる黄金 これが無い時は　０
	public int plunder_food;                // 強奪できるフード　これが無い時は　０
	public int placement_id;                // PlacementID
	/// <summary>
	/// 1 makes the new! effect appear.
	/// </summary>
	public int is_new;                      // 1状態で受け取るとnew!の演出が出る
}

//艦船オブジェクト単位情報
public class SvShipObjectOne {
	public long user_ship_id;          // 所属する艦船のユーザー艦船ID
	public long user_ship_obj_id;      // ユーザー艦船オブジェクトID
	public int index;                  // 配置インデックス
	public int level;                  // オブジェクトのレベル
	public int obj_id;                 // どの役割をするか
	public int hp;                     // そのオブジェクトのもつHP
	public int atk;                    // オブジェクトの攻撃力
	/// <summary>
	/// Cannot be used until the build finishes.
	/// </summary>
	public int is_building;            // 建造中なのでまだつかえない
	public long last_build_start_time; // 建造開始時間
	public long last_build_end_time;   // 建造終了時間
}

/// <summary>
/// クルーのパラメータ
/// </summary>
public class SvUserCrewData
{
	public long user_crew_id;                             //ユーザークルーID	int
	public long user_hero_id;        					   //ユーザー英傑ID	int
	public int level;                         	   //レベル	int
	public int crew_id;                         	   //クルーマスタID	int
	public int base_hp;                         	   //HP（ベース値）	int
	public int hp;                         	   //HP（レベル上昇後）	int
	public int base_atk;                         	   // 攻撃（ベース値）	int
	public int atk;                             //攻撃（レベル上昇後）	int
	public int base_cannon_skill;               //キャノンスキル（ベース値）	int
	public int cannon_skill;                            //キャノンスキル（レベル上昇後）	int
	public int base_cannon_interval;                //キャノン幅（ベース値）	int
	public int cannon_interval;     				 //キャノン幅（レベル上昇後）	int
	public string name;                                 //名称     string
	public int rarity;                                 //レアリティ	int
	public int skill1_id;                                 //スキル1	int
	public int skill2_id; 								 //スキル2	int
	public int skill3_id;                                 //スキル3	int
	/// <summary>
	/// The last three digits of the crew id.
	/// </summary>
	public int visual_id;                                 //クルーIDの末尾3桁	int
}

/// <summary>
/// 雇っている英傑のパラメータ
/// </summary>
public class SvUserRentalData{
    public int rental_state;//貸し出されている英傑かどうか レンタル中＝１
    public int pvp_atk;//PVP攻撃時に表示される英傑を設定可能=１
    public int ga_atk;//GA攻撃時に表示される英傑を設定可能=１
    public int expedition_atk;//遠征攻撃時に表示される英傑を設定可能=１
    public int guild_chain_atk;//ギルチェ戦攻撃時に表示される英傑を設定可能=１
    public int gvg_atk;//GvG攻撃時に表示される英傑を設定可能=１
    public int quest_atk;//クエスト出撃時に表示される英傑を設定可能=１
    public int use_cnt;//出撃した回数
    /// <summary>
    /// The rental deadline.
    /// </summary>
    public long end_time;//貸出期限
}

/// <summary>
/// ユーザー英傑のパラメータ
/// </summary>
public class SvUserHeroData{
	public long user_hero_id;                   //ユーザー英傑ID	int
	public long user_ship_id;                   //搭乗艦ユーザー艦船ID	int
	/// <summary>
	/// The defence ship, kept separate from the ship the hero is boarded on.
	/// </summary>
	public long defense_user_ship_id;           //防衛艦隊として設定した艦船ユーザー艦船ID	int
	public int rarity;                         //レアリティ	int
	public int evolve_count;                    //英傑の進化回数	int
	public int level;                           //英傑のLv	int
	public int job_level;                       //職業レベル	int
	public int exp;                             //経験値	int
	public int slot_num;                        //クルー枠の数	int
	public int hero_id;                         //英傑ID	int
	public int personal_id;                     //パーソナルID	int
	public int hp;                              //HP	int
	public int atk;                             //攻撃	int
	public int cannon_skill;                    //キャノンスキル	int
	public int cannon_interval;                 //キャノン幅	int
	public int is_drop;                         // 未使用1bit目とか	int
	public int ai_type;                         //v0.2 v0.1のキャラパターン	int
	public int crew_level_achieve;              //クルーLvMax	int
	public int hero_level_achieve;              //英傑Lv Max	int
	public int hero_hp_achieve;                 //英傑HP Max	int
	public int hero_atk_achieve;                //英傑攻撃 Max	int
	public int is_locked;                       //ロックしているかどうか	int
	/// <summary>
	/// 1 when the hero is fleet commander.
	/// </summary>
	public int is_leader;                       //艦隊の指揮官として使われているならば1	-
	public int awakening_type;                  //現在使用しているキャラパターン	-
	public SvUserRentalData rental;
}

/// <summary>
/// 配属中の英傑情報
/// </summary>
public class SvSoldierTeamObj
{
	public SvUserHeroData hero;                                 // ユーザー英傑情報取得	SvUserHeroData
	public SvUserCrewData[] crew_list;                         // クルー情報取得 	SvUserCrewData[]
}

/// <summary>
/// The heroes placed at one area and placement.
/// </summary>
public class SvSoldierFormation{
	public int area_id; // エリアID
	public int ship_placement_id;  // 艦隊が編成されている指定の場所ID
	public SvSoldierTeamObj[] soldiers; // 配属英傑のリスト
}
