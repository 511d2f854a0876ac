/*
 * Holds the shared state and logic of every battle participant. Load must run first: it allocates
 * the damage history, the sprite stock, the status-change slots and the effect controller. Init
 * resets them, and it fails with null references if called before Load. Each frame Exec advances
 * effects, sprites and damage timers, then calls ExecStatusChange, which rebuilds the per-type
 * arrays m_st_change_time, m_st_change_rate and m_st_change_count from the active slots in
 * m_status_change. The Get*Rate methods combine those arrays with the accumulated passive
 * multipliers. Hit checks, skill-range previews and KO or knock-back passive triggers sit here
 * too, while subclasses supply position, HP and damage handling.
 */
using UnityEngine;

/// <summary>
/// バトルオブジェクトクラス
/// ・基礎データ
/// </summary>
public abstract class BtlObject : MonoBehaviour
{
	/// <summary>
	/// GetBtlPlayer compares an index with m_my_player.m_index. Any other index resolves to
	/// m_en_player, so both references must be set before any player lookup.
	/// </summary>
	public BtlPlayer			m_my_player;
	public BtlPlayer			m_en_player;
	public BTL_OBJ_TYPE			m_obj_type;
	public BTL_OBJ_COLI_TYPE	m_coli_type;
	/// <summary>
	/// GetExceptCharaIdx and GetExceptShipObjIdx return this value as the index that area searches
	/// skip when an attack excludes its own user.
	/// </summary>
	public int					m_index;
	/// <summary>
	/// Together with m_ship_idx, this names the ship looked up by GetBoardingShip. A value of -1 in
	/// either field means no boarded ship, and the lookup then returns null.
	/// </summary>
	public int					m_ship_pl_idx;
	public int					m_ship_idx;
	/// <summary>
	/// Player slot index. GetPlayerType, the debug HP overrides and GetMyShip read it, comparing it
	/// against PLAYER_TYPE values.
	/// </summary>
	public int					m_pl_idx;
	/// <summary>
	/// Ship this object controls, read by GetMyShip. A value of -1 here or in m_pl_idx makes
	/// GetMyShip return null.
	/// </summary>
	public int					m_my_ship_idx;
	public float				m_height;
	public float				m_radius;

    /// <summary>
    /// エフェクトグループステック上限
    /// </summary>
    public int				EFFECT_PLAY_STOCK_MAX;
	/// <summary>
	/// スプライト表示スタック
	/// </summary>
	public SpriteDispStock[]	m_sprite_stock;
	/// <summary>
	/// スプライト表示スタック最大数
	/// </summary>
	public int				SPRITE_DISP_STOCK_MAX;

	/// <summary>
	/// ダメージ情報
	/// </summary>
    public DamageData[] m_damage_data;
    /// <summary>
    /// Next slot to overwrite in the m_damage_data ring. It wraps to 0 at DAMAGE_DATA_MAX, so once
    /// that many distinct attacks are recorded the oldest entry is reused.
    /// </summary>
    public int m_damage_data_top_idx;

	/// <summary>
	/// 最後にこのキャラがくらった攻撃のID
	/// </summary>
	public int m_attack_uniq;
	/// <summary>
	/// 通常攻撃モーションのID
	/// </summary>
	public int m_attack_motion_uniq;

	/// <summary>
	/// 基本スケール
	/// </summary>
	public Vector3 m_base_scale;
	/// <summary>
	/// 倒した時に拡大縮小する割合
	/// </summary>
	public float m_now_scale;
	/// <summary>
	/// スケール拡大用速度
	/// </summary>
	public float m_velo_scale;
	/// <summary>
	/// HP表示中のエフェクト用
	/// </summary>
	public float m_hp_disp_time;
	/// <summary>
	/// 基本パラメータ情報
	/// </summary>
	public ObjMastData			m_obj_mast_data;

	/// <summary>
	/// エフェクト実行コントローラ
	/// </summary>
	public EffectPlayController		m_eff_play_controller;
	/// <summary>
	/// 攻撃パラメータ補正データ
	/// </summary>
	public AttackParam				m_attack_param;
	/// <summary>
	/// 攻撃ごとの倍率データ
	/// </summary>
    public AttackPowerRate m_attack_power;
	/// <summary>
	/// パッシブ補正による攻撃パラメータ補正データ
	/// </summary>
    public PassiveParam			m_passive_param;
	/// <summary>
	/// ターゲットマークの数
	/// </summary>
	public int					m_target_mark_count;
	/// <summary>
	/// ステータス変化情報
	/// </summary>
	public StatusPlayData[]		m_status_change;
	/// <summary>
	/// Per-type presence flag indexed by STATUS_CHANGE_TYPE. ExecStatusChange zeroes it each frame
	/// and writes exactly 1.0 for each type found in an active slot, which is why readers such as
	/// IsKnockBackOff compare with 1.0.
	/// </summary>
	public float[]				m_st_change_time;
	/// <summary>
	/// Per-type combined strength. Multiplied types start each frame at 1.0 and take the product of
	/// their active slots. BUFF_TIME_CHANGE and DEBUFF_TIME_CHANGE start at 0.0 and take the sum.
	/// </summary>
	public float[]				m_st_change_rate;
	/// <summary>
	/// Remaining charges for countdown types, indexed by STATUS_CHANGE_TYPE. Unlike the time and
	/// rate arrays it is not rebuilt per frame. SetStatusChangeCount sets it,
	/// SetStatusChangeCountDown consumes it, and ending a change of that type zeroes it.
	/// </summary>
	public int[]				m_st_change_count;

	/// <summary>
	/// キャラの名前
	/// </summary>
	public string				m_name;

	// ステータス補正によるタゲ補正
	public BTL_TGT_TYPE			m_force_tgt_type;
	// ステータス補正による索敵補正
	public SEARCH_TYPE			m_force_search_type;

	// PAUSEを無視して動くかどうか
	public NO_TIME_STOP_TYPE	m_no_time_stop_type;

	/// <summary>
	/// 乱数の種
	/// </summary>
	public int				m_rand_value;

	/// 攻撃が当たったBtlObjectを取る
	public HitBtlObjectGetData m_last_hit_get_data;

	public int				m_last_attack_uniq;	//最後に攻撃オブジェクトかどうか。飛んで当たったかどうかの判定で使う

	/// <summary>
	/// KOメッセージ重複ガードのため、最後にKOしたatk_uniqのキャッシュ
	/// </summary>
	public int[]			m_defeat_attack_uniq_array;
	/// <summary>
	/// Write cursor for m_defeat_attack_uniq_array. Defeat wraps it to 0 before writing once it
	/// reaches DEFEAT_ATK_CACHE_MAX, so the newest id replaces the oldest.
	/// </summary>
	public int				m_defeat_attack_uniq_array_idx;

	/// <summary>
	/// パッシブスキル重複ガードのため、最後にパッシブスキル発生したatk_uniqのキャッシュ
	/// </summary>
	public int[]			m_attack_skill_uniq_array;
	/// <summary>
	/// Write cursor for m_attack_skill_uniq_array. CheckAttackerKnockBackSkill wraps it the same
	/// way as the defeat cache cursor.
	/// </summary>
	public int				m_attack_skill_uniq_array_idx;

	/// <summary>
	/// SetChainKaihuku raises this with the healed amount, the HEAL label and a vertical offset, so
	/// listeners can show the heal number.
	/// </summary>
	public System.Action<BtlObject, float, DAMAGE_LABEL_TYPE, float> eventDamaged;
	public System.Action eventDead;
	/// <summary>
	/// SetPassiveEffectWhenDefeat appends handlers here, and Defeat invokes every one of them each
	/// time it runs for a living object.
	/// </summary>
	public System.Action<BtlObject, AttackHitData> eventDefeated;
	/// <summary>
	/// SetPassiveEffectWhenKnockBack appends a handler here for each ATTACK_HIT_STATUS_CHANGE
	/// passive it is given.
	/// </summary>
	public System.Action<BtlObject, AttackHitData> eventKnockBack;

	/// <summary>
	/// 汎用のバトルオブジェクトリスト
	/// </summary>
	public System.Collections.Generic.List<BtlObject> m_work_btl_object_list;

	/********************/
	/* 各クラスで継承 */
	/********************/
	/// <summary>
	/// 座標取得
	/// </summary>
	public abstract Vector3	GetPosition();
	/// <summary>
	/// 回転取得
	/// </summary>
	public abstract Quaternion GetRotation();
	/// <summary>
	/// 半径取得
	/// </summary>
	public abstract float	GetRadius();
	/// <summary>
	/// 高さ取得
	/// </summary>
	public abstract float	GetHeight();
	/// <summary>
	/// ダメージ処理
	/// </summary>
	public abstract void	Damage(BtlObject atk_object, ATK_TYPE atk_type, AttackData attack_data, AttackHitData hit_data, FlyObject fly_object, AttackParam attack_param, PassiveParam passive_param, float huki_rot_y);
	/// <summary>
	/// 生きているか
	/// </summary>
	public abstract bool	IsLive();

	/// <summary>
	/// エフェクト発生ストック数取得
	/// </summary>
	public abstract int		GetEffectPlayStockMax();

	/// <summary>
	/// 攻撃力補正の計算
	/// </summary>
	public abstract void CalcAttackParam();
	/// <summary>
	/// スプライト表示情報セット
	/// </summary>
	public abstract void	SetDispSpriteBaseData(ref SpriteDispStock sprite_stock, BTL_SPRITE sprite_id);

	/// <summary>
	/// HP取得
	/// </summary>
	public abstract float 	GetHP();
	/// <summary>
	/// Shield that sits over HP. SetHPDamage shows the relationship: damage drains the shield
	/// first, and healing beyond max HP refills it when over-heal is allowed.
	/// </summary>
	public abstract float 	GetHPShield();
	/// <summary>
	/// HP最大取得
	/// </summary>
	public abstract float 	GetMaxHP();
	/// <summary>
	/// サーバID取得
	/// </summary>
	public abstract int 	GetID();
	
	/// <summary>
	/// 対象カーソルの表示座標
	/// </summary>
	public abstract Vector3 GetTargetCursorPos();
	
	/// <summary>
	/// パッシブ効果 HP
	/// </summary>
	public abstract void 	ApplyPassiveEffect_HP();

	/********************/
	public virtual Vector3 GetNodePos(BTL_NODE node)
	{
		// The node is ignored here, so objects without named nodes still give the root position as
		// an anchor for effects and hits.
		return this.GetPosition();
	}
	public virtual Quaternion GetNodeRotation(BTL_NODE node)
	{
		return this.GetRotation();
	}
	public virtual Vector3 GetPartPos(OBJ_PART_TYPE OBJ_PART_TYPE)
	{
		return this.GetPosition();
	}
	public float GetRotY()
	{
		// Unity reports euler angles in degrees within 0 to 360. The result is therefore a yaw in
		// degrees, which is what the hit and effect calls below expect.
		return GetRotation().eulerAngles.y;
	}
	public virtual Transform GetNodeTransform(BTL_NODE node)
	{
		// SetEffectPlay attaches effects to the transform returned here. By default every node
		// resolves to the object's own transform.
		return this.transform;
	}
	/// <summary>
	/// Load reads this once to size m_sprite_stock. An override changes how many sprites can be
	/// queued at the same time, and SetDispSprite loops over the same count.
	/// </summary>
	public virtual int GetSpriteDispStockMax() { return BtlDef.SPRITE_DISP_STOCK_DEFAULT; }
	/// <summary>
	/// スプライトを表示するオブジェクトかどうか。表示しないオブジェクトの場合、ターゲットマークに認定されにくくなる
	/// </summary>
	public virtual bool IsSpriteDisp() { return true; }
	/// <summary>
	/// スケール値 プレイヤーのHPバー、ターゲットマークなどの表示に仕様
	/// </summary>
	public virtual float GetScale()
	{
		// SetEffectPlay passes this scale to the effect controller. Changing it resizes every
		// effect started on this object.
		return 1.0f;
	}

	/// <summary>
	/// Effect table id that SetChainKaihuku plays when a chain heal lands.
	/// </summary>
	private const int EFFECT_PLAY_CHAIN_HEAL = 375;

	/// <summary>
	/// バトルオブジェクト初期化
	/// </summary>
    public virtual void Load( BtlPlayer my_player, BtlPlayer en_player, BTL_OBJ_TYPE obj_type, int pl_idx, int ship_idx, int idx )
    {
        m_my_player         = my_player;
        m_en_player         = en_player;
        m_obj_type          = obj_type;
		// This abstract call runs inside Load, so an override must be able to answer before the
		// subclass has set up anything of its own.
		EFFECT_PLAY_STOCK_MAX = GetEffectPlayStockMax ();
		m_eff_play_controller = new EffectPlayController ();
		m_eff_play_controller.Load (EFFECT_PLAY_STOCK_MAX);
		// Each history entry is constructed here. Init and CheckAndSetDamageData then only reset
		// and overwrite fields, and never allocate again.
		m_damage_data = new DamageData[BtlDef.DAMAGE_DATA_MAX];
		m_obj_mast_data = new ObjMastData ();

		for (int j = 0; j < BtlDef.DAMAGE_DATA_MAX; j++) {
			m_damage_data [j] = new DamageData ();
		}
        // The stock length comes from the virtual getter. SPRITE_DISP_STOCK_MAX is kept alongside
        // so that SetDispSprite's loops match the array length.
        SPRITE_DISP_STOCK_MAX = GetSpriteDispStockMax();
        m_sprite_stock = new SpriteDispStock[SPRITE_DISP_STOCK_MAX];
		m_attack_param = new AttackParam ();
		m_passive_param = new PassiveParam ();

		for (int j = 0; j < SPRITE_DISP_STOCK_MAX; j++) {
			m_sprite_stock [j] = new SpriteDispStock ();
		}

		// Sized by STATUS_CHANGE_TYPE.MAX so that every enum value can index these arrays
		// directly. Any type cast to int at or beyond MAX would fall outside them.
		m_st_change_time = new float[(int)STATUS_CHANGE_TYPE.MAX];
		m_st_change_rate = new float[(int)STATUS_CHANGE_TYPE.MAX];
		m_st_change_count = new int[(int)STATUS_CHANGE_TYPE.MAX];
		// Fixed slot store of applied status changes. A slot with id 0 is free, and when every
		// slot is taken SetStatusChange logs the failure and returns -1.
		m_status_change = new StatusPlayData[BtlDef.STATUS_COUNT_MAX];

		for (int i = 0; i < BtlDef.STATUS_COUNT_MAX; i++) {
			m_status_change [i] = new StatusPlayData ();
		}
		m_obj_mast_data.Init ();

        m_index             = idx;
        m_pl_idx            = pl_idx;
		// The boarded-ship player index starts equal to the object's own player index.
		m_ship_pl_idx		= pl_idx;
        m_my_ship_idx       = ship_idx;
        m_name              = string.Empty;
		m_force_tgt_type	= BTL_TGT_TYPE.NONE;
        // Scratch list reused by SearchAttackRangeBtlObject to avoid allocating on every preview.
        // Callers receive a ToArray copy, so the next search cannot change their result.
        m_work_btl_object_list = new System.Collections.Generic.List<BtlObject>();
        m_last_hit_get_data = new HitBtlObjectGetData();

        m_attack_power      = new AttackPowerRate();

        //かならず定数を設定すること
        m_coli_type          = BTL_OBJ_COLI_TYPE.SPHERE;
    }

	/// <summary>
	/// バトルキャラ初期化
	/// </summary>
	public virtual void Init()
	{
		// Resets per-battle values in objects that Load created. The base scale is captured from
		// the transform at this moment, so the transform should already have its final scale when
		// Init runs.
		m_damage_data_top_idx = 0;
		m_attack_uniq = -1;
		m_attack_motion_uniq = -1;
		// m_now_scale and m_velo_scale describe scaling relative to this captured value.
		m_base_scale = this.transform.localScale;
		m_now_scale = 1.0f;
		m_velo_scale = 0.0f;
		m_rand_value = 0;
		m_no_time_stop_type = NO_TIME_STOP_TYPE.NONE;
		m_attack_param.Init ();
		m_passive_param.Init ();
        m_attack_power.Init();
		m_eff_play_controller.Init ();

		for (int i = 0; i < BtlDef.DAMAGE_DATA_MAX; i++) {
			m_damage_data [i].Init ();
		}
		for (int i = 0; i < (int)STATUS_CHANGE_TYPE.MAX; i++) {
			m_st_change_time [i] = 0.0f;
			// Multiplied status rates start from the neutral 1.0, so a type with no active slot
			// leaves every product unchanged.
			m_st_change_rate [i] = 1.0f;
			m_st_change_count [i] = 0;
		}
		for (int i = 0; i < BtlDef.STATUS_COUNT_MAX; i++) {
			m_status_change [i].Init ();
		}

		m_last_attack_uniq = -1;

		//KOした攻撃のキャッシュ
		m_defeat_attack_uniq_array = new int[BtlDef.DEFEAT_ATK_CACHE_MAX];
		// Both caches are refilled with -1 as their empty marker, so ids from a previous battle
		// cannot suppress a new KO or a new knock-back trigger.
		for(int i = 0; i < BtlDef.DEFEAT_ATK_CACHE_MAX; i++) {
			m_defeat_attack_uniq_array[i] = -1;
		}
		m_defeat_attack_uniq_array_idx = 0;

		//パッシブスキルのキャッシュ
		m_attack_skill_uniq_array = new int[BtlDef.ATTACK_SKILL_CACHE_MAX];
		for(int i = 0; i < BtlDef.ATTACK_SKILL_CACHE_MAX; i++) {
			m_attack_skill_uniq_array[i] = -1;
		}
    }

	/// <summary>
	/// バトルキャラ実行
	/// </summary>
    public virtual void Exec()
    {
		// The order matters. Effects and sprites update first, then damage timers advance.
		// ExecStatusChange then rebuilds the status arrays, and CalcAttackParam runs last so it
		// reads the rates produced this frame. Each PROFILE_START must be paired with a
		// PROFILE_END at the same level.
		BtlFunc.PROFILE_START ("EFFECT_PLAY",BtlFunc.PROFILE_LV_DETAIL);
		m_eff_play_controller.Exec();
		BtlFunc.PROFILE_END (BtlFunc.PROFILE_LV_DETAIL);
		BtlFunc.PROFILE_START ("SPRITE_DISP",BtlFunc.PROFILE_LV_DETAIL);
		ExeDispSprite();
		BtlFunc.PROFILE_END (BtlFunc.PROFILE_LV_DETAIL);
		BtlFunc.PROFILE_START ("BASE DAMAGE",BtlFunc.PROFILE_LV_DETAIL);
		ExecDamage();
		BtlFunc.PROFILE_END (BtlFunc.PROFILE_LV_DETAIL);
		BtlFunc.PROFILE_START ("CHARA STATUS CHANGE",BtlFunc.PROFILE_LV_CLASS);
		ExecStatusChange();
		BtlFunc.PROFILE_END (BtlFunc.PROFILE_LV_CLASS);
		BtlFunc.PROFILE_START ("CALC ATTACK PARAM",BtlFunc.PROFILE_LV_CLASS);
		// CalcAttackParam depends on the values ExecStatusChange has just written, so it must stay
		// after that call.
		CalcAttackParam();
		BtlFunc.PROFILE_END (BtlFunc.PROFILE_LV_CLASS);
    }

	/// <summary>
	/// オブジェクト後理実行
    /// 各オブジェクトのポジション調整用
	/// </summary>
    public virtual void LateExec()
    {

    }

	/// <summary>
	/// エフェクトの再生時間を戻り値として返す
	/// </summary>
	/// <param name="st_play_time">ステータス変化の時間</param>
	/// <param name="play_time">引数で指定された本来の時間</param>
	public float CalcEffectPlayTime( float st_play_time, float play_time )
	{
	    //エフェクト再生時間が引数で指定された時間よりも長いか比較し、
	    //長い方を新しいエフェクト再生時間として返す
		//特例として、st_play_timeが0以下の場合は引数で指定された時間をそのまま返す
		float res = 0.0f;
		// Only a positive status time can lengthen the effect. For example, st 3.0 with play 1.5
		// gives 3.0, while the default st -1.0 leaves play 1.5 unchanged.
		if(st_play_time > 0.0f)
		{
			res = BtlFunc.Maxf(st_play_time,play_time);
		}
		else
		{
			res = play_time;
		}

		return res;	
	}

	/// <summary>
	/// 入力したエフェクトIDと再生中のエフェクトIDが等しい場合、エフェクトストックインデックスを返す
	/// </summary>
	public int CalcSameEffectPlayEffectID( int new_eff_id, float play_time )
	{
		// Returns -1 when the caller should start a fresh effect, or the stock index of a running
		// effect with the same id that should be kept instead. Status slots are checked first,
		// then the controller's stock.
		int eff_stock_idx = -1;
		for(int i = 0;i < m_status_change.Length;i++)
		{
			if(m_status_change[i].eff_play_stock_idx != -1)
			{
				int id = m_eff_play_controller.GetEffectID(m_status_change[i].eff_play_stock_idx);
				if(new_eff_id == id)
				{
					// A status-owned effect with the same id is replaced only when its slot has
					// less time left than the new play time. Otherwise the search continues.
					if(m_status_change[i].time < play_time)
					{
						eff_stock_idx=m_status_change[i].eff_play_stock_idx;
						// The slot is detached before the effect stops, so the slot never keeps
						// pointing at a stopped stock entry.
						m_status_change[i].eff_play_stock_idx=-1;
						EndEffectPlayIdx(eff_stock_idx);
						// The status-owned effect was just stopped, so the method returns -1 at
						// once and the caller starts the new effect without searching the stock.
						return -1;
					}
				}
			}
		}
	    //ステータスストックに同じエフェクトIDがなかった場合、
	    //エフェクトストックから同じエフェクトIDを探す
		eff_stock_idx = m_eff_play_controller.GetEffectStockIdx(new_eff_id,play_time);
		if(eff_stock_idx != -1)
		{
			// Remaining seconds of the running effect with the same id.
			float remain_time = m_eff_play_controller.m_eff_stock[eff_stock_idx].GetRemainTime();
		    //同じIDが見つかった場合、新しいエフェクトの再生時間が残り時間より長ければ
		    //再生中のエフェクトを停止して-1を返す
			if(play_time > remain_time)
			{
				// Example: with 0.5 s remaining and a new play time of 2.0 s, the old effect is
				// stopped and -1 lets the caller replace it. With 3.0 s remaining, its index is
				// returned and nothing new starts.
				EndEffectPlayIdx(eff_stock_idx);
				eff_stock_idx = -1;
			}
		}

		return eff_stock_idx;
	}

	/// <summary>
	/// エフェクトの再生を開始する 戻り値はEFFECT_STOCK番号
	/// </summary>
	public int 	SetEffectPlay( int _eff_play, float rot_y, float rot_z, bool no_time_stop,  bool is_st_change = false, float st_play_time = -1.0f, bool is_active_skill = false)
	{
		// Looks up the effect table row. Its end frame, converted with BtlDef.EXCEL_FRAME_RATE,
		// gives the natural play time, and st_play_time can only lengthen it.
		EffectPlayData data = DataTableManager.GetData<EffectPlayData>(_eff_play);

		//エフェクトの再生時間
		float play_time = BtlFunc.ChangeFrame2Sec(data.eff_end_frame,BtlDef.EXCEL_FRAME_RATE);
		//st_play_timeが設定されている場合、エフェクトの再生時間とst_play_timeを比べて
		//大きい方を再生時間とする
		float eff_play_time = CalcEffectPlayTime(st_play_time,play_time);
		// Stays -1 when a running effect with the same id is kept. Callers therefore get -1 both
		// on failure and when reuse happened.
		int eff_stock_idx = -1;

	    //ステータスチェンジ対象に同じエフェクトIDがあった場合
	    //その後、エフェクトストックに同じエフェクトIDがないかをチェックし、
		//同じエフェクトIDが見つかった場合、再生時間の比較が行われる。
	    int find_idx = CalcSameEffectPlayEffectID(data.eff_id,eff_play_time);
		// A new effect is started only when no running one should be reused.
		if(find_idx == -1)
		{
			Transform node_tr = GetNodeTransform(data.eff_node);
			//攻撃の当たり範囲を元に、ヒットエフェクトのスケールを補正する
			float hit_range = GetHitRangeRate(active_skill:is_active_skill);
			float obj_scale = GetScale();
			// The controller returns the stock index of the new effect, which status slots store
			// for later stopping.
			eff_stock_idx = m_eff_play_controller.SetEffectPlay( _eff_play, rot_y, rot_z, node_tr, obj_scale, hit_range, no_time_stop, is_st_change );
		}

		return eff_stock_idx;
	}

	/// <summary>
	/// エフェクトの再生を停止する
	/// </summary>
	public void EndEffectPlay( int eff_play_id )
	{
		// This overload stops by effect table id. EndEffectPlayIdx stops by stock index and is
		// what status slots use.
		m_eff_play_controller.EndEffectPlay(eff_play_id);
	}

	/// <summary>
	/// エフェクトの再生を停止する
	/// </summary>
	public void EndEffectPlayIdx( int eff_stock_idx, float fade = 0.01f)
	{
		// The default fade of 0.01 ends the effect almost at once.
		m_eff_play_controller.EndEffectPlayIdx (eff_stock_idx, fade);
	}

	public void EndEffectPlayImmediate( int eff_play_id, float fade = 0.01f)
	{
		// Forwards the caller's fade to the controller overload that stops by effect id.
		m_eff_play_controller.EndEffectPlay (eff_play_id,fade);
	}

	/// <summary>
	/// 全てのエフェクトを停止する
	/// </summary>
	public void EndEffectPlayAll()
	{
		m_eff_play_controller.EndEffectPlayAll ();
	}

	/// <summary>
	/// １回のみのエフェクトを破棄する
	/// </summary>
	public void CancelEffectPlay()
	{
		m_eff_play_controller.CancelEffectPlay ();
	}

	/// <summary>
	/// 現在実行中かどうか
	/// </summary>
	public bool IsEffectPlay( int eff_play_id )
	{
		return m_eff_play_controller.IsEffectPlay (eff_play_id);
	}

	/// <summary>
	/// スプライト表示を実行する
	/// </summary>
    public void ExeDispSprite()
    {
		// Hands the whole stock, by reference, to the shared sprite manager, which advances timers
		// and updates entry states.
		BtlMain.GetBtlMain().m_sprite_manager.ExeDispSprite( ref m_sprite_stock, this );
    }

	/// <summary>
	/// スプライト表示をセットする
	/// </summary>
	public virtual void SetDispSprite(BTL_SPRITE sprite_id)
	{
		// The first pass looks for the same sprite already queued or showing and only restarts its
		// timer, so repeated requests extend one sprite instead of stacking copies.
		for( int i = 0;i < SPRITE_DISP_STOCK_MAX;i ++ )
		{
			SpriteDispStock sprite_stock = m_sprite_stock[i];
			if( sprite_stock.sprite_id == sprite_id )
			{
				if( (sprite_stock.state == SPRITE_DISP_STATE.PLAY) || (sprite_stock.state == SPRITE_DISP_STATE.READY) )
				{
					BtlMain.GetBtlMain().m_sprite_manager.ResetDispTimer( sprite_stock.sprite_id, sprite_stock.sprite_idx, sprite_stock.disp_timer );
					return;
				}
			}
		}
		for( int i = 0;i < SPRITE_DISP_STOCK_MAX;i ++ )
		{
			SpriteDispStock sprite_stock = m_sprite_stock[i];
			// The second pass claims the first idle slot, or one whose sprite_idx is negative. If
			// every slot is busy with other sprites, the request is dropped without notice.
			if( sprite_stock.state == SPRITE_DISP_STATE.NONE || (sprite_stock.sprite_idx < 0) )
			{
				sprite_stock.Init();
				sprite_stock.sprite_id = sprite_id;
				sprite_stock.state = SPRITE_DISP_STATE.READY;
				// The subclass fills in position and timing details for the newly claimed slot.
				SetDispSpriteBaseData( ref sprite_stock, sprite_id );
				return;
			}
		}
	}

	/// <summary>
	/// ダメージ実行処理
	/// </summary>
	public void ExecDamage()
	{
		// Every history entry's timer advances each frame, used or not. A reused entry therefore
		// starts from the 0 written when it was claimed.
		for (int damage_i = 0; damage_i < BtlDef.DAMAGE_DATA_MAX; damage_i++) {
			// The frame time respects NO_TIME_STOP_TYPE.ALL, so hit gaps keep counting during a
			// pause for objects that ignore it.
			m_damage_data [damage_i].hit_timer += GetFrameTime();
		}
	}

	/// <summary>
	/// 攻撃で当たったか判定するためのキャッシュデータを作る(キャラステータス)
	/// </summary>
	public virtual bool CheckAndSetDamageData( AttackData attack_data, AttackHitData hit_data, int attack_uniq)
	{
		//生きていない
		if(IsLive() == false)
		{
			// Returns true only when this hit should deal damage. Dead or invincible objects
			// reject it; FORCE_HIT_MUTEKI hits get through invincibility.
			return false;
		}

		// Invincibility from IsMuteki blocks the hit unless the hit data demands a forced hit.
		if(IsMuteki() && hit_data.damage_hit != DAMAGE_HIT.FORCE_HIT_MUTEKI)
		{
			return false;
		}

		//-----------------------------------
		//すでにあたったことがあるかを調べる
		//-----------------------------------
		for( int search_i = 0;search_i < BtlDef.DAMAGE_DATA_MAX;search_i++)
		{
			// Repeat hits of the same attack are metered. For example, with hit_count 3 and
			// hit_gap 10 frames, the first contact records count 1. Later contacts pass only after
			// the timer reaches 10 frames converted to seconds, raising the count to 2 and then 3.
			// Further contacts are rejected.
			if( m_damage_data[search_i].attack_uniq == attack_uniq )
			{
				//同じIDが見つかった
				//カウントを見て、すでにすべてのヒット回数が終わっていないかチェック
				//ヒットカウント
				if( m_damage_data[search_i].hit_count < attack_data.hit_count )
				{
					//当たった間隔が短すぎる
				    if(m_damage_data[search_i].hit_timer < BtlFunc.ChangeFrame2Sec(attack_data.hit_gap,BtlDef.EXCEL_FRAME_RATE))
				    {
				        return false;
				    }
					//終わっていないようなら、当たり判定を与える
					m_damage_data[search_i].hit_count++;
					// Resetting the timer measures the next gap from this hit, not from the first
					// one.
					m_damage_data[search_i].hit_timer = 0.0f;
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		//--------------------------
		//当たってなさそうなので
		//新規のデータを作る
		//--------------------------
		m_damage_data[m_damage_data_top_idx].attack_uniq = attack_uniq;
		// The new entry starts at count 1 because this call is itself the first hit.
		m_damage_data[m_damage_data_top_idx].hit_count = 1;
		m_damage_data[m_damage_data_top_idx].hit_timer = 0.0f;
		// Ring advance. After DAMAGE_DATA_MAX distinct attacks the oldest record is overwritten,
		// and that attack is then treated as unseen.
		m_damage_data_top_idx++;
		if(m_damage_data_top_idx >= BtlDef.DAMAGE_DATA_MAX)
		{
			m_damage_data_top_idx = 0;
		}

		return true;
	}

	//通常攻撃モーションをキャンセルして、他の攻撃ができるかどうか
	public virtual bool IsAttackActionOK()
	{
		return true;
	}
	//従来のコードでCanCounterが入っている箇所も入っている
	public virtual bool IsCounterOK()
	{
		return true;
	}

	public BtlPlayer GetBtlPlayer(int idx)
	{
		// Example: if m_my_player.m_index is 0, idx 0 returns m_my_player and any other idx
		// returns m_en_player.
		if(m_my_player.m_index == idx)
		{
			return m_my_player;
		}
		else
		{
			return m_en_player;
		}
	}
	public BtlPlayer GetOppositeBtlPlayer(int idx)
	{
		// Mirror of GetBtlPlayer. Any idx other than the own player's index returns m_my_player;
		// the own index returns m_en_player.
		if(m_my_player.m_index != idx)
		{
			return m_my_player;
		}
		else
		{
			return m_en_player;
		}
	}
	public AD_TYPE GetMyAD()
	{
		return m_my_player.m_ad;
	}
	//敵コンパネのAD
	public AD_TYPE GetOppositeAD()
	{
		return BtlFunc.GetOppositeAD(m_my_player.m_ad);
	}

	//同じ属性の対象プレイヤーであればTrueを
	//HPが-の場合は、自分のプレイヤーであればTrue
	//でTrueを返す
	public virtual bool IsHealTarget(bool limit_over)
	{
		return false;
	}

	//パッシブスキル設定
	/// <summary>
	/// パッシブスキルの効果値をセット
	/// </summary>
	public void SetPassiveEffect(PASSIVE_TYPE passive_type, float passive_value)
	{
		// Accumulates one passive into m_passive_param. Rate kinds multiply, resistance and chain
		// kinds add, and flag kinds switch on. It relies on PassiveParam.Init giving neutral start
		// values, and calling it twice with the same passive applies the passive twice.
		switch( passive_type )
		{
		case PASSIVE_TYPE.ATTACK_CHANGE:
			// Multiplicative stacking: passives of 1.1 and 1.2 leave add_atk_rate at 1.32 if it
			// started at 1.0.
			m_passive_param.add_atk_rate *= passive_value;
			break;
		case PASSIVE_TYPE.ATK_SPD_CHANGE:
			m_passive_param.add_atk_spd_rate *= passive_value;
			break;
		case PASSIVE_TYPE.HOUGEKI_TEC_CHANGE:
			m_passive_param.add_ship_atk_rate *= passive_value;
			break;
		case PASSIVE_TYPE.SOUTEN_TEC_CHANGE:
			m_passive_param.add_ship_atk_spd_rate *= passive_value;
			break;
		case PASSIVE_TYPE.RANGE_CHANGE:
			m_passive_param.add_range_rate *= passive_value;
			break;
		case PASSIVE_TYPE.HIT_RANGE_CHANGE:
			m_passive_param.add_hit_range_rate *= passive_value;
			break;
		case PASSIVE_TYPE.SPEED_CHANGE:
			m_passive_param.add_speed_rate *= passive_value;
			break;
		case PASSIVE_TYPE.GUARD_CHANGE:
			m_passive_param.add_guard_rate *= passive_value;
			break;
		case PASSIVE_TYPE.HP_CHANGE:
			m_passive_param.add_hp_rate *= passive_value;
			break;
		case PASSIVE_TYPE.KNOCK_BACK_OFF:
			m_passive_param.knock_back_off = true;
			break;
		case PASSIVE_TYPE.SKILL_RELOAD:
			m_passive_param.skill_reload_rate *= passive_value;
			break;
		case PASSIVE_TYPE.FLY:
			//-------------------
			//未使用
			//-------------------
			break;
		case PASSIVE_TYPE.TRAP_RELEASE:
			m_passive_param.trap_release = true;
			break;
		case PASSIVE_TYPE.TRAP_INVALID:
			m_passive_param.trap_invalid = true;
			break;

		case PASSIVE_TYPE.PIERCE_INVALID:
			m_passive_param.pierce_invalid = true;
			break;

		case PASSIVE_TYPE.PARALYSIS_RESIST:
			// Resistances add up as probabilities. CheckStatusChangeResistProbability later turns
			// 0.25 plus 0.10 into a 35 percent resist chance.
			m_passive_param.paralysis_resist += passive_value;
			break;
		case PASSIVE_TYPE.POISON_RESIST:
			m_passive_param.poison_resist += passive_value;
			break;
		case PASSIVE_TYPE.DEBUFF_RESIST:
			m_passive_param.debuff_resist += passive_value;
			break;
		case PASSIVE_TYPE.FORCE_KNOCK_BACK:
			m_passive_param.force_knock_back = true;
			break;
		case PASSIVE_TYPE.CHAIN_KAIHUKU:
			m_passive_param.chain_kaihuku += passive_value;
			break;
		case PASSIVE_TYPE.CHAIN_CHARGE_SKILL:
			m_passive_param.chain_charge_skill += passive_value;
			break;
		case PASSIVE_TYPE.CRITICAL:
			m_passive_param.critical += passive_value;
			break;
		// No value is stored for these types. SetPassiveEffectWhenDefeat handles them by attaching
		// event handlers.
		case PASSIVE_TYPE.DEFEAT_STATUS_CHANGE_CHARA:
		case PASSIVE_TYPE.DEFEAT_STATUS_CHANGE_SHIP:
		case PASSIVE_TYPE.DEFEAT_STATUS_CHANGE_MONSTER:
			//KO時ステータスチェンジ
			//SkillManager
			break;
		case PASSIVE_TYPE.NONE:
			break;
		case PASSIVE_TYPE.DAMAGE_SHIP:
		case PASSIVE_TYPE.DAMAGE_CHARA:
		case PASSIVE_TYPE.DAMAGE_MONSTER:
		case PASSIVE_TYPE.DAMAGE_MOTHER_CANNON:
		case PASSIVE_TYPE.DAMAGE_RAM:
		case PASSIVE_TYPE.DAMAGE_FLY_OBJECT:
		case PASSIVE_TYPE.DAMAGE_NOT_FLY_OBJECT:
		case PASSIVE_TYPE.DAMAGE_SHIP_MOTHER:
		case PASSIVE_TYPE.DAMAGE_SHIP_TRANS:
		case PASSIVE_TYPE.DAMAGE_SHIP_ARMOR:
		case PASSIVE_TYPE.DAMAGE_SHIP_FRIGATE:
		case PASSIVE_TYPE.DAMAGE_SWORD:
		case PASSIVE_TYPE.DAMAGE_GUNNER:
		case PASSIVE_TYPE.DAMAGE_GIANT:
		case PASSIVE_TYPE.DAMAGE_THIEF:
		case PASSIVE_TYPE.DAMAGE_FLY:
		case PASSIVE_TYPE.DAMAGE_CASTER:
		case PASSIVE_TYPE.DAMAGE_HEALER:
		case PASSIVE_TYPE.DAMAGE_KNIGHT:
		case PASSIVE_TYPE.DAMAGE_SHIELD:
		case PASSIVE_TYPE.DAMAGE_CANNONEER:
		case PASSIVE_TYPE.DAMAGE_SKILL_DAMAGE:
		case PASSIVE_TYPE.DAMAGE_NOT_SKILL_DAMAGE:
		{
			// Subtracting 25 maps each DAMAGE_* enum value to a slot of damage_rate, which assumes
			// these cases are consecutive in the enum. A case with value 27 would scale slot 2.
			// Reordering or inserting enum members shifts which slot each passive scales.
			int work_index = (int)passive_type - 25;
			m_passive_param.damage_rate[work_index] *= passive_value;
		}
			break;
		case PASSIVE_TYPE.DAMAGE_CUT_SHIP:
		case PASSIVE_TYPE.DAMAGE_CUT_CHARA:
		case PASSIVE_TYPE.DAMAGE_CUT_MONSTER:
		case PASSIVE_TYPE.DAMAGE_CUT_MOTHER_CANNON:
		case PASSIVE_TYPE.DAMAGE_CUT_RAM:
		case PASSIVE_TYPE.DAMAGE_CUT_FLY_OBJECT:
		case PASSIVE_TYPE.DAMAGE_CUT_NOT_FLY_OBJECT:
		case PASSIVE_TYPE.DAMAGE_CUT_SHIP_MOTHER:
		case PASSIVE_TYPE.DAMAGE_CUT_SHIP_TRANS:
		case PASSIVE_TYPE.DAMAGE_CUT_SHIP_ARMOR:
		case PASSIVE_TYPE.DAMAGE_CUT_SHIP_FRIGATE:
		case PASSIVE_TYPE.DAMAGE_CUT_SWORD:
		case PASSIVE_TYPE.DAMAGE_CUT_GUNNER:
		case PASSIVE_TYPE.DAMAGE_CUT_GIANT:
		case PASSIVE_TYPE.DAMAGE_CUT_THIEF:
		case PASSIVE_TYPE.DAMAGE_CUT_FLY:
		case PASSIVE_TYPE.DAMAGE_CUT_CASTER:
		case PASSIVE_TYPE.DAMAGE_CUT_HEALER:
		case PASSIVE_TYPE.DAMAGE_CUT_KNIGHT:
		case PASSIVE_TYPE.DAMAGE_CUT_SHIELD:
		case PASSIVE_TYPE.DAMAGE_CUT_CANNONEER:
		case PASSIVE_TYPE.DAMAGE_CUT_SKILL_DAMAGE:
		case PASSIVE_TYPE.DAMAGE_CUT_NOT_SKILL_DAMAGE:
			{
				// The same mapping for damage_cut_rate, with 49 subtracted, so a case with value
				// 52 would scale slot 3. It equally depends on the DAMAGE_CUT_* members staying
				// consecutive.
				int work_index = (int)passive_type - 49;
				m_passive_param.damage_cut_rate[work_index] *= passive_value;
			}
			break;
		case PASSIVE_TYPE.DAMAGE_CUT_SWORD_NOT:
		case PASSIVE_TYPE.DAMAGE_CUT_GUNNER_NOT:
		case PASSIVE_TYPE.DAMAGE_CUT_GIANT_NOT:
		case PASSIVE_TYPE.DAMAGE_CUT_THIEF_NOT:
		case PASSIVE_TYPE.DAMAGE_CUT_FLY_NOT:
		case PASSIVE_TYPE.DAMAGE_CUT_CASTER_NOT:
		case PASSIVE_TYPE.DAMAGE_CUT_HEALER_NOT:
		case PASSIVE_TYPE.DAMAGE_CUT_KNIGHT_NOT:
		case PASSIVE_TYPE.DAMAGE_CUT_SHIELD_NOT:
		case PASSIVE_TYPE.DAMAGE_CUT_CANNONEER_NOT:
			// Each _NOT variant scales slots 11 to 20 by the value except its own slot, which is
			// multiplied by 1.0. For example, DAMAGE_CUT_GUNNER_NOT with 0.8 scales slots 11 and
			// 13 to 20 by 0.8 and leaves slot 12 untouched.
			m_passive_param.damage_cut_rate[11]	*= (passive_type != PASSIVE_TYPE.DAMAGE_CUT_SWORD_NOT		? passive_value : 1.0f);
			m_passive_param.damage_cut_rate[12]	*= (passive_type != PASSIVE_TYPE.DAMAGE_CUT_GUNNER_NOT	? passive_value : 1.0f);
			m_passive_param.damage_cut_rate[13]	*= (passive_type != PASSIVE_TYPE.DAMAGE_CUT_GIANT_NOT		? passive_value : 1.0f);
			m_passive_param.damage_cut_rate[14]	*= (passive_type != PASSIVE_TYPE.DAMAGE_CUT_THIEF_NOT		? passive_value : 1.0f);
			m_passive_param.damage_cut_rate[15]	*= (passive_type != PASSIVE_TYPE.DAMAGE_CUT_FLY_NOT		? passive_value : 1.0f);
			m_passive_param.damage_cut_rate[16]	*= (passive_type != PASSIVE_TYPE.DAMAGE_CUT_CASTER_NOT	? passive_value : 1.0f);
			m_passive_param.damage_cut_rate[17]	*= (passive_type != PASSIVE_TYPE.DAMAGE_CUT_HEALER_NOT	? passive_value : 1.0f);
			m_passive_param.damage_cut_rate[18]	*= (passive_type != PASSIVE_TYPE.DAMAGE_CUT_KNIGHT_NOT	? passive_value : 1.0f);
			m_passive_param.damage_cut_rate[19]	*= (passive_type != PASSIVE_TYPE.DAMAGE_CUT_SHIELD_NOT	? passive_value : 1.0f);
			m_passive_param.damage_cut_rate[20]	*= (passive_type != PASSIVE_TYPE.DAMAGE_CUT_CANNONEER_NOT ? passive_value : 1.0f);
			break;
		case PASSIVE_TYPE.ATTACK_HIT_STATUS_CHANGE_CHARA:
		case PASSIVE_TYPE.ATTACK_HIT_STATUS_CHANGE_SHIP:
		case PASSIVE_TYPE.ATTACK_HIT_STATUS_CHANGE_MONSTER:
			//攻撃ヒット時に
			//SkillManager
			break;
			case PASSIVE_TYPE.SHIP_PROTECT:
				m_passive_param.ship_protect_rate *= passive_value;
				break;
		default:
			// An unhandled passive type stops a debug build here, and its value is ignored.
			BtlFunc.DEBUG_BREAK();
			break;
		}
	}
	/// <summary>
	/// パッシブのウラで回しているダメージ率の設定
	/// </summary>
	private void SetPassiveDamageRate()
	{
	}

	/// <summary>
	/// ステータスチェンジ実行処理
	/// </summary>
	public void ExecStatusChange()
	{
	    //攻撃力アップ率へのパッシブスキルの反映はこのタイミングでは行わないようにする
	    //このタイミングで行うと、サブスキルのパッシブスキルと攻撃力適用のパッシブスキルの
	    //ステータスチェンジの重複分も攻撃力に反映されてしまう
		for( int i = 0;i < (int)STATUS_CHANGE_TYPE.MAX;i++ )
		{
			// The arrays are rebuilt from the slots every frame, so an ended or cleared slot stops
			// contributing without any explicit undo step.
			m_st_change_time[i] = 0.0f;
			m_st_change_rate[i] = 1.0f;
		}
		// The two time-change types are summed rather than multiplied, so their neutral starting
		// value is 0.
		m_st_change_rate [(int)STATUS_CHANGE_TYPE.BUFF_TIME_CHANGE] = 0.0f;
		m_st_change_rate [(int)STATUS_CHANGE_TYPE.DEBUFF_TIME_CHANGE] = 0.0f;

		for( int i = 0;i < (int)BtlDef.STATUS_COUNT_MAX;i ++ )
		{
			// Slots with id 0 are free and skipped.
			if( m_status_change[i].id != 0 )
			{
				StatusChangeData list_data = DataTableManager.GetData<StatusChangeData>(m_status_change[i].id);

				float add_val_coef = m_status_change[i].coef;
				// The table value is scaled by the coefficient captured from the applier when the
				// change was set.
				float add_val = (float)list_data.val * add_val_coef;

				//マルチプルの可算、乗算などをセットする
				bool multiple_rate = list_data.st_type != STATUS_CHANGE_TYPE.BUFF_TIME_CHANGE
								  && list_data.st_type != STATUS_CHANGE_TYPE.DEBUFF_TIME_CHANGE;
				// Stacking via plus_count. Example: ATK_UP with val 1.2, coef 1 and plus_count 2
				// gives 1.2 × 1.2 × 1.2 = 1.728. BUFF_TIME_CHANGE with val 2 and plus_count 2
				// gives 2 + 2 + 2 = 6. Each extra stack uses the raw table value, not the
				// coefficient-scaled one.
				for(int j = 0;j < m_status_change[i].plus_count;j++)
				{
					if( multiple_rate )
					{
						//パワーは乗算
						add_val *= list_data.val;
					}
					else
					{
						//再生時間は加算
						add_val += list_data.val;
					}
				}
				switch( list_data.st_type )
				{
				case STATUS_CHANGE_TYPE.NONE:
					break;
				case STATUS_CHANGE_TYPE.SLEEP:
				case STATUS_CHANGE_TYPE.MUTEKI:
				case STATUS_CHANGE_TYPE.CHANGE_TGT_TYPE:
				case STATUS_CHANGE_TYPE.CHANGE_SEARCH_TYPE:
				case STATUS_CHANGE_TYPE.PARALYSIS:
				case STATUS_CHANGE_TYPE.PARALYSIS_NOT_GUARD:
				case STATUS_CHANGE_TYPE.AI_STOP:
				case STATUS_CHANGE_TYPE.PROVOKE:
				case STATUS_CHANGE_TYPE.PARALYSIS_INVALID:
				case STATUS_CHANGE_TYPE.POISON_INVALID:
				case STATUS_CHANGE_TYPE.DEBUFF_INVALID:
				case STATUS_CHANGE_TYPE.BARRIER:
				case STATUS_CHANGE_TYPE.DEFEAT_SKILL_TIME_CHANGE:
				case STATUS_CHANGE_TYPE.KNOCK_BACK_OFF:
				case STATUS_CHANGE_TYPE.FORCE_KNOCK_BACK:
				case STATUS_CHANGE_TYPE.STEALTH:
				case STATUS_CHANGE_TYPE.NOT_CASTER_CUT_EFFECT:
				case STATUS_CHANGE_TYPE.KNOCK_BACK_SKILL_TIME_CHANGE:
				case STATUS_CHANGE_TYPE.DEFEAT_SKILL_TIME_CHANGE_RATE:
				case STATUS_CHANGE_TYPE.FULL_COUNTER:
				case STATUS_CHANGE_TYPE.COUNTER_VANISH:
				case STATUS_CHANGE_TYPE.TARGET_CHANGE_MY_TGT:
					// Presence-only types just raise their flag. Code elsewhere reads them through
					// m_st_change_time, for example IsKnockBackOff and IsLimitOverDamage.
					m_st_change_time[(int)list_data.st_type] = 1.0f;
					break;
				// Poison writes to neither array here. Its periodic damage comes from the
				// damage_gap tick further down.
				case STATUS_CHANGE_TYPE.POISON:
					//パワーは各クラスで施す
					break;
				//以下のステータス値は乗算方式
				case STATUS_CHANGE_TYPE.ATK_UP:
				case STATUS_CHANGE_TYPE.SPD_UP:
				case STATUS_CHANGE_TYPE.ATK_SPD_UP:
				case STATUS_CHANGE_TYPE.GUARD_UP:
				case STATUS_CHANGE_TYPE.ATK_DOWN:
				case STATUS_CHANGE_TYPE.SPD_DOWN:
				case STATUS_CHANGE_TYPE.ATK_SPD_DOWN:
				case STATUS_CHANGE_TYPE.GUARD_DOWN:
				case STATUS_CHANGE_TYPE.RANGE_CHANGE:
				case STATUS_CHANGE_TYPE.HIT_RANGE_CHANGE:
				case STATUS_CHANGE_TYPE.SKILL_RANGE_CHANGE:
				case STATUS_CHANGE_TYPE.NOT_SKILL_RANGE_CHANGE:
				case STATUS_CHANGE_TYPE.SKILL_RELOAD_UP:
				case STATUS_CHANGE_TYPE.SKILL_RELOAD_DOWN:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_SHIP:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_CHARA:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_MONSTER:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_SHIP_MOTHER:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_SHIP_TRANS:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_SHIP_ARMOR:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_SHIP_FRIGATE:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_SWORD:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_GUNNER:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_GIANT:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_THIEF:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_FLY:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_CASTER:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_HEALER:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_KNIGHT:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_SHIELD:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_CANNONEER:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_SKILL_DAMAGE:
				case STATUS_CHANGE_TYPE.DAMAGE_RATE_NOT_SKILL_DAMAGE:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_SHIP:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_CHARA:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_MONSTER:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_SHIP_MOTHER:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_SHIP_TRANS:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_SHIP_ARMOR:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_SHIP_FRIGATE:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_SWORD:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_GUNNER:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_GIANT:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_THIEF:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_FLY:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_CASTER:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_HEALER:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_KNIGHT:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_SHIELD:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_CANNONEER:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_SKILL_DAMAGE:
				case STATUS_CHANGE_TYPE.DAMAGE_CUT_RATE_NOT_SKILL_DAMAGE:
				case STATUS_CHANGE_TYPE.HOUGEKI_TEC_UP:
				case STATUS_CHANGE_TYPE.SOUTEN_TEC_UP:
				case STATUS_CHANGE_TYPE.HOUGEKI_TEC_DOWN:
				case STATUS_CHANGE_TYPE.SOUTEN_TEC_DOWN:
				case STATUS_CHANGE_TYPE.PASSIVE_PROB_CHANGE:
				case STATUS_CHANGE_TYPE.LIMIT_OVER_HEAL:
				case STATUS_CHANGE_TYPE.HEAL_TOWER_HEAL_UP:
				case STATUS_CHANGE_TYPE.HEAL_TOWER_HEAL_UP_ADD:
				case STATUS_CHANGE_TYPE.BUFF_VALUE_CUT:
				case STATUS_CHANGE_TYPE.PIERCE_DAMAGE_UP:
				case STATUS_CHANGE_TYPE.PIERCE_DAMAGE_UP_SKILL:
					// Example: two active ATK_UP slots of 1.2 and 1.5 give a rate of 1.8, which
					// getters such as GetAttackBonus pass to CalcStatusChangeBuffRate with the
					// matching DOWN and BUFF_VALUE_CUT rates.
					m_st_change_time[(int)list_data.st_type] = 1.0f;
					m_st_change_rate[(int)list_data.st_type] *= add_val;
					break;
				//以下のステータス値は足算方式
				case STATUS_CHANGE_TYPE.BUFF_TIME_CHANGE:
				case STATUS_CHANGE_TYPE.DEBUFF_TIME_CHANGE:
					// The sum of active time changes is added directly to the duration of changes
					// this object later applies to others, through GetBuffDebuffChangeTime in
					// SetStatusChange.
					m_st_change_time[(int)list_data.st_type] = 1.0f;
					m_st_change_rate[(int)list_data.st_type] += add_val;
					break;
				default:
					//未実装
					BtlFunc.DEBUG_BREAK();
					break;
				}

				// A change whose table time is 0 never counts down and lasts until it is cleared.
				// A timed change runs while time stays above 0 and is ended on the first frame it
				// is found at or below 0.
				if( (list_data.time == 0) || (m_status_change[i].time > 0.0f) )
				{
				    // Nothing counts down before the battle timer starts, so status changes set
				    // during the intro keep their full length.
				    if(BtlMain.GetBtlMain().IsTimerStarted() == true)
				    {
				        // wait_time delays both the countdown and the damage ticks until it has
				        // run out.
				        if(m_status_change[i].wait_time > 0.0f)
				        {
				            m_status_change[i].wait_time-=GetFrameTime();
				        }
				        else
				        {
				            if(list_data.time > 0) { m_status_change[i].time-=GetFrameTime(); }
						    // gap_time collects elapsed time. When it reaches damage_gap,
						    // converted to seconds, one damage tick fires and the gap restarts; a
						    // damage_gap of 0 disables ticks.
						    m_status_change[i].gap_time+=GetFrameTime();
							//追加ダメージ
							if( (m_status_change[i].gap_time >= BtlFunc.ChangeFrame2Sec(list_data.damage_gap,BtlDef.EXCEL_FRAME_RATE)) 
								&& (list_data.damage_gap != 0) )
							{
								m_status_change[i].gap_time = 0.0f;
								//攻撃IDの代わりにアップして発番する
								m_attack_uniq = BtlFunc.GetIncreaseAttackUniq();
							    CalcStatusChangeDot( m_status_change[i], list_data );
							}
						}
				    }
				}
				else
				{
				    //タイマーを超えたら終了させる
					EndStatusChange( i );
				}
			}
		}

		// The forced target and search types are resolved after the rebuild, so they reflect this
		// frame's active slots.
		SetStatusChangeBtlTgtType();
		SetStatusChangeSearchType();
	}

	/// <summary>
	/// ステータスチェンジによる追加ダメージ処理
	/// </summary>
	private void CalcStatusChangeDot( StatusPlayData status_change, StatusChangeData st_data)
	{
		// A tick needs the applier's attack parameters, so a change recorded without an attacker
		// deals no periodic damage.
		if( status_change.atk_object == null )
		{
			return;
		}
		// Each non-zero hit entry of the change's attack deals damage using the applier's current
		// attack and passive parameters, with no fly object and a knock-back angle of 0.
		AttackData attack_data = DataTableManager.GetData<AttackData>(st_data.at_id);

		//ヒット情報
		for( int i = 0;i < BtlDef.ATTACK_HIT_ONE_MAX;i ++ )
		{
			if( attack_data.hit[i] != 0 )
			{
				AttackHitData hit_data = DataTableManager.GetData<AttackHitData>(attack_data.hit[i]);
				Damage( status_change.atk_object, status_change.atk_object.GetAttackType(), attack_data, hit_data, null, status_change.atk_object.m_attack_param, status_change.atk_object.m_passive_param, 0.0f );
			}
		}	
	}

	/// <summary>
	/// 攻撃力アップのステータス値を取得する
	/// </summary>
	public float GetAttackBonus()
	{
		float bonus = 1.0f;

		// When no attack, guard or cut changes are active, all three inputs are 1.0.
		bonus *= BtlFunc.CalcStatusChangeBuffRate( m_st_change_rate[(int)STATUS_CHANGE_TYPE.ATK_UP], m_st_change_rate[(int)STATUS_CHANGE_TYPE.ATK_DOWN], m_st_change_rate[(int)STATUS_CHANGE_TYPE.BUFF_VALUE_CUT] );

		return bonus;
	}
	/// <summary>
	/// 汎用ステータスチェンジが接触したときのタゲ補正を計算
	/// </summary>
	public void SetStatusChangeBtlTgtType()
	{
		// Cleared first so that the forced type disappears once its change ends.
		m_force_tgt_type = BTL_TGT_TYPE.NONE;


		//優先度を判定した後,後から発動したバフにする
		//例)100,103,103,101の判定にすると、103(後半)を採用

		int prio_start_frame = 0;
		// Starting at -1 lets the first CHANGE_TGT_TYPE entry win whenever its priority is zero or
		// higher. On equal priority, an entry replaces the current choice when its start_frame
		// exceeds prio_start_frame.
		int use_prio = -1;
		for(int i = 0;i < BtlDef.STATUS_COUNT_MAX;i ++)
		{
			if( m_status_change[i].id != 0 )
			{
				StatusChangeData st_data = DataTableManager.GetData<StatusChangeData>(m_status_change[i].id);
				switch( st_data.st_type )
				{
				case STATUS_CHANGE_TYPE.CHANGE_TGT_TYPE:
					{
						//優先度が高い場合,そちらを採用する
						if(use_prio < st_data.prio)
						{
							prio_start_frame = 0;
							use_prio = st_data.prio;
							// val2 of the table row holds the forced BTL_TGT_TYPE, which
							// GetBtlTgtType returns while it is not NONE.
							m_force_tgt_type = (BTL_TGT_TYPE)st_data.val2;
						}
						//優先度が同じ場合,後から発動したバフを採用する
						else if(use_prio == st_data.prio)
						{
							if(prio_start_frame < m_status_change[i].start_frame)
							{
								prio_start_frame = m_status_change[i].start_frame;
								m_force_tgt_type = (BTL_TGT_TYPE)st_data.val2;
							}
						}
					}
					break;
				}
			}
		}
	}
	/// <summary>
	/// 汎用ステータスチェンジが接触したときの索敵補正を計算
	/// </summary>
	public void SetStatusChangeSearchType()
	{
		// Same selection rule as SetStatusChangeBtlTgtType, applied to CHANGE_SEARCH_TYPE entries,
		// with val2 cast to SEARCH_TYPE.
		m_force_search_type = SEARCH_TYPE.NONE;

		int prio_start_frame = 0;
		int use_prio = -1;
		for(int i = 0;i < BtlDef.STATUS_COUNT_MAX;i ++)
		{
			if( m_status_change[i].id != 0 )
			{
				StatusChangeData st_data = DataTableManager.GetData<StatusChangeData>(m_status_change[i].id);
				switch( st_data.st_type )
				{
				case STATUS_CHANGE_TYPE.CHANGE_SEARCH_TYPE:
					{
						if(use_prio < st_data.prio)
						{
							prio_start_frame = 0;
							use_prio = st_data.prio;
							m_force_search_type = (SEARCH_TYPE)st_data.val2;
						}
						else if(use_prio == st_data.prio)
						{
							if(prio_start_frame < m_status_change[i].start_frame)
							{
								prio_start_frame = m_status_change[i].start_frame;
								m_force_search_type = (SEARCH_TYPE)st_data.val2;
							}
						}
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// 攻撃オブジェクトかどうか
	/// </summary>
	public static bool IsAttackObject( BtlObject btl_object )
	{
		// Everything counts as an attack object except ShipObjects whose ship_obj_type differs
		// from the enum's default value.
		bool is_atk_object = true;

	    //船オブジェクトは種類によって攻撃オブジェクトにならない
		if(btl_object is ShipObject)
		{
			ShipObject ship_obj = (ShipObject)btl_object;
			// Ship objects whose type differs from the enum default are excluded, so
			// SetStatusChange refuses provoke, paralysis and AI-stop changes on them.
			if(ship_obj.m_cl_ship_obj_data.ship_obj_type != default(SHIP_OBJ_TYPE))
			{
				is_atk_object = false;
			}
		}

		return is_atk_object;
	}

	private bool CheckStatusChangeResistProbability( float resist_prob )
	{
		// If BTL_RAND_I returns non-negative values, rand100 lies between 0 and 99.
		int rand100 = BtlFunc.BTL_RAND_I() % 100;
		// The probability is truncated to whole percent. 0.355 becomes 35, so it resists when
		// rand100 is 0 to 34, and 1.0 or more always resists.
		int resist_prob100 = (int)(resist_prob * 100.0f);
		if( rand100 < resist_prob100 )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	///   ステータス耐性チェック
	///   レジストした時はtrue
	/// </summary>
	private bool CheckStatusChangeResist(StatusChangeData st_data,BtlObject atk_object)
	{
		//パッシブによる麻痺耐性
		if(m_passive_param.paralysis_resist > 0)
		{
			// Checks run in order: paralysis, poison, then the general debuff roll. A debuff that
			// is also paralysis or poison can therefore get two chances to be resisted. Each
			// success plays its resist effect and blocks the change.
			if(st_data.st_type == STATUS_CHANGE_TYPE.PARALYSIS)
			{
				if(CheckStatusChangeResistProbability(m_passive_param.paralysis_resist))
				{
					//リジスト演出
					int eff_paralysis_resist = 330;
					this.SetEffectPlay( eff_paralysis_resist, 0.0f, 0.0f, no_time_stop : false );
					return true;
				}
			}
		}
		//毒耐性
		if(m_passive_param.poison_resist > 0)
		{
			if(st_data.st_type == STATUS_CHANGE_TYPE.POISON)
			{
				if(CheckStatusChangeResistProbability(m_passive_param.poison_resist))
				{
					//リジスト演出
					int eff_poison_resist = 331;
					this.SetEffectPlay( eff_poison_resist, 0.0f, 0.0f, no_time_stop : false );
					return true;
				}
			}
		}
		//パッシブによるデバフ耐性
		//バフ耐性はない
		if(m_passive_param.debuff_resist > 0)
		{
			if(st_data.buff_debuff == 1)	//1ならデバフ
			{
				if(CheckStatusChangeResistProbability(m_passive_param.debuff_resist))
				{
					//リジスト演出
					int eff_debuff_resist = 332;
					this.SetEffectPlay( eff_debuff_resist, 0.0f, 0.0f, no_time_stop : false );
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	///   ステータス無効再生チェック
	///   無効化された時はtrue
	/// </summary>
	private bool CheckStatusChangeInvalid(StatusChangeData st_data,BtlObject atk_object)
	{
		//状態異常無効
		if(m_st_change_count[(int)STATUS_CHANGE_TYPE.PARALYSIS_INVALID] > 0)
		{
			// Each blocked application consumes one charge through SetStatusChangeCountDown. That
			// call ends the invalidating change when the charges reach 0.
			if(st_data.st_type == STATUS_CHANGE_TYPE.PARALYSIS)
			{
				SetStatusChangeCountDown(STATUS_CHANGE_TYPE.PARALYSIS_INVALID);
				int eff_id = this.SearchStatusChangeHitEffectID(STATUS_CHANGE_TYPE.PARALYSIS_INVALID);
				if(eff_id != 0)
				{
					this.SetEffectPlay( eff_id, 0.0f, 0.0f, no_time_stop : false );
				}

				return true;
			}
			else
			{
				//それ以外はほどこされる
			}
		}

		//毒無効
		if(m_st_change_count[(int)STATUS_CHANGE_TYPE.POISON_INVALID] > 0)
		{
			if(st_data.st_type == STATUS_CHANGE_TYPE.POISON)
			{
				SetStatusChangeCountDown(STATUS_CHANGE_TYPE.POISON_INVALID);
				int eff_id = this.SearchStatusChangeHitEffectID(STATUS_CHANGE_TYPE.POISON_INVALID);
				if(eff_id != 0)
				{
					this.SetEffectPlay( eff_id, 0.0f, 0.0f, no_time_stop : false );
				}
				return true;
			}
			else
			{
				//それ以外はほどこされる
			}
		}

		//デバフ無効
		//バフは無効になるケースはない
		if(m_st_change_count[(int)STATUS_CHANGE_TYPE.DEBUFF_INVALID] > 0)
		{
			if(st_data.buff_debuff == 1)
			{
				SetStatusChangeCountDown(STATUS_CHANGE_TYPE.DEBUFF_INVALID);
				int eff_id = this.SearchStatusChangeHitEffectID(STATUS_CHANGE_TYPE.DEBUFF_INVALID);
				if(eff_id != 0)
				{
					this.SetEffectPlay( eff_id, 0.0f, 0.0f, no_time_stop : false );
				}
				return true;
			}
			else
			{
				//それ以外はほどこされる
			}
		}

		return false;
	}
	//各ステータス個別でカウント管理する
	private void SetStatusChangeCount(StatusChangeData st_data)
	{
		switch( st_data.st_type )
		{
		case STATUS_CHANGE_TYPE.PARALYSIS_INVALID:
		case STATUS_CHANGE_TYPE.POISON_INVALID:
		case STATUS_CHANGE_TYPE.DEBUFF_INVALID:
		case STATUS_CHANGE_TYPE.BARRIER:
		case STATUS_CHANGE_TYPE.COUNTER_VANISH:
			// Charges are overwritten, not added, so applying the same change again refills it to
			// the table count. For example, val 3 blocks three applications.
			m_st_change_count[(int)st_data.st_type] = (int)st_data.val;
			break;
		default:
			break;
		}
	}

	/// <summary>
	///   反撃時の技の設定
	/// </summary>
	private void SetCounterAttackData(StatusChangeData st_data)
	{
		CharaHero self_chara = this as CharaHero;
		if( self_chara != null )
		{
			// Only heroes keep a counter attack. val2 holds the AttackData id used for the
			// counter.
			self_chara.m_counter_attack_data = DataTableManager.GetData<AttackData>(st_data.val2);
		}
	}

	/// <summary>
	///   対象の設定
	/// </summary>
	public virtual void SetAttackTarget( BtlObject tgt_object )
	{
		//なにもしない
	}

	/// <summary>
	///   攻撃者のターゲットを自分のターゲットにする
	/// </summary>
	public void SetTargetChangeMyTgt(BtlObject atk_object)
	{
		// Copies the attacker hero's current target onto this object through the virtual
		// SetAttackTarget, which does nothing in the base class. Non-hero attackers and attackers
		// without a target change nothing.
		CharaHero atk_chara = atk_object as CharaHero;
		if( atk_chara != null )
		{
			if( atk_chara.m_tgt_object != null )
			{
				//砲撃手は強制ターゲットにならない
				bool is_target_change = true;
				// Cannoneer heroes are exempt from having their target overridden.
				CharaHero self_chara = this as CharaHero;
				if( self_chara != null )
				{
					if( self_chara.IsCannoneer() )
					{
						is_target_change = false;
					}
				}
				if( is_target_change )
				{
					SetAttackTarget(atk_chara.m_tgt_object);
				}
			}
		}
	}

	/// <summary>
	/// ステータスチェンジセット
	/// </summary>
	public int SetStatusChange( int st_id, BtlObject atk_object )
	{
		// Returns the slot index the change went into, or -1 when it was resisted, invalidated,
		// was an instant clear, is not allowed on this object, or found no free slot.
		int find_idx = -1;
		int multiple_flag = 0;
		int prev_eff_play_idx = -1;

		StatusChangeData list_data = DataTableManager.GetData<StatusChangeData>(st_id);
		//----------------------------------
		// 無効化、毒・麻痺・バフ・デバフ耐性
		//----------------------------------
		if( this.CheckStatusChangeResist(list_data,atk_object) )
		{
			return -1;
		}
		if( this.CheckStatusChangeInvalid(list_data,atk_object) )
		{
			return -1;
		}

		// Clear changes act at once and never take a slot.
		if(list_data.st_type == STATUS_CHANGE_TYPE.CLEAR_DEBUFF)
		{
			this.ClearStatusChangeBuffDebuff( BUFF_DEBUFF.DEBUFF );
			return -1;
		}
		if(list_data.st_type == STATUS_CHANGE_TYPE.CLEAR_BUFF)
		{
			this.ClearStatusChangeBuffDebuff( BUFF_DEBUFF.BUFF );
			return -1;
		}

	    //ターゲット変化、移動停止、攻撃停止は攻撃オブジェクトのみ設定される
	    //ターゲット変化も移動や攻撃も停止するため、攻撃オブジェクト意外では設定しないように
		if(list_data.st_type == STATUS_CHANGE_TYPE.PROVOKE ||
			list_data.st_type == STATUS_CHANGE_TYPE.TARGET_CHANGE_MY_TGT ||
			list_data.st_type == STATUS_CHANGE_TYPE.AI_STOP ||
			list_data.st_type == STATUS_CHANGE_TYPE.PARALYSIS ||
			list_data.st_type == STATUS_CHANGE_TYPE.PARALYSIS_NOT_GUARD )
		{
			// Movement, target and paralysis changes apply only to objects that IsAttackObject
			// accepts.
			if(IsAttackObject(this)== false)
			{
				return -1;
			}
		}

	    //同じidのステータスチェンジ設定データが
	    //すでにストックにあるか
	    //マルチプルステータスの判定
		if( (list_data.multiple == STATUS_CHANGE_SAME_TYPE.UPDATE) ||
			(list_data.multiple == STATUS_CHANGE_SAME_TYPE.PLUS) )
		{
			// For UPDATE and PLUS, an existing slot with the same id is reused and its timers are
			// refreshed. PLUS also raises plus_count, which ExecStatusChange uses to compound the
			// value. Other same-id rules always take a new slot.
			for(int i = 0;i < BtlDef.STATUS_COUNT_MAX;i ++)
			{
				if( m_status_change[i].id == st_id )
				{
					//同じidがあった。
				    //演出は、最初のデータに対して設定する
					find_idx = i;
					multiple_flag=1;
					//演出設定用、以前のエフェクトストック番号を残しておく
					prev_eff_play_idx = m_status_change[find_idx].eff_play_stock_idx;
					if( list_data.multiple == STATUS_CHANGE_SAME_TYPE.PLUS )
					{
						//演出以外は、重ね掛けでやる
						m_status_change[find_idx].plus_count++;
					}
					break;
				}
			}
		}

		//空いている場所を探す
		if(find_idx == -1)
		{
			for(int i = 0;i < BtlDef.STATUS_COUNT_MAX;i ++)
			{
				if(m_status_change[i].id == 0)
				{
					find_idx = i;
					// A newly claimed slot starts with no stacks.
					m_status_change[i].plus_count = 0;
					break;
				}
			}
		}

		//セット
		if(find_idx != -1)
		{
			// Every field is rewritten, so a refresh also restarts the duration from the full
			// table time and clears the gap and wait progress.
			m_status_change[find_idx].id = st_id;
			m_status_change[find_idx].time = BtlFunc.ChangeFrame2Sec( list_data.time, BtlDef.EXCEL_FRAME_RATE );
			m_status_change[find_idx].gap_time = 0.0f;
			m_status_change[find_idx].eff_play_stock_idx = -1;
			m_status_change[find_idx].wait_time = list_data.wait_time;
			// Start frame used as the tie-break when two target or search changes share a
			// priority.
			m_status_change[find_idx].start_frame = BtlMain.GetBtlMain().m_game_param.GetFrame();

			//追加の時間
			m_status_change[find_idx].atk_object = atk_object;
			// The applier's own buff or debuff time modifier lengthens timed changes. Example: a 5
			// s debuff from an attacker whose DEBUFF_TIME_CHANGE sum is 2 lasts 7 s. Changes with
			// no time and changes without an attacker get no extension.
			if(m_status_change[find_idx].time > 0 && atk_object != null)
			{
				m_status_change[find_idx].time += atk_object.GetBuffDebuffChangeTime( list_data.buff_debuff );
			}

			int eff_play = list_data.eff_play;

			//ステータスの演出が設定されていたら
			if(eff_play != 0)
			{
				//新規の場合のみ、演出開始を設定する。パワーアップの場合は演出開始はしない
				if(multiple_flag == 0)
				{
					//再生時間は現在のステータスを適用させる
					float play_time = BtlFunc.ChangeFrame2Sec(list_data.time,BtlDef.EXCEL_FRAME_RATE);
					// The effect length uses the table duration without the applier's extension.
					// If a same-id effect is reused, SetEffectPlay returns -1 and the slot holds
					// -1.
					m_status_change[find_idx].eff_play_stock_idx = SetEffectPlay( eff_play, 0.0f, 0.0f, no_time_stop : false,is_st_change:true,st_play_time:play_time );

				}
				else
				{
				    //PLUSの場合は最初の設定に任せる
					m_status_change[find_idx].eff_play_stock_idx = prev_eff_play_idx;
					// On refresh, the existing effect is rewound to frame 0 so its visuals restart
					// without spawning a second instance.
					if(prev_eff_play_idx != -1)
					{
						m_eff_play_controller.m_eff_stock[prev_eff_play_idx].frame = 0;	//再生時間を強制的に0に
					}
				}
			}

			//ステータスチェンジのカウントダウン系は強制上書きする
			SetStatusChangeCount( list_data );

			//ステータスデバフを施された連中のパワーを計算する(バフ使用可)
			float coef = 1.0f;
			// Only changes flagged use_coef take the applier's coefficient; others stay at 1.0.
			// The stored coef multiplies the table value in ExecStatusChange.
			if(list_data.use_coef==1 && atk_object!=null)
			{
				coef=atk_object.GetStatusChangeCoef();
			}

			m_status_change[find_idx].coef = coef;

			//KO時、ノックバック時のイベントを作成
			m_status_change[find_idx].eventDefated = GetDefeatEventByStatusChangeData(list_data, coef);
			// The KO and knock-back events come from virtual factories. The base versions return
			// null, so an object without overrides gets no event behaviour from its status
			// changes.
			m_status_change[find_idx].eventKnockBack = GetKnockBackEventByStatusChangeData(list_data, coef);

			//---------------
			// データ受け渡し
			//---------------
			BtlMain.GetBtlMain ().m_sprite_manager.m_status_change_mgr.Set (this,st_id,coef);
			// The UI text request is skipped in test mode, but the sprite manager is notified in
			// every case.
			if(!TestDefine.TEST_MODE){
			BtlUI.Instance.defeatInfo.RequestStatusChangeText(this,st_id,coef);
			}

			//反撃用のデータを取っておく
			if(list_data.st_type == STATUS_CHANGE_TYPE.FULL_COUNTER)
			{
				SetCounterAttackData( list_data );
			}

		}
		else
		{
			// Every slot is full, so the change is logged, a debug break is raised, and -1 is
			// returned.
			BtlFunc.DEBUG_LOG( "ステータス変化をつけられませんでした。 : " + st_id );
			BtlFunc.DEBUG_BREAK();
		}

		return find_idx;
	}

	/// <summary>
	/// 指定したバフ・デバフのステータスチェンジをクリアする
	/// </summary>
	public void ClearStatusChangeBuffDebuff( BUFF_DEBUFF type )
	{
		// Removes every active slot whose buff_debuff flag matches and stops its effect. The
		// per-type arrays drop the change on the next ExecStatusChange rebuild, and
		// m_st_change_count is not touched here.
		for( int i = 0;i < BtlDef.STATUS_COUNT_MAX;i ++ )
		{
			if( m_status_change[i].id != 0 )
			{
				StatusChangeData list_data = DataTableManager.GetData<StatusChangeData>(m_status_change[i].id);
				if(list_data.buff_debuff == (int)type)
				{
					int eff_play_stock_idx = m_status_change[i].eff_play_stock_idx;
					if( eff_play_stock_idx != -1 )
					{
						this.EndEffectPlayIdx(eff_play_stock_idx);
					}

					// Setting id to 0 frees the slot for SetStatusChange.
					m_status_change[i].id = 0;
					m_status_change[i].time = 0.0f;
					m_status_change[i].wait_time = 0.0f;
					m_status_change[i].gap_time = 0.0f;
					m_status_change[i].eff_play_stock_idx = -1;
				}
			}
		}
	}

	/// <summary>
	/// 指定したタイプのステータスチェンジをクリアする
	/// </summary>
	public void EndStatusChangeType( STATUS_CHANGE_TYPE st_type )
	{
		// Ends every slot of the given type, not just the first one.
		for( int i = 0;i < BtlDef.STATUS_COUNT_MAX;i ++ )
		{
			if( m_status_change[i].id != 0 )
			{
				StatusChangeData list_data = DataTableManager.GetData<StatusChangeData>(m_status_change[i].id);	
				if( list_data.st_type == st_type )
				{
					//ステータスの演出情報が存在する場合は停止させる
					
					int eff_play_stock_idx = m_status_change[i].eff_play_stock_idx;
					if( eff_play_stock_idx != -1 )
					{
						this.EndEffectPlayIdx(eff_play_stock_idx);
					}
										
					m_status_change[i].id = 0;
					m_status_change[i].time = 0.0f;
					m_status_change[i].wait_time = 0.0f;
					m_status_change[i].gap_time = 0.0f;
					m_status_change[i].eff_play_stock_idx = -1;
				}
			}
		}

		//カウントダウンする系のステータスチェンジの場合、数値も戻しておく
		if( st_type != STATUS_CHANGE_TYPE.NONE )
		{
			// The charge count for the type is also zeroed, so a countdown type cannot keep
			// blocking after its change ends.
			m_st_change_count[(int)st_type] = 0;
		}
	}

	/// <summary>
	/// 指定したステータスチェンジを解除する
	/// </summary>
	public void EndStatusChange( int idx )
	{
		// Ending one slot zeroes the charge count of its whole type, which also affects any other
		// slot of the same type.
		if( m_status_change[idx].id != 0 )
		{
			StatusChangeData list_data = DataTableManager.GetData<StatusChangeData>(m_status_change[idx].id);

			// The count array is shared per type, not per slot.
			m_st_change_count[(int)list_data.st_type] = 0;

			int eff_play_stock_idx = m_status_change[idx].eff_play_stock_idx;
			if( eff_play_stock_idx != -1 )
			{
				this.EndEffectPlayIdx(eff_play_stock_idx);
			}

			m_status_change[idx].id = 0;
			m_status_change[idx].time = 0.0f;
			m_status_change[idx].wait_time = 0.0f;
			m_status_change[idx].gap_time = 0.0f;
			m_status_change[idx].eff_play_stock_idx = -1;
			m_status_change[idx].eventDefated = null;
		}
	}

	/// <summary>
	/// 全てのステータスチェンジを解除する
	/// </summary>
	public void StatusChangeAllClear()
	{
		// Each slot is ended, then the per-type arrays are reset at once, so getters see neutral
		// values before the next Exec rebuild.
		for( int i = 0;i < BtlDef.STATUS_COUNT_MAX;i ++ )
		{
			EndStatusChange(i);
		}
		
		// Rates go back to 1.0, including the two time-change types, which ExecStatusChange later
		// resets to 0.
		for( int i = 0;i < (int)STATUS_CHANGE_TYPE.MAX;i ++ )
		{
			m_st_change_time[i] = 0.0f;
			m_st_change_rate[i] = 1.0f;
			m_st_change_count[i] = 0;
		}
	}
	/// <summary>
	/// ステータス変化の演出を停止する
	/// </summary>
	public void StopStatusChangeEffect()
	{
		// Stops status visuals by effect table id but leaves every slot, its timers and its stored
		// stock index in place.
		for( int i = 0;i < BtlDef.STATUS_COUNT_MAX;i ++ )
		{
			if( m_status_change[i].id != 0 )
			{
				StatusChangeData list_data = DataTableManager.GetData<StatusChangeData>(m_status_change[i].id);

				int eff_play = list_data.eff_play;

				//ステータスの演出が設定されていたら
				if( eff_play != 0 )
				{
					// Stops by effect table id, so other running effects with the same id stop as
					// well.
					this.EndEffectPlay(eff_play);
				}
			}
		}
	}
	/// <summary>
	/// ガード係数取得
	/// </summary>
	public float GetGuardRate()
	{
		// The passive guard multiplier is combined with the buff rate built from GUARD_UP,
		// GUARD_DOWN and BUFF_VALUE_CUT.
		float res = m_passive_param.add_guard_rate;

		res *= BtlFunc.CalcStatusChangeBuffRate(m_st_change_rate[(int)STATUS_CHANGE_TYPE.GUARD_UP],m_st_change_rate[(int)STATUS_CHANGE_TYPE.GUARD_DOWN],m_st_change_rate[(int)STATUS_CHANGE_TYPE.BUFF_VALUE_CUT]);

		return res;
	}

	/// <summary>
	/// 完全無敵モード
	/// </summary>
	public virtual bool IsMuteki()
	{
		// In the base class, invincibility comes only from the game-end state.
		return BtlMain.GetBtlMain().m_game_param.IsGameEndMuteki();
	}

	/// <summary>
	/// 対象制御
	/// </summary>
	public virtual BTL_TGT_TYPE GetBtlTgtType()
	{
		// A forced target type from an active status change takes precedence over the ANY default.
		if (m_force_tgt_type != BTL_TGT_TYPE.NONE)
		{
			return m_force_tgt_type;
		}

		return BTL_TGT_TYPE.ANY;
	}

	/// <summary>
	/// 索敵制御
	/// </summary>
	public virtual SEARCH_TYPE GetSearchType()
	{
		//通常攻撃の場合
		return SEARCH_TYPE.NEAREST_LINE;
	}

	/// <summary>
	/// 登坂している船を返す
	/// </summary>
	public Ship GetBoardingShip()
	{
		Ship ship = null;
		// Returns null unless both the player and ship indices are set.
		if( m_ship_pl_idx != -1 && m_ship_idx != -1 )
		{
			ship = GetBtlPlayer(m_ship_pl_idx).m_ship[m_ship_idx];
		}
		return ship;
	}

	/// <summary>
	/// ダメージラベルの種類を受け取る
	/// </summary>
	public DAMAGE_LABEL_TYPE GetDamageLabelType( BtlObject atk_obj, BtlObject def_obj, PLAYER_TYPE pl_type, float damage, float guard_rate, float cut_rate, bool is_critical )
	{
		// Label choice runs in order. Negative damage is HEAL. A colour advantage above 1.0 or a
		// critical gives BIG. Any guard or cut below 1.0, or a colour disadvantage below 0.99,
		// gives SMALL. Otherwise the label is NORMAL. For example, damage 50 with colour power 1.0
		// and guard 0.8 from the player side gives SMALL_ATTACK.
		DAMAGE_LABEL_TYPE attack_label_type = DAMAGE_LABEL_TYPE.NORMAL_ATTACK;
		float attack_power = BtlFunc.GetColorAttackPower( atk_obj.GetColorType(), def_obj.GetColorType() );	//アタックカラーパワーを計算する

		// A heal label wins even if the hit was also critical.
		if( damage < 0 )
		{
			//回復
			attack_label_type = DAMAGE_LABEL_TYPE.HEAL;
		}
		else if( (attack_power > 1.0f) || is_critical )
		{
			//敵効果
			if( pl_type == PLAYER_TYPE.PLAYER )
			{
				attack_label_type = DAMAGE_LABEL_TYPE.BIG_ATTACK;
			}
			else
			{
				attack_label_type = DAMAGE_LABEL_TYPE.BIG_DEFENSE;
			}
		}
		else if( (guard_rate < 1.0f) || (cut_rate < 1.0f) || (attack_power < 0.99f) )
		{
			if( pl_type == PLAYER_TYPE.PLAYER )
			{
				attack_label_type = DAMAGE_LABEL_TYPE.SMALL_ATTACK;
			}
			else
			{
				attack_label_type = DAMAGE_LABEL_TYPE.SMALL_DEFENSE;
			}
		}
		else
		{
			if( pl_type == PLAYER_TYPE.PLAYER )
			{
				attack_label_type = DAMAGE_LABEL_TYPE.NORMAL_ATTACK;
			}
			else
			{
				attack_label_type = DAMAGE_LABEL_TYPE.NORMAL_DEFENSE;
			}
		}

		return attack_label_type;
	}

	/// <summary>
	///  バトルオブジェクトがPauseの影響を受けないフラグが立っているかどうか
	/// </summary>
	public bool IsNoTimeStop()
	{
		// Pause immunity needs the flag and also no pending stop-wait frames, so a queued stop
		// still freezes the object.
		if(( m_no_time_stop_type != NO_TIME_STOP_TYPE.NONE ) && (BtlMain.GetBtlMain().m_stop_wait_frame <= 0)) 
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public float GetFrameTime()
	{
		// Logic timers ignore the pause only for ALL, while GetFrameTimeMotion does so for any
		// type other than NONE. A partial type keeps animating during a pause while its timers
		// hold.
		if( m_no_time_stop_type == NO_TIME_STOP_TYPE.ALL )
		{
			return BtlFunc.GetFrameTime(true);
		}
		else
		{
			return BtlFunc.GetFrameTime(false);
		}
	}
	public float GetFrameTimeMotion()
	{
		// Motion time ignores the pause for every type except NONE.
		if( m_no_time_stop_type != NO_TIME_STOP_TYPE.NONE )
		{
			return BtlFunc.GetFrameTime(true);
		}
		else
		{
			return BtlFunc.GetFrameTime(false);
		}
	}

	/// <summary>
	/// スペシャルステータスによるHP変更
	/// </summary>
	public int GetHpSpecialStatus(int init_hp,int max_hp)
	{
		// Debug overrides are checked in order, and later ones win. A player object with both
		// DEBUG_PL_MUTEKI and DEBUG_EN_DEAD_ATK set ends at 0 HP.
		int res = init_hp;
		if((BtlDebugParam.DBGPRM.DEBUG_PL_MUTEKI == true) && (m_pl_idx == (int)PLAYER_TYPE.PLAYER))
		{
			res = max_hp;
		}
		if((BtlDebugParam.DBGPRM.DEBUG_EN_MUTEKI == true) && (m_pl_idx == (int)PLAYER_TYPE.ENEMY))
		{
			res = max_hp;
		}
		if((BtlDebugParam.DBGPRM.DEBUG_PL_DEAD_ATK == true) && (m_pl_idx == (int)PLAYER_TYPE.ENEMY))
		{
			res = 0;
		}
		if((BtlDebugParam.DBGPRM.DEBUG_EN_DEAD_ATK == true) && (m_pl_idx == (int)PLAYER_TYPE.PLAYER))
		{
			res = 0;
		}
		return res;
	}

	/// <summary>
	/// damageがマイナスであったら回復量
	/// </summary>
	public void SetHPDamage( ref int hp, ref int hp_shield, int max_hp, int damage, bool limit_over )
	{
		// Damage drains the shield first. Example: hp 100, shield 30, damage 50 makes the shield
		// -20, so hp becomes 80 and the shield is clamped to 0. A heal of -40 on hp 90 with max
		// 100 and limit_over gives hp 130, adds 30 to the shield, then clamps hp to 100.
		if( damage >= 0 )
		{
			hp_shield = hp_shield - damage;
			if( hp_shield <= 0 )
			{
				// Adding the negative shield balance carries the damage the shield could not
				// absorb over to HP.
				hp = hp + hp_shield;
			}
		}
		else
		{
			hp = hp - damage;

			//上限を超えて回復する場合のみ発動する
			if( limit_over )
			{
				//回復した分シールドを発生させる
				int overHpHeal = hp - max_hp;

				// Only healing beyond max HP becomes shield, and only when limit_over is set.
				if( overHpHeal > 0 )
				{
					hp_shield = hp_shield + overHpHeal;
				}
			}
		}

		//シールドの制限
		int overHealMax = (int)(BaseDataManager.GetDefineData(DefineDataType.LIMIT_OVER_HEAL_MAX));
		// The shield always ends between 0 and the LIMIT_OVER_HEAL_MAX define value.
		hp_shield = BtlFunc.Clampi( hp_shield, 0, overHealMax );

		// HP is clamped before the debug overrides, so those overrides have the final say.
		hp = BtlFunc.Clampi( hp, 0, max_hp );
		hp = GetHpSpecialStatus( hp, max_hp );
	}

	/// <summary>
	/// スキルリロード速度の比率を計算
	/// </summary>
	public float GetSkillReloadRate()
	{
		//※装備による影響分とSTチェンによる影響分を区別化する
		float res = m_passive_param.skill_reload_rate;

		// The passive reload multiplier is combined with the buff rate built from SKILL_RELOAD_UP,
		// SKILL_RELOAD_DOWN and BUFF_VALUE_CUT.
		res *= BtlFunc.CalcStatusChangeBuffRate( m_st_change_rate[(int)STATUS_CHANGE_TYPE.SKILL_RELOAD_UP], m_st_change_rate[(int)STATUS_CHANGE_TYPE.SKILL_RELOAD_DOWN], m_st_change_rate[(int)STATUS_CHANGE_TYPE.BUFF_VALUE_CUT] );

		return res;
	}

	/// <summary>
	/// 攻撃速度の比率を計算
	/// </summary>
	public float GetAttackSpeedRate()
	{
		// Three factors are multiplied: the passive speed rate, the status buff rate, and
		// attack_speed from m_attack_param, which CalcAttackParam sets each frame.
		float res = m_passive_param.add_atk_spd_rate;
		res *= BtlFunc.CalcStatusChangeBuffRate( m_st_change_rate[(int)STATUS_CHANGE_TYPE.ATK_SPD_UP], m_st_change_rate[(int)STATUS_CHANGE_TYPE.ATK_SPD_DOWN], m_st_change_rate[(int)STATUS_CHANGE_TYPE.BUFF_VALUE_CUT]);

		res *= m_attack_param.attack_speed;
		return res;
	}

	/// <summary>
	/// 攻撃範囲の比率を計算
	/// </summary>
	public float GetAttackRangeRate()
	{
		float res = m_passive_param.add_range_rate;

		// Range uses the raw RANGE_CHANGE product and does not go through
		// CalcStatusChangeBuffRate, so BUFF_VALUE_CUT does not reduce it.
		res *= m_st_change_rate[(int)STATUS_CHANGE_TYPE.RANGE_CHANGE];
		return res;
	}

	/// <summary>
	/// 攻撃ヒットの比率を計算
	/// active_skillでの当たり判定等色々変わるため追加(HIT_RANGE_CHANGEはアクティブスキルのあたり判定にも影響がある)
	/// </summary>
	public virtual float GetHitRangeRate(AttackHitData hit_data)
	{
		// The data-specific overloads ignore their argument and use the non-active-skill path.
		// Overrides can make the result depend on the hit, fly or attack data.
		return GetHitRangeRate(false);
	}
	public virtual float GetHitRangeRate(AttackFlyData fly_data)
	{
		return GetHitRangeRate(false);
	}
	public virtual float GetHitRangeRate(AttackData attack_data)
	{
		return GetHitRangeRate(false);
	}
	public virtual float GetHitRangeRate(bool active_skill)
	{
		// Passive hit-range multiplier times the HIT_RANGE_CHANGE product. In the base class,
		// active_skill does not change the result.
		float res = m_passive_param.add_hit_range_rate;
		res *= m_st_change_rate[(int)STATUS_CHANGE_TYPE.HIT_RANGE_CHANGE];
		return res;
	}

	/// <summary>
	/// 回復連鎖の計算
	/// </summary>
	public float GetChainKaihukuRate()
	{
		float add = m_passive_param.chain_kaihuku;
		return add;
	}

	/// <summary>
	/// 戦艦保護率計算
	/// </summary>
	public float GetShipProtectRate()
	{
		float add = m_passive_param.ship_protect_rate;
		return add;
	}

	/// <summary>
	/// カウントダウン系ステータスチェンジのカウントを減らす
	/// </summary>
	public void SetStatusChangeCountDown(STATUS_CHANGE_TYPE type)
	{
		// A count of zero or less is left untouched. When the last charge is used, every change of
		// that type is ended.
		int count = m_st_change_count[(int)type];
		if( count > 0 )
		{
			count--;
			m_st_change_count[(int)type] = count;
			if( count <= 0 )
			{
				EndStatusChangeType(type);
			}
		}
	}

	/// <summary>
	/// 指定したステータスチェンジのヒットエフェクトIDを取得する
	/// </summary>
	public int SearchStatusChangeHitEffectID( STATUS_CHANGE_TYPE type )
	{
		// Uses the first active slot of the type and returns its eff_play_2 effect id, or 0 when
		// there is none. Callers skip playing an effect on 0.
		int st_change_id = SearchStatusChangeType(type);
		if( st_change_id != -1 )
		{
			if( m_status_change[st_change_id].id != 0 )
			{
				var status_effect_data  = DataTableManager.GetData<StatusChangeData>(m_status_change[st_change_id].id);
				if(status_effect_data != null){
					if(status_effect_data.eff_play_2 != 0 )
					{
						return status_effect_data.eff_play_2;
					}
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// 戦艦攻撃力比率取得
	/// </summary>
	public float GetShipAttackRate()
	{
		float res = m_passive_param.add_ship_atk_rate;

		// Ship attack combines the passive ship rate with the HOUGEKI_TEC rates; the speed variant
		// below does the same with the SOUTEN_TEC rates.
		res *= BtlFunc.CalcStatusChangeBuffRate( m_st_change_rate[(int)STATUS_CHANGE_TYPE.HOUGEKI_TEC_UP], m_st_change_rate[(int)STATUS_CHANGE_TYPE.HOUGEKI_TEC_DOWN], m_st_change_rate[(int)STATUS_CHANGE_TYPE.BUFF_VALUE_CUT]);
		return res;
	}

	/// <summary>
	/// 戦艦攻撃速度比率取得
	/// </summary>
	public float GetShipAttackSpeedRate()
	{
		float res = m_passive_param.add_ship_atk_spd_rate;

		res *= BtlFunc.CalcStatusChangeBuffRate( m_st_change_rate[(int)STATUS_CHANGE_TYPE.SOUTEN_TEC_UP], m_st_change_rate[(int)STATUS_CHANGE_TYPE.SOUTEN_TEC_DOWN], m_st_change_rate[(int)STATUS_CHANGE_TYPE.BUFF_VALUE_CUT] );
		return res;
	}

	/// <summary>
	/// パッシブスキル確率取得
	/// </summary>
	public float GetPassiveSkillProbRate()
	{
		float res = m_st_change_rate[(int)STATUS_CHANGE_TYPE.PASSIVE_PROB_CHANGE];
		return res;
	}

	/// <summary>
	/// ノックバック無しかどうか
	/// </summary>
	public virtual bool IsKnockBackOff()
	{
		// The exact comparison with 1.0 works because ExecStatusChange writes only 0 or 1.0 into
		// the time array.
		if( m_passive_param.knock_back_off || (m_st_change_time[(int)STATUS_CHANGE_TYPE.KNOCK_BACK_OFF] == 1.0f) )
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	//ノックバックの再生が強制でかかるかどうか
	public bool IsForceKnockBack()
	{
		return m_passive_param.force_knock_back   
			|| (m_st_change_time[(int)STATUS_CHANGE_TYPE.FORCE_KNOCK_BACK] == 1.0f) ;

	}

	/// <summary>
	/// 相手のデバフ、バフ時間を計算
	/// </summary>
	public float GetBuffDebuffChangeTime( int buff_debuff )
	{
		// Any value other than BUFF is treated as a debuff.
		if( buff_debuff == (int)BUFF_DEBUFF.BUFF )
		{
			return m_st_change_rate[(int)STATUS_CHANGE_TYPE.BUFF_TIME_CHANGE];
		}
		else
		{
			return m_st_change_rate[(int)STATUS_CHANGE_TYPE.DEBUFF_TIME_CHANGE];
		}
	}

	/// <summary>
	/// スキルタスク表示を一定時間表示させてアクティブスキルのキャラの向きを調整したいので
	/// 先にアクティブスキルのキャラの向きを取得しておく
	/// </summary>
	/// <returns>BtlObject</returns>
	/// <param name="skill_data">Skill data.</param>
	/// <param name="attack_id">Attack identifier.</param>
	/// <param name="skill_range_type">Skill range type.</param>
	/// <param name="base_tgt_object">Base tgt object.</param>
	/// <param name="recalc">If set to <c>true</c> recalc.</param>
	public BtlObject CalcSkillAttackRange( ClHeroSkillData skill_data, int attack_id, SKILL_ATTACK_RANGE_TYPE skill_range_type, BtlObject base_tgt_object, TargetGetData tgt_get_data, bool recalc, bool condition_ok )
	{
		//Xマーク、ターゲットレンジ、ターゲットマーク、オブジェクトの色変え初期化
	    if(skill_data == null)
	    {
	        // Rebuilds the skill preview from scratch: clears old marks, adjusts the search
	        // ranges, picks a target and facing, finds every object the skill would hit, then
	        // shows range and target cursors. It returns the chosen target, or null when skill
	        // data or attack id is missing.
	        return null;
	    }
	    if(attack_id == 0)
	    {
	        return null;
	    }
		// Old marks and skill objects are cleared first, so a recalculation never leaves stale
		// cursors.
		BtlMain.GetBtlMain().m_sprite_manager.ResetSkillTargetMark();

		//初期化
		BtlMain.GetBtlMain().m_skill_manager.ClearSkillObject();
		BtlMain.GetBtlMain().m_skill_manager.ClearSkillTgtObject();

		AttackData attack_data = DataTableManager.GetData<AttackData>(attack_id);

		//自分の攻撃の情報
		Vector3 my_pos = this.GetPosition();
		float my_rot_y = this.GetSkillRotY();
		float range_radius = tgt_get_data.search_range_out;
		float range_h_min = tgt_get_data.search_h_min;
		float range_h_max = tgt_get_data.search_h_max;

		//スキル用のキャラが回転するスキルかどうか
		bool is_skill_no_rot = !CharaSkillController.IsRotSkillOK(skill_data,attack_data);

		//スキルの当たり判定に必要な情報取得
		//ターゲットレンジを取る
		float attack_range = range_radius;
		// The adjusted ranges are written back into tgt_get_data, so the target search below and
		// the later searches read the skill's own range.
		CalcSkillAttackTargetRangeRadius( ref attack_range, ref range_h_min, ref range_h_max, skill_range_type, attack_data );
		tgt_get_data.search_range_out = attack_range;
		tgt_get_data.search_h_min = range_h_min;
		tgt_get_data.search_h_max = range_h_max;

		//攻撃対象の仮カーソルのオブジェクト取得
		BtlObject tgt_object = CalcAttackTargetCursorObject( attack_data, this, my_pos,tgt_get_data, base_tgt_object );
		if(tgt_object != null)
		{
			// Facing turns toward the target when the character does not rotate for the skill, or
			// on the first calculation. A recalculation of a rotating skill keeps the current
			// facing.
			if(is_skill_no_rot == true || recalc == false )
			{
				my_rot_y = BtlFunc.CalcTargetAngleXZ( tgt_object.GetPosition(), my_pos );	//タゲ角度
			}
		}

		// The preview centre depends on the range type and on the first hit entry. The hit radius
		// then comes from CalcSkillAttackHitRangeRadius, and both are used for the object search
		// and the cursor display.
		Vector3 center_pos = GetSkillAttackRangeCenterPos( tgt_object, skill_range_type, attack_data, my_pos, my_rot_y );

		//ヒットレンジを取る
		float hit_range = CalcSkillAttackHitRangeRadius( skill_range_type, attack_data, attack_range );

		//ヒットレンジ内の対象を取る
		BtlObject[] tgt_obj_list = SearchAttackRangeBtlObject( ref tgt_object, skill_data, tgt_get_data, attack_data, center_pos, my_rot_y, hit_range, condition_ok );

		//アタック対象を決めて範囲を求めるのであれば、攻撃対象のカーソルを表示する
		ShowSkillAttackRangeCursor( skill_range_type, tgt_object, attack_data, center_pos, my_rot_y, hit_range, recalc, is_skill_no_rot );

		//ターゲットオブジェクトの取得、カーソル設定
		ShowSkillAttackCursor( tgt_obj_list );

		return tgt_object;
	}

	/// <summary>
	/// 攻撃対象のカーソルを決める
	/// </summary>
	public BtlObject CalcAttackTargetCursorObject( AttackData attack_data, BtlObject my_obj, Vector3 pos, TargetGetData tgt_get_data, BtlObject tgt_object )
	{
		// For fly attacks, the first fly entry with any reachable target decides the result. If
		// fly entries exist but none finds a target, null is returned even when a base target was
		// given.
		bool fly_attack = false;

	    //飛び道具の対象一覧作成
		for( int i = 0;i < BtlDef.ATTACK_FLY_ONE_MAX;i ++ )
		{
			if( attack_data.fly[i] != 0 )
			{
				fly_attack = true;

				AttackFlyData fly_data = DataTableManager.GetData<AttackFlyData>(attack_data.fly[i]);

				//飛び道具の対象一覧を取る
				BtlObject[] tgt_obj_list = BtlTargetSearch.GetFlyTargetObject( fly_data, my_obj, pos, tgt_get_data, tgt_object );
				// Only the first object of the first productive fly entry is used.
				if( tgt_obj_list.Length > 0 )
				{
					return tgt_obj_list[0];
				}
			}
		}

	    //スキルに飛び道具がない場合は
	    //攻撃対象がいれば、攻撃対象に放つ
		if( !fly_attack )
		{
			if( tgt_object != null )
			{
				// Without fly entries, the given target is kept only if it lies within the search
				// radius and height band, widened by the active-skill hit range.
				if( BtlFunc.CalcAttackColiCircle( tgt_get_data.search_range_out, tgt_get_data.search_h_min, tgt_get_data.search_h_max, my_obj.GetPosition(), tgt_object.GetPosition(), tgt_object.GetRadius(), GetHitRangeRate(active_skill:true) ) )
				{
					return tgt_object;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// スキル攻撃範囲の範囲表示座標を取る
	/// </summary>
	public static Vector3 GetSkillAttackRangeCenterPos( BtlObject tgt_object, SKILL_ATTACK_RANGE_TYPE type, AttackData attack_data, Vector3 my_pos, float rot_y )
	{
		// Without a hit entry the preview is centred on the object itself.
		Vector3 pos = my_pos;	//自分の位置

		if( attack_data.hit[0] != 0 )
		{
			AttackHitData atk_hit_data = DataTableManager.GetData<AttackHitData>(attack_data.hit[0]);
			AttackFlyData fly_data = null;
			if( attack_data.fly[0] != 0 )
			{
				fly_data = DataTableManager.GetData<AttackFlyData>(attack_data.fly[0]);
			}
			//HERO_POS ヒーローの場所もあり得る
			if( type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_HERO_POS || type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_GRAD_HERO_POS )
			{
				//表示上はヒーローに設定する仕様のため
				//Flyデータをキャンセル
				fly_data = null;
			}
			pos = BtlFunc.CalcSkillDrawPosition( tgt_object, type, atk_hit_data, my_pos, rot_y, fly_data );
		}

		return pos;
	}
	/// <summary>
	/// スキル攻撃範囲の当たり判定範囲を取る
	/// </summary>
	float GetSkillAttackRangeHitRange( AttackData attack_data )
	{
		// The preview hit radius is the first hit entry's radius times the current hit-range rate,
		// or 0 when there is no hit entry.
		float hit_range = 0.0f;
		if( attack_data.hit[0] != 0 )
		{
			AttackHitData hit_data = DataTableManager.GetData<AttackHitData>(attack_data.hit[0]);
			hit_range = hit_data.radius * GetHitRangeRate(hit_data:hit_data);
		}
		return hit_range;
	}

	/// <summary>
	/// 攻撃対象に選べる範囲を取る
	/// </summary>
	public void CalcSkillAttackTargetRangeRadius( ref float attack_range, ref float range_h_min, ref float range_h_max, SKILL_ATTACK_RANGE_TYPE type, AttackData attack_data )
	{
		//ヒット系は当たり判定+補正値を使う
		float hit_range = GetSkillAttackRangeHitRange( attack_data );
		// Hit types replace the range with the hit radius. Range types take values from the first
		// fly entry only when one exists, otherwise they keep the inputs. Any other type stops a
		// debug build and leaves the inputs unchanged.
		if( BtlFunc.IsSkillAttackRangeTypeHit(type) )
		{
			attack_range = hit_range;
		}
		else if( BtlFunc.IsSkillAttackRangeTypeRange(type) )
		{
			//範囲系の場合、飛び道具系の攻撃範囲を取る
			AttackFlyData fly_data;
			bool res_fly = IsFlyAttack( out fly_data, attack_data );
			if( res_fly )
			{
				GetFlyRange( ref attack_range, ref range_h_min, ref range_h_max, fly_data );
			}
		}
		else
		{
			BtlFunc.DEBUG_BREAK();
		}
	}

	/// <summary>
	/// 攻撃判定範囲を取る
	/// </summary>
	public float CalcSkillAttackHitRangeRadius( SKILL_ATTACK_RANGE_TYPE type, AttackData attack_data, float target_range )
	{
		// Only CIRCLE_RANGE_TARGET switches to the explosion attack's hit radius. Other types, and
		// fly entries without an explosion, keep target_range.
		float hit_range = target_range;
		if( type == SKILL_ATTACK_RANGE_TYPE.CIRCLE_RANGE_TARGET )
		{
			AttackFlyData fly_data;
			bool res_fly = IsFlyAttack( out fly_data, attack_data );
			if( res_fly )
			{
				AttackData bom_attack_data = GetFlyBomAttackData( fly_data );
				if( bom_attack_data != null )
				{
					hit_range = GetSkillAttackRangeHitRange(bom_attack_data);
				}
			}
		}

		return hit_range;
	}

	/// <summary>
	/// レイアウトタグの種類によって、ターゲットライン終点位置を決める
	/// </summary>
	public Vector3 CalcRangeLineEndPos( BtlObject tgt_object, AttackFlyData fly_data, Vector3 my_pos, float my_rot_y )
	{
		// With a target, the line ends at the target's position. Without one, it ends at the fly
		// distance ahead along my_rot_y, with y left at 0.
		Vector3 pos = Vector3.zero;

		if( tgt_object != null )
		{
			pos = tgt_object.GetPosition();
		}
		else {
			// Fallback length used when there is no fly data.
			float dist = 50.0f;
			if(fly_data != null)
			{
				dist = FlyObject.GetFlyingDistance( fly_data );
			}
			var offset = BtlFunc.CalcOffsetXZ( my_rot_y, dist );
			pos.x += (my_pos.x + offset.z);
			pos.z += (my_pos.z + offset.x);
		}
		return pos;
	}

	/// <summary>
	/// 攻撃対象に選べるかどうか探して、攻撃対象に応じてカーソルを決める
	/// </summary>
	public void ShowSkillAttackRangeCursor( SKILL_ATTACK_RANGE_TYPE type, BtlObject tgt_object, AttackData attack_data, Vector3 center_pos, float rot_y, float range, bool recalc, bool no_rot_skill )
	{
		//何もなかった場合
		if( (type == SKILL_ATTACK_RANGE_TYPE.NONE_HIT) || (type == SKILL_ATTACK_RANGE_TYPE.NONE_RANGE) ) {
		}
		//常に自分を中心に表示する場合
		else if( (type == SKILL_ATTACK_RANGE_TYPE.CIRCLE_HIT) || (type == SKILL_ATTACK_RANGE_TYPE.CIRCLE_RANGE) )
		{
			// The circle is drawn around the given centre, and no_rot_skill is inverted into the
			// rotation flag passed to the range pool.
			SkillAttackRangePool.ShowSkillAttackRangeCircle( center_pos, rot_y, range, 0.0f, !no_rot_skill );
		}
		//攻撃対象を中心に常に表示する場合
		else if( (type == SKILL_ATTACK_RANGE_TYPE.CIRCLE_HIT_TARGET) || (type == SKILL_ATTACK_RANGE_TYPE.CIRCLE_RANGE_TARGET) )
		{
			// Target-centred circles are shown only when a target exists.
			if( tgt_object != null )
			{
				SkillAttackRangePool.ShowSkillAttackRangeCircle( tgt_object.GetPosition(), rot_y, range, 0.0f, !no_rot_skill );
			}
		}
		//直線攻撃
		else if( (type == SKILL_ATTACK_RANGE_TYPE.LINE_HIT) || (type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_XZ) 
		         || (type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE) || (type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_GRAD_XZ) 
		         || (type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_GRAD) || (type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_HERO_POS) || (type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_GRAD_HERO_POS) )
		{
			AttackFlyData fly_data;
			// fly_data may come back null, and CalcRangeLineEndPos then falls back to its default
			// length.
			IsFlyAttack( out fly_data, attack_data );

			//レイアウトタグの種類によって、ターゲットライン終点位置を決める
			Vector3 work_pos = CalcRangeLineEndPos(tgt_object, fly_data, center_pos, rot_y);

			float new_rot_y = BtlFunc.CalcTargetAngleXZ( work_pos, center_pos );
			Vector3 pos_diff = center_pos - work_pos;
			pos_diff.y = 0;
			
			//直線の長さを計算(X,Z)
			float line_dist = pos_diff.magnitude;

			float rot_x = CalcLineFlyRotX( type, tgt_object, fly_data, center_pos, rot_y );
			//タゲ角度を取る
			if( recalc )
			{
				// On recalculation the caller's rotation is kept instead of the angle toward the
				// end point.
				new_rot_y = rot_y;
			}

			if( (type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_XZ) || (type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE) 
			    || (type == SKILL_ATTACK_RANGE_TYPE.LINE_HIT || (type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_HERO_POS)) )
			{
				// Plain line types use the measured horizontal distance to the end point, while
				// gradient types always draw the full flying distance of the fly data.
				SkillAttackRangePool.ShowSkillAttackRangeStraight( center_pos, rot_x, new_rot_y, line_dist, !no_rot_skill );
			}
			else
			{
				float dist = FlyObject.GetFlyingDistance( fly_data );
				SkillAttackRangePool.ShowSkillAttackRangeStraightGrad( center_pos, rot_x, new_rot_y, dist, !no_rot_skill );
			}
		}
		else
		{
			BtlFunc.DEBUG_BREAK();
		}
	}

	/// <summary>
	/// タイプに応じてX軸回転値計算
	/// </summary>
	private float CalcLineFlyRotX( SKILL_ATTACK_RANGE_TYPE type, BtlObject tgt_object, AttackFlyData fly_data, Vector3 center_pos, float rot_y )
	{
		// Pitch toward the line's end point in degrees. Example: an end point 2 units above the
		// centre at 10 units horizontal gives atan2(-2, 10), about -11.3 degrees.
		Vector3 pos = CalcRangeLineEndPos(tgt_object, fly_data, center_pos, rot_y);

		//高さ方向の差を取る
		float delta_z = pos.y - center_pos.y;
		
		//直線の長さを計算(X,Z)
		Vector3 rel = pos - center_pos;
		rel.y = 0;
		float line_dist = rel.magnitude;

		//直線の長さが短い場合、計算誤差が出るので、
		//回転補正は行わないようにする
		//回転補正
		float rot_x = 0.0f;
		// Very short lines skip the pitch, and the XZ variants always keep it at 0.
		if( line_dist >= BtlDef.FLY_MIN_ROT_X_RANGE )
		{
			if( (type == SKILL_ATTACK_RANGE_TYPE.LINE_HIT) || (type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE) 
			    || (type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_GRAD) || (type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_HERO_POS) || (type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_GRAD_HERO_POS ))
			{
				// The height difference is negated before atan2, so a target higher than the
				// centre gives a negative angle.
				rot_x = BtlFunc.RADtoDEG( BtlFunc.BtlATan2( -delta_z, line_dist ) );
			}
			else
			{
				//回転補正はナシにする
				rot_x = 0.0f;
			}
		}

		return rot_x;
	}


	/// <summary>
	/// 攻撃対象に選べるかどうか探して、攻撃対象に応じてカーソルを決める
	/// </summary>
	public void ShowSkillAttackCursor( BtlObject[] tgt_obj_list )
	{
		//攻撃対象のカーソルを表示する
		for( int i = 0;i < tgt_obj_list.Length;i ++ )
		{
			// Null entries are skipped. Each target gets a mark, joins the skill camera, and is
			// registered so that its target mark position is corrected under that camera.
			if(tgt_obj_list[i] != null)
			{
				BtlMain.GetBtlMain().m_sprite_manager.SetSkillTargetMark( tgt_obj_list[i].gameObject );
				BtlMain.GetBtlMain().m_skill_manager.AddSkillCameraObject( tgt_obj_list[i].gameObject );	//スキルカメラに移す
				BtlMain.GetBtlMain().m_skill_manager.AddSkillTgtBtlObject( tgt_obj_list[i] ); //ターゲットマークの位置補正をスキルカメラでやるように
				BtlMain.GetBtlMain().m_sprite_manager.SetConditionTargetMarkSkillCamera( tgt_obj_list[i].gameObject );
			}
		}
	}

	/// <summary>
	/// 渡されたオブジェクトがリストになければ追加する
	/// </summary>
	void AddBtlObjectList(System.Collections.Generic.List<BtlObject> obj_list, BtlObject obj)
	{
	    // Duplicates are filtered by Contains, a linear scan. Null is not filtered, so a null
	    // target can enter the list once, and ShowSkillAttackCursor skips it.
	    if(obj_list.Contains(obj) == false)
	    {
	        obj_list.Add(obj);
	    }
	}

	/// <summary>
	/// 攻撃対象に選べるかどうか探して、攻撃対象に応じてカーソルを決める
	/// </summary>
	public BtlObject[] SearchAttackRangeBtlObject( ref BtlObject tgt_object, ClHeroSkillData skill_data, TargetGetData tgt_get_data, AttackData attack_data, Vector3 center_pos, float rot_y, float attack_range, bool condition_ok )
	{
		// The scratch list is cleared so that results from earlier previews do not leak in.
		m_work_btl_object_list.Clear();
		int sub_skill_count = 0;
		SearchAttackRangeBtlObjectCore(ref sub_skill_count, ref m_work_btl_object_list, ref tgt_object, skill_data, tgt_get_data,attack_data, center_pos, rot_y, attack_range, condition_ok);
		return m_work_btl_object_list.ToArray();
	}

	private void SearchAttackRangeBtlObjectCore(ref int sub_skill_count, ref System.Collections.Generic.List<BtlObject> btl_object_list, ref BtlObject tgt_object, ClHeroSkillData skill_data, TargetGetData tgt_get_data, AttackData attack_data, Vector3 center_pos, float rot_y, float attack_range, bool condition_ok)
	{
		// Null skill data ends the search, which also stops the sub-skill recursion.
		if( skill_data == null )
		{
			return;
		}

		AttackFlyData fly_data;

	    //全方位攻撃に応じて対象を返す (飛び道具ビームの場合)
	    bool random_fly = IsRandomAttackFly( out fly_data, attack_data );

		//スキルに飛び道具は設定されているが
		//レイアウトには設定されていないケースがありえる
		bool fly_attack = IsFlyAttack( out fly_data, attack_data );

		//全方向攻撃かどうか
		bool fly_attack_all = IsFlyAttackAll( fly_data );

	    //貫通飛び道具かどうかを調べる
		bool is_pierce = FlyObject.IsPierceFly( fly_data );

	    //砲撃飛び道具どうかを調べる
		bool is_houbutu = FlyObject.IsHoubutuFly( fly_data );

		//スキル用のキャラが回転するスキルかどうかとかの判定
		bool is_skill_no_rot = !CharaSkillController.IsRotSkillOK(skill_data,attack_data);

	    bool skip_timing_check = true;

		// Returns m_index only for a character using AREA_TARGET_EXCEPT_MYSELF; otherwise -1,
		// which excludes no one.
		int except_chara_idx = GetExceptCharaIdx( attack_data.atk_tgt );

	    //スキル攻撃対象を決める
		for( int all_hit_i = 0;all_hit_i < BtlDef.ATTACK_HIT_ONE_MAX;all_hit_i ++ )
		{
			if( attack_data.hit[all_hit_i] != 0 )
			{
				//ヒットテーブル
				AttackHitData hit_data = DataTableManager.GetData<AttackHitData>(attack_data.hit[all_hit_i]);

				// Runs once per player slot for each hit entry. Most branches ignore the player,
				// and AddBtlObjectList keeps their results from repeating.
				for( int player_i = 0;player_i < BtlDef.PLAYER_MAX;player_i ++ )
				{
					BtlPlayer player = GetBtlPlayer(player_i);
					// Branch priority: all-direction fly, random fly, shelling, piercing,
					// non-rotating skill, ordinary fly, then the area or target default.
					if( fly_attack_all )
					{
						btl_object_list.AddRange(BtlTargetSearch.GetFlyTargetObject( fly_data, this, center_pos, tgt_get_data, tgt_object ));
					}
					else if( random_fly )
					{
						SearchAttackRangeBtlObject_random( btl_object_list, player, attack_data, hit_data, center_pos, attack_range, tgt_get_data, except_chara_idx );
					}
					else if(is_houbutu == true && skip_timing_check == true)
					{
						SearchAttackRangeBtlObject_houbutu( ref tgt_object, skill_data, btl_object_list, player, attack_data, hit_data, fly_data, tgt_get_data, center_pos, rot_y, except_chara_idx );
					}
					else if( is_pierce )
					{
						//貫通飛び道具は飛ばすだけ
						SearchAttackRangeBtlObject_pierce( ref tgt_object, skill_data, btl_object_list, player, attack_data, hit_data, fly_data, tgt_get_data, center_pos, rot_y, except_chara_idx );
					}
					//スキル用のキャラが回転するスキルでない場合、射程範囲内に対象がいる場合はキャラがあたるリストに追加する
					else if( is_skill_no_rot )
					{
						SearchAttackRangeBtlObject_sub( btl_object_list, player, attack_data, hit_data, fly_data, tgt_object, center_pos, except_chara_idx );
					}
					else if( fly_attack )
					{
						//通常飛ばすもの
						SearchAttackRangeBtlObject_fly( ref tgt_object, skill_data, btl_object_list, player, attack_data, hit_data, fly_data, tgt_get_data, center_pos, rot_y, except_chara_idx );
					}
					else
					{
						//それ以外
						SearchAttackRangeBtlObject_sub( btl_object_list, player, attack_data, hit_data, fly_data, tgt_object, center_pos, except_chara_idx );
					}
				}//パネルループ終わり
			}
		}

		// Chained sub skills are searched recursively with the same centre, facing and range, and
		// sub_skill_count is shared by reference. Starting from 0, at most five sub skills are
		// added after the original before the warning stops the chain.
		if(skill_data.sub_skill_id != 0){ //続けざまにスキルなら続けざまに発動する
			if(sub_skill_count < 5){	//5回以上はない
                ClHeroSkillData sub_skill_data = DataTableManager.GetData<ClHeroSkillData>(skill_data.sub_skill_id);
                // The sub skill's attack id depends on condition_ok, matching the choice made when
                // the skill is used.
                int sub_attack_id = CharaSkillController.GetSkillAttackID(sub_skill_data, true, condition_ok);
                AttackData sub_attack_data = DataTableManager.GetData<AttackData>(sub_attack_id);
				sub_skill_count++;
                SearchAttackRangeBtlObjectCore(ref sub_skill_count, ref btl_object_list, ref tgt_object, sub_skill_data, tgt_get_data, sub_attack_data, center_pos, rot_y, attack_range, condition_ok);
			}else{
				BtlFunc.DEBUG_WARNING( "サブスキルの数が最大を超えています。" );
				return ;
			}
		}
	}

	/// <summary>
	/// スキル攻撃範囲に応じて、対象を返す(すべての位置情報のタイプ兼用
	/// </summary>
    public void SearchAttackRangeBtlObject_sub( System.Collections.Generic.List<BtlObject> obj_list, BtlPlayer player, AttackData attack_data, AttackHitData hit_data, AttackFlyData fly_data, BtlObject tgt_object, Vector3 center_pos, int except_chara_idx )
	{
		// The branch is chosen in order: a hit aimed at the user adds this object, TARGET adds the
		// given target, plain AREA kinds add every object found in the area, and the AREA_MIN and
		// AREA_MAX kinds add one chosen object.
		if( hit_data.hit_target == HIT_TGT.MYSELF )
		{
			AddBtlObjectList(obj_list, this);
		}
		else if( attack_data.atk_tgt == ATK_TGT.TARGET )
		{
			AddBtlObjectList(obj_list, tgt_object);
		}
		else if( (attack_data.atk_tgt == ATK_TGT.AREA) || (attack_data.atk_tgt == ATK_TGT.AREA_TARGET) || (attack_data.atk_tgt == ATK_TGT.AREA_TARGET_EXCEPT_MYSELF) )
		{
			float hit_rate = GetHitRangeRate(hit_data:hit_data);

			//エリア内の対象を取る
			BtlObject[] tgt_obj_list = BtlTargetSearch.SearchHitBtlObject( this, attack_data, hit_data, center_pos, hit_rate, except_chara_idx );
			for(int i = 0; i < tgt_obj_list.Length; i ++)
			{
				if( tgt_obj_list[i] != null )
				{
					AddBtlObjectList(obj_list, tgt_obj_list[i]);
				}
			}
		}
		//エリア内で条件に合う対象を1体加える
		else if( (attack_data.atk_tgt == ATK_TGT.AREA_MIN_HP) || (attack_data.atk_tgt == ATK_TGT.AREA_MAX_HP) || (attack_data.atk_tgt == ATK_TGT.AREA_MAX_ATK) || (attack_data.atk_tgt == ATK_TGT.AREA_MIN_ATK) || (attack_data.atk_tgt == ATK_TGT.AREA_MIN_DISTANCE) || (attack_data.atk_tgt == ATK_TGT.AREA_MAX_DISTANCE) )
		{
			float hit_rate = GetHitRangeRate(hit_data:hit_data);

			BtlObject target = BtlTargetSearch.SearchHitBtlObjectAreaTarget( this, attack_data, hit_data, center_pos, hit_rate, except_chara_idx );
			AddBtlObjectList(obj_list, target);
		}
		else
		{
			BtlFunc.DEBUG_BREAK();
		}
	}
	/// <summary>
	/// スキル攻撃範囲に応じて、対象を返す(全方位かつAREA_TARGET)場合など
	/// </summary>
	public void SearchAttackRangeBtlObject_random( System.Collections.Generic.List<BtlObject> obj_list, BtlPlayer player, AttackData attack_data, AttackHitData hit_data, Vector3 center_pos, float attack_range, TargetGetData tgt_get_data, int except_chara_idx )
	{
		//全方位攻撃に応じて、対象を返す
		//射程と遠い距離で条件に合う敵を見つける
		{
			// Collects objects between the inner search radius and attack_range within the height
			// band, centred on center_pos.
			BtlObject[] tgt_obj_list = BtlTargetSearch.SearchHitBtlObjectRange( this, attack_data, hit_data, attack_range, tgt_get_data.search_range_in, tgt_get_data.search_h_min, tgt_get_data.search_h_max, center_pos, except_chara_idx );
			for(int i = 0;i < tgt_obj_list.Length;i ++ )
			{
				if( tgt_obj_list[i] != null )
				{
					AddBtlObjectList(obj_list, tgt_obj_list[i]);
				}
			}
		}
	}

	/// <summary>
	/// 貫通飛び道具の進路上にある対象を返す（スキル発動時の
	/// </summary>
	public void SearchAttackRangeBtlObject_pierce( ref BtlObject tgt_object, ClHeroSkillData skill_data, System.Collections.Generic.List<BtlObject> obj_list, BtlPlayer player, AttackData attack_data, AttackHitData hit_data, AttackFlyData fly_data, TargetGetData tgt_get_data, Vector3 center_pos, float rot_y, int except_chara_idx )
	{
		// A piercing projectile is searched in two passes. First a flat capsule finds the farthest
		// object. The capsule is then tilted toward that object and searched again, and every
		// object in it is added.
		float fly_range = FlyObject.GetFlyingDistance( fly_data );
		float hitrange = hit_data.radius * GetHitRangeRate(hit_data:hit_data);
		
	    //ターゲットに向かう角度を求める
		float rot_x = rot_y;
		
		//計算用のもので反映対象はrot_XYのため
		float calc_rot_x = 0.0f;
		
		//カプセル形状のためのパラメータ
		Vector3 center_small_pos = BtlFunc.CalcCapsulePos( center_pos, calc_rot_x, rot_x, fly_range / 2.0f );
		
		//水平面上のカプセルで対象を探す
		BtlObject[] work_tgt_obj_list = BtlTargetSearch.SearchHitBtlObjectPierceXZ( this, attack_data, hit_data, center_pos, fly_range, center_small_pos, hitrange, calc_rot_x, rot_x, tgt_get_data.search_h_min, tgt_get_data.search_h_max, except_chara_idx );
		
	    //一番遠い対象を取る
		tgt_object = BtlTargetSearch.SearchHitBtlObjectAreaTargetMaxDistance( center_pos, work_tgt_obj_list );
		
		//遠くの対象を見つけられなかった場合、Y回転による位置補正はやめる
		if(tgt_object != null)
		{
			//カプセル攻撃にタゲ位置を決める
			//タゲ位置は遠ければ遠いほど、y位置補正は必要になる
			calc_rot_x = CalcLineFlyRotX( skill_data.skill_range_type, tgt_object, fly_data, center_pos, rot_y );
		}
		
		//ターゲットに向かう位置を求める
		Vector3 small_center_pos = center_pos - center_small_pos;
		// Squared horizontal distance from the centre to the capsule midpoint; its square root is
		// used as x in the line equation below.
		float center_length = (small_center_pos.x * small_center_pos.x) + (small_center_pos.z * small_center_pos.z);

	    //y=-tanΘ (x-x0) + y0 に当てはめてみる
	    //x,zを求めて、-tanΘxしてから、double_center_yを足せばいい
		float tan_rot = BtlFunc.BtlTan( BtlFunc.DEGtoRAD(calc_rot_x) );
		// With a pitch of -10 degrees and a distance of 5, tan gives about -0.176, so the midpoint
		// rises by about 0.88 above center_pos.y.
		float center_sqrt = BtlFunc.BtlSqrt( center_length );
		float tmp_center_y = -tan_rot * center_sqrt;	//カプセルのY切片
		tmp_center_y += center_pos.y;	//y0:=攻撃オブジェクトのY座標を足す
		
		// Only the midpoint's height is replaced, so the capsule tilts while its horizontal path
		// stays as before.
		center_small_pos.y = tmp_center_y;
		//傾きを含めたカプセル攻撃
		work_tgt_obj_list = BtlTargetSearch.SearchHitBtlObjectPierce( this, attack_data, hit_data, center_pos, fly_range, center_small_pos, hitrange, calc_rot_x, rot_x, tgt_get_data.search_h_min, tgt_get_data.search_h_max,except_chara_idx );

		for(int i = 0;i < work_tgt_obj_list.Length;i ++)
		{
			if( work_tgt_obj_list[i] != null )
			{
				AddBtlObjectList(obj_list, work_tgt_obj_list[i]);
			}
		}
	}

	/// <summary>
	/// 渦巻き式に対象を返す（スキル発動時の
	/// </summary>
    public void SearchAttackRangeBtlObject_fly( ref BtlObject tgt_object, ClHeroSkillData skill_data, System.Collections.Generic.List<BtlObject> obj_list, BtlPlayer player, AttackData attack_data, AttackHitData hit_data, AttackFlyData fly_data, TargetGetData tgt_get_data, Vector3 center_pos, float rot_y, int except_chara_idx )
	{
		// An ordinary projectile hits only the nearest object along its capsule. tgt_object is
		// overwritten by reference with that object, or with null when nothing lies on the path.
		float fly_range = FlyObject.GetFlyingDistance( fly_data );
		float hitrange = hit_data.radius * GetHitRangeRate(hit_data:hit_data);

		//ターゲットに向かう角度を求める
		float rot_x = CalcLineFlyRotX( skill_data.skill_range_type, tgt_object, fly_data, center_pos, rot_y );
		
	    //カプセル形状のためのパラメータ
		Vector3 center_small_pos = BtlFunc.CalcCapsulePos( center_pos, rot_x, rot_y, fly_range / 2.0f );

		// The capsule runs half the flying distance toward its midpoint along the pitch and yaw,
		// with a radius of the hit radius times the hit-range rate.
		BtlObject[] tgt_obj_list = BtlTargetSearch.SearchHitBtlObjectPierce( this, attack_data, hit_data, center_pos, fly_range, center_small_pos, hitrange, rot_x, rot_y, tgt_get_data.search_h_min, tgt_get_data.search_h_max,except_chara_idx );

		//進路上にある人の中で、一番手前の1人のみに当たり判定を出す
		tgt_object = BtlTargetSearch.SearchHitBtlObjectAreaTargetMinDistance( center_pos, tgt_obj_list, 0.0f );

		if(tgt_object != null)
		{
			AddBtlObjectList(obj_list, tgt_object);
		}
	}
	/// <summary>
	/// 砲撃の渦巻き式に対象を返す（スキル発動時の
	/// </summary>
    public void SearchAttackRangeBtlObject_houbutu( ref BtlObject tgt_object, ClHeroSkillData skill_data, System.Collections.Generic.List<BtlObject> obj_list, BtlPlayer player, AttackData attack_data, AttackHitData hit_data, AttackFlyData fly_data, TargetGetData tgt_get_data, Vector3 center_pos, float rot_y, int except_chara_idx )
	{
		float fly_range = tgt_get_data.search_range_out;
		float hitrange = hit_data.radius * GetHitRangeRate(hit_data:hit_data);

		//ターゲットに向かう角度を求める
		float rot_x = CalcLineFlyRotX( skill_data.skill_range_type, tgt_object, fly_data, center_pos, rot_y );
		
	    //カプセル形状のためのパラメータ
		Vector3 center_small_pos = BtlFunc.CalcCapsulePos( center_pos, rot_x, rot_y, fly_range / 2.0f );
		
		// Shelling uses the search range instead of the fly distance. The nearest object beyond
		// search_range_in becomes the new tgt_object by reference.
		BtlObject[] tgt_obj_list = BtlTargetSearch.SearchHitBtlObjectPierce( this, attack_data, hit_data, center_pos, fly_range, center_small_pos, hitrange, rot_x, rot_y, tgt_get_data.search_h_min, tgt_get_data.search_h_max ,except_chara_idx);

		//進路上にある人の中で、一番手前の1人のみに当たり判定を出す
		tgt_object = BtlTargetSearch.SearchHitBtlObjectAreaTargetMinDistance( center_pos, tgt_obj_list, tgt_get_data.search_range_in );

		if(tgt_object != null)
		{
			AddBtlObjectList(obj_list, tgt_object);
		}
	}

	private static bool IsRandomAttackFly( out AttackFlyData out_fly_data, AttackData attack_data )
	{
		out_fly_data = null;

		for(int i = 0;i < BtlDef.ATTACK_FLY_ONE_MAX;i ++)
		{
			if( attack_data.fly[i] != 0 )
			{
				AttackFlyData fly_data = DataTableManager.GetData<AttackFlyData>(attack_data.fly[i]);
				// Returns the first random-target fly entry. Entries of other target types are
				// passed over, and out_fly_data stays null when none matches.
				if( BtlFunc.IsFlyTgtTypeRandom(fly_data.tgt_type) )
				{
					out_fly_data = fly_data;
					return true;
				}
			}
		}
		return false;
	}
	public int GetExceptCharaIdx( ATK_TGT atk_tgt )
	{
		// Same rule as for characters, but for ship objects. -1 means no exclusion.
		if( (m_obj_type == BTL_OBJ_TYPE.CHARA) && (atk_tgt == ATK_TGT.AREA_TARGET_EXCEPT_MYSELF) )
		{
			return m_index;
		}
		return -1;
	}
	public int GetExceptShipObjIdx( ATK_TGT atk_tgt )
	{
		if( (m_obj_type == BTL_OBJ_TYPE.SHIP_OBJ) && (atk_tgt == ATK_TGT.AREA_TARGET_EXCEPT_MYSELF) )
		{
			return m_index;
		}
		return -1;
	}
	public Ship GetMyShip()
	{
		// Resolves through GetBtlPlayer, so m_pl_idx selects between the two players.
		if( m_pl_idx != -1 && m_my_ship_idx != -1 )
		{
			//自分で操縦している戦艦が優先
			Ship my_ship = GetBtlPlayer(m_pl_idx).m_ship[m_my_ship_idx];
			return my_ship;
		}
		return null;
	}
	//飛び道具系の攻撃をするかどうかを調べる
	public static bool IsFlyAttack( AttackData attack_data )
	{
		// True as soon as any fly slot is non-zero; nothing is loaded from the data table.
		for(int i = 0;i < BtlDef.ATTACK_FLY_ONE_MAX;i ++)
		{
			if( attack_data.fly[i] != 0 )
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// 全方向の飛び道具かどうか調べる
	/// </summary>
	public static bool IsFlyAttackAll( AttackFlyData fly_data )
	{
		if( fly_data == null ) { return false; }
		if(BtlFunc.IsFlyTgtTypeAll(fly_data.tgt_type))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 飛び道具系の攻撃をするかどうかを調べる
	/// </summary>
	public static bool IsFlyAttack( out AttackFlyData fly_data, AttackData attack_data )
	{
		// Only the first non-zero fly slot is loaded, so later fly entries never affect callers of
		// this overload.
		fly_data = null;

		for(int i = 0;i < BtlDef.ATTACK_FLY_ONE_MAX;i ++)
		{
			if( attack_data.fly[i] != 0 )
			{
				fly_data = DataTableManager.GetData<AttackFlyData>(attack_data.fly[i]);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 飛び道具の着弾爆発系のAttackDataを返す
	/// </summary>
	public static AttackData GetFlyBomAttackData( AttackFlyData fly_data )
	{
		// Returns null when the projectile has no explosion attack.
		if( fly_data.bom_at_id != 0 )
		{
			var attack_data = DataTableManager.GetData<AttackData>(fly_data.bom_at_id);
			return attack_data;
		}
		return null;
	}

	/// <summary>
	/// 飛び道具の各種範囲を取る
	/// 設定があれば上書きするように
	/// </summary>
	public static void GetFlyRange( ref float range_radius, ref float range_h_min, ref float range_h_max, AttackFlyData fly_data )
	{
		//指定の値が設定されていれば強制的に上書き
		if( fly_data.range_radius >= 0.0f )
		{
			// A negative radius means unset and keeps the caller's value.
			range_radius = fly_data.range_radius;
		}
		// Heights below -9999 mean unset, so any real height, including negative ones, overrides
		// the caller's value.
		if( fly_data.range_h_min >= -9999.0f )
		{
			range_h_min = fly_data.range_h_min;
		}
		if( fly_data.range_h_max >= -9999.0f )
		{
			range_h_max = fly_data.range_h_max;
		}
	}

	/// <summary>
	/// 指定したステータスチェンジを持っているかどうか
	/// </summary>
	public bool IsStatusChangeType( STATUS_CHANGE_TYPE st_type )
	{
		// Linear scan over the slots with a table lookup for each active one.
		for( int i = 0;i < BtlDef.STATUS_COUNT_MAX;i ++ )
		{
			if( m_status_change[i].id != 0 )
			{
				StatusChangeData list_data = DataTableManager.GetData<StatusChangeData>(m_status_change[i].id);	
				if( list_data.st_type == st_type )
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 指定したステータスチェンジの格納配列番号を返す
	/// </summary>
	public int SearchStatusChangeType( STATUS_CHANGE_TYPE st_type )
	{
		// Returns the first matching slot index, or -1.
		for( int i = 0;i < BtlDef.STATUS_COUNT_MAX;i ++ )
		{
			if( m_status_change[i].id != 0 )
			{
				StatusChangeData list_data = DataTableManager.GetData<StatusChangeData>(m_status_change[i].id);	
				if( list_data.st_type == st_type )
				{
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// 指定したバフ・デバフのステータス変化を持っているかどうか
	/// </summary>
	public bool IsStatusChangeBuffDebuff( BUFF_DEBUFF type )
	{
		// Compares the table row's buff_debuff value with the enum cast to int.
		for( int i = 0;i < BtlDef.STATUS_COUNT_MAX;i ++ )
		{
			if( m_status_change[i].id != 0 )
			{
				StatusChangeData list_data = DataTableManager.GetData<StatusChangeData>(m_status_change[i].id);	
				if(list_data.buff_debuff == (int)type)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// ターゲットを持たないかどうか
	/// </summary>
	public virtual bool GetNoTgtFlag()
	{
		return false;
	}

	/// <summary>
	///   味方・敵とターゲット種別の一致をチェックする処理
	/// </summary>
    public virtual bool CheckTgtType(BtlObject search_obj, BTL_TGT_TYPE tgt_type, BTL_MOVE_TYPE atk_move_type, ATK_TYPE atk_type )
	{
		return false;
	}

	public PLAYER_TYPE GetPlayerType()
	{
		return BtlFunc.GetPlayerType(m_pl_idx);
	}

	/// <summary>
	/// 攻撃時のSE再生処理
	/// </summary>
	public void ExecPlaySEAttackData(ref int end_frame, AttackData attack_data, int frame)
	{
		// Plays every sound whose adjusted frame falls after end_frame and up to frame, then moves
		// end_frame forward, so each sound plays once. Example: end_frame 10, frame 13 and
		// se_frame 12 play the sound; the next call starts from 13.
		if(end_frame < frame)
		{
			for(int j = 0;j < attack_data.se_id.Length;j ++)
			{
				if(attack_data.se_id[j] != "NONE")
				{
					int add_se_frame = 0;
					// Debug offsets exist for the first five sound slots; any further slot adds 0.
					switch(j)
					{
						case 0:add_se_frame = BtlDebugParam.DBGPRM.ATTACK_ADD_SE_FRAME_1; break;
						case 1:add_se_frame = BtlDebugParam.DBGPRM.ATTACK_ADD_SE_FRAME_2; break;
						case 2:add_se_frame = BtlDebugParam.DBGPRM.ATTACK_ADD_SE_FRAME_3; break;
						case 3:add_se_frame = BtlDebugParam.DBGPRM.ATTACK_ADD_SE_FRAME_4; break;
						case 4:add_se_frame = BtlDebugParam.DBGPRM.ATTACK_ADD_SE_FRAME_5; break;
					}
					// The window is open at end_frame and closed at frame, so a sound exactly on
					// end_frame has already played.
					if((end_frame < attack_data.se_frame[j] + add_se_frame) && (attack_data.se_frame[j] + add_se_frame <= frame))
					{
						SeManager.PlaySE( attack_data.se_id[j] );
					}
				}
			}
			// end_frame advances only when time moved forward, so calling again with the same
			// frame plays nothing.
			end_frame = frame;
		}
	}

	/// <summary>
	/// 攻撃の種類
	/// </summary>
	public virtual ATK_TYPE GetAttackType()
	{
		return ATK_TYPE.NONE;
	}

	/// <summary>
	/// 移動の種類
	/// </summary>
	public virtual BTL_MOVE_TYPE GetMoveType()
	{
		return BTL_MOVE_TYPE.JUMP;
	}

	/// <summary>
	/// 攻撃対象が決まっている時の当たり検索処理
	/// </summary>
	public bool CalcAttackHitTarget(AttackData attack_data, AttackHitData hit_data, BtlObject tgt_object, Vector3 atk_pos, float atk_rot_y, BtlObject main_tgt_object, int attack_uniq)
	{
		// Returns false for a null or dead target, and when the damage history rejects the hit as
		// a repeat or as too soon.
		bool res = false;
		if( tgt_object == null )
		{
			return res;
		}
		//0ダメージ攻撃にならないようにする
		if( !tgt_object.IsLive() )
		{
			return res;
		}

		//各オブジェクト独自の判定
		//チェックし、ダメージをセットする
		if( tgt_object.CheckAndSetDamageData(attack_data,hit_data,attack_uniq) )
		{
			//吹っ飛び向きを決める
			float huki_rot_y = atk_rot_y;
			float first_huki_rot_coef = 1.0f;
            
		    // The knock-back direction is derived from the hit's rotation type, the attack
		    // position and the target's position and radius.
		    BtlFunc.CalcHukitobiInfo(out huki_rot_y,out first_huki_rot_coef,hit_data.huki_rot_type,atk_rot_y,atk_pos,hit_data.radius,tgt_object.GetPosition(),tgt_object.GetRadius());

			//外部用のダメージ設定関数
			tgt_object.Damage( this, GetAttackType(), attack_data, hit_data, null, m_attack_param, m_passive_param, huki_rot_y );

			res = true;

			//攻撃対象になったときのエフェクト再生
			if((attack_data.tgt_effect != 0) && (main_tgt_object == tgt_object) )
			{
				// The target effect plays only on the main target, not on every object the hit
				// reaches.
				tgt_object.SetEffectPlay( attack_data.tgt_effect, tgt_object.GetRotY(), 0.0f, this.IsNoTimeStop() );
			}
		}
		return res;
	}

	/// <summary>
	/// 攻撃の当たり判定処理
	/// </summary>
	public bool CalcAttackHit(BtlObject tgt_object, AttackData attack_data, int attack_uniq, float motion_timer )
	{
		bool calc_attack = false;

		// Fly attacks skip this check and return false, so callers cannot take false to mean a
		// missed melee hit.
		if(attack_data == null)
		{
			return calc_attack;
		}

		//飛び道具系の攻撃かどうかを調べる(単体)
		bool fly_attack = IsFlyAttack( attack_data );

		//飛び道具でないのであればあたり判定をする
		if( !fly_attack )
		{	
			//ヒットループ
			for (int hit_i = 0;hit_i < BtlDef.ATTACK_HIT_ONE_MAX;hit_i ++)
			{
				// Hits are checked only during their active window at motion_timer.
				if( attack_data.hit[hit_i] != 0 )
				{
					AttackHitData hit_data = DataTableManager.GetData<AttackHitData>(attack_data.hit[hit_i]);

					//攻撃フレームなら当たり判定を取る。
					if( BtlFunc.IsAttackHitSec(hit_data,motion_timer) )
					{
						BtlObject tgt_object2;
						BtlObject[] tgt_objs;
						// The attack position depends on the target mode and on the hit data,
						// starting from this object's position and yaw.
						Vector3 atk_pos = BtlFunc.CalcAttackPosition( tgt_object, attack_data.atk_tgt, hit_data, GetPosition(), GetRotY() );
						//計算用オブジェクトに格納
						m_last_hit_get_data.attack_data = attack_data;
						m_last_hit_get_data.hit_data = hit_data;
						m_last_hit_get_data.my_object = this;
						m_last_hit_get_data.atk_pos = atk_pos;
						m_last_hit_get_data.tgt_object = tgt_object;
                        m_last_hit_get_data.tgt_pos = (tgt_object == null) ? Vector3.zero : tgt_object.GetPosition();
						m_last_hit_get_data.hit_rate = this.GetHitRangeRate(hit_data:hit_data);
						m_last_hit_get_data.except_chara_idx = GetExceptCharaIdx( attack_data.atk_tgt );
						m_last_hit_get_data.except_shipobj_idx = GetExceptShipObjIdx( attack_data.atk_tgt );

						// Fills the list of struck objects and the main target used for the target
						// effect.
						BtlTargetSearch.CalcAttackHitBtlObject( out tgt_objs, out tgt_object2, m_last_hit_get_data );

						//ヒットごとの攻撃ユニークIDを求める
						int res_attack_uniq = BtlFunc.GetAttackUniqHit(attack_data,m_attack_uniq,hit_i);

						//1回の攻撃で複数対象
						foreach(BtlObject tgt_object3 in tgt_objs)
						{
							// Each hit entry gets its own uniq id, so a multi-hit attack can
							// damage the same object once per entry.
							CalcAttackHitTarget( attack_data, hit_data, tgt_object3, atk_pos, GetRotY(), tgt_object2, res_attack_uniq );
							calc_attack = true;
						}
					}
				}
			}
		}

		return calc_attack;
	}

	/// <summary>
	/// スキル時の向き取得
	/// </summary>
	public virtual float GetSkillRotY()
	{
		return GetRotY();
	}

	/// <summary>
	/// HPパーセンテージによる攻撃力係数取得
	/// </summary>
	public virtual float GetPercentPower()
	{
        return 1.0f;
	}

	/// <summary>
	/// 属性の取得
	/// </summary>
	public virtual ColorTypeDef GetColorType()
	{
		return ColorTypeDef.NONE;
	}

	/// <summary>
	/// ステータス変化用係数
	/// </summary>
	public virtual float GetStatusChangeCoef()
	{
		return 1.0f;
	}

	/// <summary>
	/// 攻撃の当たり判定を計算できるかどうか
	/// </summary>
	public virtual bool IsCalcAttackHit()
	{
		// Attack hits are computed when the battle is not stopped, or when this object ignores the
		// pause.
		if( BtlMain.GetBtlMain().m_stop_mode == STOP_MODE.NO_STOP )
		{
			return true;
		}
		if( IsNoTimeStop() )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 攻撃力を取得
	/// </summary>
	public virtual float GetAtk()
	{
		return 0;
	}

	/// <summary>
	/// KO時ステータスチェンジパッシブスキル設定
	/// </summary>
	public virtual void SetPassiveEffectWhenDefeat(SkillPassiveOneData passive_data)
	{
		// The closure captures passive_data and applies its status change to every object the
		// passive targets. Handlers accumulate, so passing the same passive twice triggers it
		// twice per KO.
		System.Action delgStatusChange = delegate()
		{
			var obj_list = BtlTargetSearch.SearchPassiveSkillBtlObject(passive_data.passive_tgt, this);
			for(int i = 0;i < obj_list.Length;i ++ )
			{
				if( obj_list[i] == null )
				{
					continue;
				}
				obj_list[i].SetStatusChange(passive_data.passive_status_change, this);
			}
		};

		// Only the three DEFEAT_STATUS_CHANGE types attach a handler; any other type is ignored.
		switch(passive_data.passive_type)
		{
			case PASSIVE_TYPE.DEFEAT_STATUS_CHANGE_CHARA:
				//誰かを倒した時
				eventDefeated += delegate(BtlObject defeat_obj, AttackHitData hit_data){
					if(IsDefeatTgt(DEFEAT_TGT_TYPE.CHARA, defeat_obj))
					{
						delgStatusChange();
					}
				};
				break;
			case PASSIVE_TYPE.DEFEAT_STATUS_CHANGE_SHIP:
				//誰かを倒した時
				eventDefeated += delegate(BtlObject defeat_obj, AttackHitData hit_data){
					if(IsDefeatTgt(DEFEAT_TGT_TYPE.SHIP, defeat_obj))
					{
						delgStatusChange();
					}
				};
				break;
			case PASSIVE_TYPE.DEFEAT_STATUS_CHANGE_MONSTER:
				//誰かを倒した時
				eventDefeated += delegate(BtlObject defeat_obj, AttackHitData hit_data){
					if(IsDefeatTgt(DEFEAT_TGT_TYPE.MONSTER, defeat_obj))
					{
						delgStatusChange();
					}
				};
				break;
		}
	}

	/// <summary>
	/// バトルオブジェクトを倒した時の処理
	/// DEFEAT_SKILL_TIME_CHANGEを付けた効果に対して倒した対象が
	/// 効果をもてる対象か判定して処理する
	/// </summary>
	public virtual void Defeat( BtlObject defeat_obj, AttackHitData hit_data, int motion_uniq_id )
	{
		// A dead attacker triggers nothing.
		if( !this.IsLive() )
		{
			return ;
		}

		// is_new_defeat is false when this motion's id is already cached. eventDefeated still
		// fires; the cache only gates status changes that grant once per attack.
		bool is_new_defeat = true;
		//多段攻撃で複数のKO演出をさせないようにキャッシュする
		for(int i = 0; i < BtlDef.DEFEAT_ATK_CACHE_MAX; i++)
		{
			if(m_defeat_attack_uniq_array[i] == motion_uniq_id)
			{
				is_new_defeat = false;
				break;
			}
		}

		if( is_new_defeat )
		{
			//キャッシュ
			if(m_defeat_attack_uniq_array_idx >= BtlDef.DEFEAT_ATK_CACHE_MAX)
			{
				// The write cursor wraps before the write, so the newest id replaces the oldest.
				m_defeat_attack_uniq_array_idx = 0;
			}

			m_defeat_attack_uniq_array[m_defeat_attack_uniq_array_idx] = motion_uniq_id;
			m_defeat_attack_uniq_array_idx++;
		}

		//イベント
		if( eventDefeated != null )
		{
			// Defeat handlers fire on every call, whether or not this motion was cached.
			eventDefeated(defeat_obj, hit_data);
		}


		//ステータスチェンジ
		for(int st_idx = 0; st_idx < BtlDef.STATUS_COUNT_MAX; st_idx ++)
		{
			//ステータスチェンジストックを中心にループするため数値がないものはスルー
			if(m_status_change[st_idx].id == 0)
			{
				continue;
			}
			//KO時ステータスチェンジを
			//持っているか
			StatusChangeData st_data = DataTableManager.GetData<StatusChangeData>(m_status_change[st_idx].id);
			// A slot's KO event fires only while its type is flagged active and the event exists,
			// and it runs 1 + plus_count times. With plus_count 2 it runs three times.
			if( m_st_change_time[(int)st_data.st_type] == 1.0f
			   && m_status_change[st_idx].eventDefated != null)
			{
				//攻撃ごとに1回などの場合は同じ攻撃ならスルー
				if( st_data.defeat_grant_type == 1 && !is_new_defeat ) { continue; }

				// The first run covers the base application; the loop below adds one run per
				// stack.
				m_status_change[st_idx].eventDefated(defeat_obj, hit_data);

				//重ね掛けの回数分発動する
				for(int i = 0; i < m_status_change[st_idx].plus_count; i++)
				{
					m_status_change[st_idx].eventDefated(defeat_obj, hit_data);
				}
			}
		}
	}

	/// <summary>
	/// KO時ステータスチェンジデータからイベントを生成して返す
	/// ステータスチェンジ設定を終えた際にこのメソッドを呼び出す
	/// イベントハンドラの値にステータスチェンジの詳細設定はされている
	/// 使用者側は処理を変更したい場合はイベントを置き換える
	/// 基本クラスではnull 説明のみ
	/// </summary>
	protected virtual System.Action<BtlObject, AttackHitData> GetDefeatEventByStatusChangeData(StatusChangeData st_data, float coef){return null;}

	/// <summary>
	/// DefeatStatusChangeデータのタイプに応じてKO対象か判定します
	/// </summary>
	protected virtual bool IsDefeatTgt(DEFEAT_TGT_TYPE defeat_tgt_type, BtlObject defeat_obj)
	{
		// SHIP counts only when the defeated part's whole ship is no longer alive. An unknown type
		// is logged, breaks in debug, and returns false.
		switch(defeat_tgt_type)
		{
			case DEFEAT_TGT_TYPE.CHARA:
				return defeat_obj.m_obj_type == BTL_OBJ_TYPE.CHARA;
			case DEFEAT_TGT_TYPE.SHIP_OBJ:
				return defeat_obj.m_obj_type == BTL_OBJ_TYPE.SHIP_OBJ; 
			case DEFEAT_TGT_TYPE.SHIP:
				// The ship is looked up from the defeated object's player and ship indices.
				return (defeat_obj.m_obj_type == BTL_OBJ_TYPE.SHIP_OBJ)
					&& (!BtlMain.GetBtlMain().GetShip(defeat_obj.m_pl_idx, defeat_obj.m_ship_idx).IsLive());
			case DEFEAT_TGT_TYPE.MONSTER:
				return defeat_obj.m_obj_type == BTL_OBJ_TYPE.MONSTER;
			case DEFEAT_TGT_TYPE.MONSTER_OBJ_DESTROY:
                if( (defeat_obj.m_obj_type == BTL_OBJ_TYPE.MONSTER) && (((ShipObject)defeat_obj).m_cl_ship_obj_data.ship_obj_facility == SHIP_OBJ_FACILITY.MONSTER_OBJ_DESTROY)) return true;
                else return false;
			case DEFEAT_TGT_TYPE.ALL:
				return true;
		}
        BtlFunc.DEBUG_LOG("ステータスチェンジデータに誤りがあります. TYPE:DEFEATなのに,DEFEAT_TGT_TYPEが設定されていません.");
        BtlFunc.DEBUG_BREAK();
		return false;
	}

	/// <summary>
	/// DefeatStatusChangeデータのタイプに応じてKO攻撃の条件を確認します
	/// </summary>
	protected virtual bool IsDefeatAtk(DEFEAT_ATK_TYPE defeat_atk_type, AttackHitData hit_data)
	{
		return false;
	}

	/// <summary>
	/// ノックバック時ステータスチェンジパッシブスキル設定
	/// </summary>
	public virtual void SetPassiveEffectWhenKnockBack(SkillPassiveOneData passive_data)
	{
		// Same pattern as SetPassiveEffectWhenDefeat, but the handlers go on eventKnockBack and
		// are filtered by the attacker's category.
		System.Action delgStatusChange = delegate()
		{
			var obj_list = BtlTargetSearch.SearchPassiveSkillBtlObject(passive_data.passive_tgt, this);
			for(int i = 0;i < obj_list.Length;i ++ )
			{
				if( obj_list[i] == null )
				{
					continue;
				}
				obj_list[i].SetStatusChange(passive_data.passive_status_change, this);
			}
		};

		// Only the three ATTACK_HIT_STATUS_CHANGE types attach a handler.
		switch(passive_data.passive_type)
		{
			case PASSIVE_TYPE.ATTACK_HIT_STATUS_CHANGE_CHARA:
				//ノックバックするとき
				eventKnockBack += delegate(BtlObject attack_obj, AttackHitData hit_data){
					if(IsAttackHitTgt(ATTACK_TGT_TYPE.CHARA, attack_obj))
					{
						delgStatusChange();
					}
				};
				break;
			case PASSIVE_TYPE.ATTACK_HIT_STATUS_CHANGE_SHIP:
				//ノックバックするとき
				eventKnockBack += delegate(BtlObject attack_obj, AttackHitData hit_data){
					if(IsAttackHitTgt(ATTACK_TGT_TYPE.SHIP, attack_obj))
					{
						delgStatusChange();
					}
				};
				break;
			case PASSIVE_TYPE.ATTACK_HIT_STATUS_CHANGE_MONSTER:
				//ノックバックするとき
				eventKnockBack += delegate(BtlObject attack_obj, AttackHitData hit_data){
					if(IsAttackHitTgt(ATTACK_TGT_TYPE.MONSTER, attack_obj))
					{
						delgStatusChange();
					}
				};
				break;
		}
	}

	/// <summary>
	/// 攻撃してきたオブジェクトのタイプに応じてパッシブを発生させるかどうか判定し返す
	/// </summary>
	protected virtual bool IsAttackHitTgt(ATTACK_TGT_TYPE attack_tgt_type, BtlObject attack_obj)
	{
		switch(attack_tgt_type)
		{
			case ATTACK_TGT_TYPE.CHARA:
				return attack_obj.m_obj_type == BTL_OBJ_TYPE.CHARA;
			case ATTACK_TGT_TYPE.SHIP_OBJ:
				return attack_obj.m_obj_type == BTL_OBJ_TYPE.SHIP_OBJ; 
			case ATTACK_TGT_TYPE.SHIP:
				// Here the ship must still be alive, unlike IsDefeatTgt, which needs it destroyed.
				return (attack_obj.m_obj_type == BTL_OBJ_TYPE.SHIP_OBJ)
					&& (BtlMain.GetBtlMain().GetShip(attack_obj.m_pl_idx, attack_obj.m_ship_idx).IsLive());
			case ATTACK_TGT_TYPE.MONSTER:
				return attack_obj.m_obj_type == BTL_OBJ_TYPE.MONSTER;
			case ATTACK_TGT_TYPE.ALL:
				return true;
		}
        BtlFunc.DEBUG_LOG("ステータスチェンジデータに誤りがあります. TYPE:ATTACKなのに,ATTACK_TGT_TYPEが設定されていません.");
        BtlFunc.DEBUG_BREAK();
		return false;
	}

	/// <summary>
	/// 相手が条件を満たしていたら特殊やられ演出
	/// </summary>
	public void AttackChange_DefenseCondition(ref AttackHitData hit_data)
	{
		// When the defender meets the hit's condition and a replacement id is set, hit_data is
		// swapped by reference for the replacement hit row.
		bool flag = IsAttackChange_DefenseCondition( hit_data );
		if( flag == true )
		{
			if( hit_data.change_hit_id != 0 )
			{
				hit_data = DataTableManager.GetData<AttackHitData>(hit_data.change_hit_id);
			}
		}
	}
	private bool IsAttackChange_DefenseCondition(AttackHitData hit_data)
	{
		switch( hit_data.change_type )
		{
		case ATTACK_CHANGE_TYPE.HP_HIGH:
			// Example: hp 30 of max 120 is 25 percent, so HP_LOW with change_val 30 is met.
			float hp_rate_high = GetHP() / GetMaxHP() * 100.0f;
			return ( hp_rate_high >= hit_data.change_val );
		case ATTACK_CHANGE_TYPE.HP_LOW:
			float hp_rate_low = GetHP() / GetMaxHP() * 100.0f;
			return ( hp_rate_low <= hit_data.change_val );
		case ATTACK_CHANGE_TYPE.PARALYSIS:
			if( IsStatusChangeType(STATUS_CHANGE_TYPE.PARALYSIS) || IsStatusChangeType(STATUS_CHANGE_TYPE.PARALYSIS_NOT_GUARD) )
			{
				return true;
			}
			break;
		case ATTACK_CHANGE_TYPE.POISON:
			return IsStatusChangeType(STATUS_CHANGE_TYPE.POISON);
		case ATTACK_CHANGE_TYPE.BARRIER:
			return IsStatusChangeType(STATUS_CHANGE_TYPE.BARRIER);
		case ATTACK_CHANGE_TYPE.BUFF:
			return IsStatusChangeBuffDebuff(BUFF_DEBUFF.BUFF);
		case ATTACK_CHANGE_TYPE.DEBUFF:
			return IsStatusChangeBuffDebuff(BUFF_DEBUFF.DEBUFF);
		case ATTACK_CHANGE_TYPE.HERO:
			return (m_obj_type == BTL_OBJ_TYPE.CHARA);
		case ATTACK_CHANGE_TYPE.SHIP:
			return (m_obj_type == BTL_OBJ_TYPE.SHIP_OBJ);
		case ATTACK_CHANGE_TYPE.UNIT_TYPE:
			// change_val is truncated and cast to the enum for the unit type, ship type and colour
			// checks.
			int unit_type_val = (int)hit_data.change_val;
			UNIT_TYPE unit_type = (UNIT_TYPE)unit_type_val;
			CharaHero hero = this as CharaHero;
			if( hero != null )
			{
				return hero.m_cl_unit_type_data.unit_type == unit_type; 
			}
			break;
		case ATTACK_CHANGE_TYPE.BTL_SHIP_TYPE:
			int ship_type_val = (int)hit_data.change_val;
			BTL_SHIP_TYPE ship_type = (BTL_SHIP_TYPE)ship_type_val;
			ShipObject ship_obj = this as ShipObject;
			if( ship_obj != null )
			{
				if( ship_obj.m_owner != null )
				{
					return ship_obj.m_owner.m_cl_ship_data.ship_type == ship_type;
				}
			}
			break;
		case ATTACK_CHANGE_TYPE.COLOR:
			int color_val_i = (int)hit_data.change_val;
			ColorTypeDef color_val = (ColorTypeDef)color_val_i;
			return (color_val == this.GetColorType());
		}

		return false;
	}

#region CHAIN KAIHUKU
	/// <summary>
	/// 連鎖回復のセット
	/// </summary>
    public void SetChainKaihuku(ref int hp, int max_hp, float offset_y)
	{
		// Dead objects are not healed.
		if( !this.IsLive() )
		{
			return ;
		}
		float rate = this.GetChainKaihukuRate();
		// The passive chain rate plus the battle-wide define value. No heal happens if the total
		// is zero or less.
		rate += BaseDataManager.GetDefineData(DefineDataType.CHAIN_BATTLE_HEAL); 
		if(rate > 0)
		{
			// Example: max_hp 1000 at rate 0.05 heals 50, truncated to an int and capped at
			// max_hp.
			float chainHeal = max_hp * rate;
			hp = hp + (int)chainHeal;
			if(hp > max_hp)
			{
				hp = (int)(max_hp);
			}

			this.SetEffectPlay( EFFECT_PLAY_CHAIN_HEAL, 0.0f, 0.0f, this.IsNoTimeStop() );
			// The reported amount is the raw heal before the cap, truncated to an int.
			eventDamaged(this, (float)(int)chainHeal, DAMAGE_LABEL_TYPE.HEAL, offset_y);
	    }
	}
#endregion

	/// <summary>
	///   防御演出の処理
	/// </summary>
	public void SetDamageCutEffect( BtlObject atk_object )
	{
		//キャスターには演出が適用しない
		if( m_st_change_time[(int)STATUS_CHANGE_TYPE.NOT_CASTER_CUT_EFFECT] > 0 )
		{
			// The cut effect plays unless the attacker is a hero of caster unit type. Non-hero
			// attackers always trigger it.
			CharaHero atk_chara = atk_object as CharaHero;
			bool is_cut = true;
			if( atk_chara != null )
			{
				if(atk_chara.m_cl_unit_type_data.unit_type == UNIT_TYPE.CASTER)
				{
					is_cut = false;
				}
			}

			if( is_cut )
			{
				int eff_id = this.SearchStatusChangeHitEffectID(STATUS_CHANGE_TYPE.NOT_CASTER_CUT_EFFECT);
				if(eff_id != 0)
				{
					this.SetEffectPlay( eff_id, 0.0f, 0.0f, this.IsNoTimeStop() );
				}
			}
		}
	}

	/// <summary>
	/// 上限を超える回復状態かどうか
	/// </summary>
	public bool IsLimitOverDamage()
	{
		// Over-heal is allowed while any LIMIT_OVER_HEAL change is flagged active this frame.
		return (m_st_change_time[(int)STATUS_CHANGE_TYPE.LIMIT_OVER_HEAL] > 0);
	}
    //攻撃を受けた時のステータスチェンジのイベントを発動する
    public virtual void CheckAttackerKnockBackSkill( BtlObject attack_obj, AttackHitData hit_data, FlyObject fly_object )
	{
		if( !this.IsLive() )
		{
			return ;
		}
		// The attack is identified by the projectile's uniq id when there is one, otherwise by the
		// last uniq id this object received.
		int attack_uniq = 0;
		if(fly_object != null)
		{
			attack_uniq = fly_object.m_attack_uniq;
		}
		else
		{
			attack_uniq = this.m_attack_uniq;
		}

		// This cache only gates status changes that grant once per attack; the others fire on
		// every hit.
		bool is_new_attack = true;
		for(int i = 0; i < BtlDef.ATTACK_SKILL_CACHE_MAX; i++)
		{
			if(m_attack_skill_uniq_array[i] == attack_uniq)
			{
				is_new_attack = false;
				break;
			}
		}

		if( is_new_attack )
		{
			//キャッシュ
			if(m_attack_skill_uniq_array_idx >= BtlDef.ATTACK_SKILL_CACHE_MAX)
			{
				m_attack_skill_uniq_array_idx = 0;
			}

			m_attack_skill_uniq_array[m_attack_skill_uniq_array_idx] = attack_uniq;
			m_attack_skill_uniq_array_idx++;
		}

		//攻撃時ステータスチェンジ
		for(int st_idx = 0; st_idx < BtlDef.STATUS_COUNT_MAX; st_idx ++)
		{
			//ステータスチェンジストックを中心にループするため数値がないものはスルー
			if(m_status_change[st_idx].id == 0)
			{
				continue;
			}
			//ノックバック時ステータスチェンジを
			//持っているか
			StatusChangeData st_data = DataTableManager.GetData<StatusChangeData>(m_status_change[st_idx].id);
			// Unlike Defeat, each active knock-back event runs once, regardless of plus_count.
			if( m_st_change_time[(int)st_data.st_type] == 1.0f 
			   && m_status_change[st_idx].eventKnockBack != null)
			{
				//攻撃ごとに1回などの場合は同じ攻撃ならスルー
				if( st_data.attack_grant_type == 1 && !is_new_attack ) { continue; }

				// The event receives the attacker and the hit data of the current hit.
				m_status_change[st_idx].eventKnockBack(attack_obj, hit_data);
			}
		}
	}

	/// <summary>
	/// Default factory for knock-back events. It returns null, so base objects attach no knock-back
	/// behaviour to their status changes.
	/// </summary>
	protected virtual System.Action<BtlObject, AttackHitData> GetKnockBackEventByStatusChangeData(StatusChangeData st_data, float coef){return null;}
    protected virtual bool IsSkillTgtActionAtk( ATTACK_ACTION_TYPE attack_action_type, AttackHitData hit_data ) { return false; }

	/// <summary>
	/// 回復塔の回復量Upステータスチェンジ残っていたらセット
	/// </summary>
	public void SetHealTowerHealUpStatusChange(BtlObject atk_object)
	{
		// Each active HEAL_TOWER_HEAL_UP slot applies the status change whose id is stored in val,
		// with atk_object as the applier.
		for(int index = 0; index < BtlDef.STATUS_COUNT_MAX; index ++)
		{
			if(m_status_change[index].id == 0) continue;
			StatusChangeData st_data = DataTableManager.GetData<StatusChangeData>(m_status_change[index].id);

			if(st_data.st_type == STATUS_CHANGE_TYPE.HEAL_TOWER_HEAL_UP)
			{
				// val2 filters by ship name: NONE applies to any source, otherwise only a
				// ShipObject whose owner ship has that name qualifies.
				BTL_SHIP_NAME ship_name = (BTL_SHIP_NAME)st_data.val2;

                //0は全部
				if(ship_name == BTL_SHIP_NAME.NONE)
				{
					SetStatusChange( (int)st_data.val, atk_object);
				}
                //0でない場合は条件と合致している時のみ
				else
				{
					ShipObject ship_object = atk_object as ShipObject;
                    //船か
					if(ship_object != null)
					{
						// Compares the attacking ship's name from its owner's ship data.
						BTL_SHIP_NAME his_ship_name = ship_object.m_owner.m_cl_ship_data.ship_name;
						if(ship_name == his_ship_name)
						{
							SetStatusChange( (int)st_data.val, atk_object);
						}
					}
				}
			}
		}
	}

	public float GetHealTowerHealUpRate()
	{
		// Defaults to 1.0 when no HEAL_TOWER_HEAL_UP_ADD change is active.
		float heal_rate = 1.0f;
		if( m_st_change_time[(int)STATUS_CHANGE_TYPE.HEAL_TOWER_HEAL_UP_ADD] > 0 )
		{
			heal_rate = m_st_change_rate[(int)STATUS_CHANGE_TYPE.HEAL_TOWER_HEAL_UP_ADD];
		}
		// The rate is capped by a define value. For example, a stacked 1.8 against a cap of 1.5
		// returns 1.5.
		float rate_max = BaseDataManager.GetDefineData(DefineDataType.HEAL_TOWER_HEAL_RATE_MAX);
		if( heal_rate > rate_max )
		{
			heal_rate = rate_max;
		}
		return heal_rate;
	}

	/// <summary>
	/// 準飛び道具かどうか
	/// </summary>
	public virtual bool IsFlyBtlObject()
	{
		return false;
	}

	/// <summary>
	/// 準飛び道具系の角度を補正する
	/// </summary>
	public virtual float CalcFlyAttackSkillRotZ(int eff_play_id)
	{
		return 0.0f;
	}
}
