/*
 * Drives one battle character: it owns a model, a ground or flying move controller, a motion state
 * machine and a current target, and it is updated once per frame. Load creates the data
 * references, the model and the move controller. Init and Setup rely on those objects, so a
 * character has to go through Load, then Init, then Setup. Each frame Exec counts down the death
 * timers, moves the model and advances motions, and while the character is alive it runs target
 * search, movement and attacks. Damage and FixedDamage lower HP and start knock-back, counters,
 * status changes or the two-stage death that ends with the character no longer existing. Every
 * motion change goes through ChangeMotion, which resets motion timers, issues attack uniq values
 * and spawns fly objects and effects for attack motions.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public abstract class CharaBase : BtlObject
{
	protected CharaBase() {}
    
    /// <summary>
    /// Effect IDs for SetEffectPlay. HitOcean plays the first one. Damage plays the second one for
    /// a critical hit whose damage is positive, in place of the hit's own effect list.
    /// </summary>
    const int EFFECT_PLAY_UNIT_WATERPOLE		           = 89;//水柱
	const int EFFECT_PLAY_DAMAGE_UNIT_STRONG               = 13;		// クリティカルダメージエフェクト

	//--------------------------------------
	// public
	public bool m_debug_draw_tgt = true;

	//--------------------------------------
	// serialize
	public CHARA_EXIST m_exist;
    public CharaSoldierParam m_param;
	public CModelBase m_model_base;		// モデル情報
	public CHARA_STATE m_state;		// 状態
	/// <summary>
	/// Counts down in ExecAttack, scaled by GetAttackSpeedRate. A new normal attack is only tried
	/// once it is at or below zero, and it is then set back to attack_time.
	/// </summary>
	public float m_attack_timer;	// 攻撃タイマー
	/// <summary>
	/// Both death stages share this timer. ExecDead counts it down while the state is DEAD, then
	/// sets it to 1 for DEAD_WAIT. It is only decremented while it is above zero.
	/// </summary>
	public float m_dead_timer;		// 消滅用タイマー
	public int m_unit_id;
	public int m_unit_type_cl_id;
	public int m_unit_type_sv_id;
	public int m_move_bridge_idx;	// 移動中の橋の番号
	public CHARA_MOVE_STATE m_move_state;
	/// <summary>
	/// Current motion. m_motion_data always has to be the table row for this ID, because
	/// SetAnimation and Init load both together.
	/// </summary>
	public BTL_MOTION m_motion_id;			//状態
	/// <summary>
	/// Motion queued by SetNextMotion and consumed by ExecMotion. NONE means nothing is queued.
	/// ChangeMotionAfter clears it on every motion change.
	/// </summary>
	public BTL_MOTION m_next_motion_id;			//状態
	/// <summary>
	/// One-shot flag. ExecMotion reads it and clears it at the start of every frame, so a queued
	/// cross-fade applies to one change only.
	/// </summary>
	public bool m_cross_fade;
	/// <summary>
	/// Set each frame from the clip's playback time in seconds. IsHitFrame compares it with hit
	/// frame windows, and ExecCalcAttackSE converts it back to frames.
	/// </summary>
	public float m_motion_timer;	// カウンター（アニメーションキャンセル用）
	/// <summary>
	/// Set by ChangeMotionAfterAttackData when the new motion carries attack data. Cleared by
	/// ChangeMotionBefore and on entering IDLE. While it is set, ExecAiCore does not search for a
	/// new target.
	/// </summary>
	public bool m_attack_tgt_lock;	//攻撃ターゲットをロックする
	/// <summary>
	/// Starts with a small per-index offset in Init. When it reaches zero it makes ExecAiCore
	/// request a recalculation, and it is set back to one second after each search.
	/// </summary>
	public float m_tgt_recalc_timer;	//ターゲット再検索のタイマー
	public bool m_is_attack_state;
	/// <summary>
	/// Request flag for a new target search. ExecAiCore clears it when a search runs and whenever
	/// the move controller holds a valid reserve point.
	/// </summary>
	public bool m_tgt_recalc;		//ターゲットを再計算する
	public float m_dead_rot_z;	//倒れる向き

	/// <summary>
	/// Points at whichever of the two concrete controllers LoadCharaMoveController created. The
	/// other concrete field stays null.
	/// </summary>
	public CharaMoveController m_move_controller;
	public CharaMoveControllerGround m_move_cont_ground;
	public CharaMoveControllerFly m_move_cont_fly;
	public Transform m_common_animation;		//共通アニメーション
	public bool m_cannoneer_mode;		//砲撃員モード

	/// <summary>
	/// A single reused instance. GetTargetGetData overwrites all its fields and returns it, so any
	/// caller that changes the returned object, as FindTarget and the fly search do, changes this
	/// field as well.
	/// </summary>
	public TargetGetData m_last_tgt_get_data;		//ターゲット取得の条件
	public BtlObject m_tgt_object;		//攻撃対象オブジェクト
	public CharaShadow m_shadow;

	/// <summary>
	/// Eight neighbour slots filled by the ship grid in CalcNextCell. A value of -1 marks an absent
	/// neighbour, and Init resets every slot to -1.
	/// </summary>
	public int[] m_pass_neighbor_cell_idx;	//通過する可能性のある周辺セルの番号
	/// <summary>
	/// Makes DispTargetCursor request the cursor sprite only once between Init calls.
	/// </summary>
	bool m_target_cursor_displayed;		//ターゲットカーソル表示している
	public string m_play_anim_name;
	bool m_damage_anim_playing;
    /// <summary>
    /// Set by SetForcePosition to the transform position it had just before the move.
    /// </summary>
    public Vector3 m_old_trans_pos;//直前のデルタ用キャラクタ位置
    /// <summary>
    /// Set by SetForcePosition to the position that was just applied.
    /// </summary>
    public Vector3 m_now_trans_pos;//前フレームのキャラクタ位置が必要？
    /// <summary>
    /// Offsets from GetPosition, filled in Setup from the skinned mesh bounds: BOTTOM is zero,
    /// CENTER is the bounds centre, and TOP is the centre raised by the half height. The array is
    /// null until Setup runs, and it stays all zero when the model has no SkinnedMeshRenderer.
    /// </summary>
    private Vector3[] m_part_pos_offset;//体のパーツ位置オフセット（0:hips、1:chest、2:head）
	
    public Team m_team;  //編成
	public int m_team_idx;		//編成番号

	//--------------------------------------
	// プロパティ
	public BtlUnitOneData m_unit_data;		//ユニットデータ

	public bool m_ai_stop;			//AIストップ
	public BtlMotionData m_motion_data;	//モーションデータ
	public AttackData m_attack_data;			//攻撃データ
	public ClUnitTypeData m_cl_unit_type_data;
	public SvUnitTypeData m_sv_unit_type_data;

	//描画用
	public bool m_item_drop;	//アイテムを落とすか

	public bool m_debug_draw_move;

	/// <summary>
	/// Pitch currently added to the chest or hip bone, in degrees. LateExecChestRot eases it toward
	/// m_tgt_chest_rot_x.
	/// </summary>
	public float m_chest_rot_x;
	/// <summary>
	/// Target pitch, set from the aim at a fly object's target in SetFlyObject. ChangeMotionAfter
	/// resets it to zero.
	/// </summary>
	public float m_tgt_chest_rot_x;

	// 最初に発射したFlyObject の idx
	public int m_first_fly_idx;

	// 直前のウェーブ終了フレーム
	public int m_se_end_frame;

	//--------------------------------------.
	public override int GetEffectPlayStockMax() { return BtlDef.EFF_STOCK_CHARA_MAX; }

	/// <summary>
	/// Derived classes give the prefab name. Load appends it to BtlDef.CHARA_MDL_PATH and adds
	/// ".prefab".
	/// </summary>
	public abstract string GetMdlName(int pl_idx);

    //--------------------------------------.
    public virtual void Load(BtlPlayer my_player, BtlPlayer en_player,int unit_id, int unit_type_cl_id, int unit_type_sv_id, int pl_idx, int ship_idx, int idx)
	{
		// The base registers the object as type CHARA. The ID fields are stored before anything
		// else because the later steps read the unit type tables.
		base.Load(my_player, en_player,BTL_OBJ_TYPE.CHARA, pl_idx, ship_idx, idx);
		
		m_unit_id = unit_id;
		m_unit_type_cl_id = unit_type_cl_id;
		m_unit_type_sv_id = unit_type_sv_id;

		//パラメーター用データ読み込み
        m_param = new CharaSoldierParam();

		//モデル関連パーツ
		m_model_base = new CModelBase();
		// The prefab needs a child named CommonAnimation. The model is loaded under it, and
		// SetDamageMotion plays clips on its Animation component.
		m_common_animation = gameObject.transform.FindChild("CommonAnimation");


		//キャラクター基本パラメータ初期化＆読み込み
		m_cl_unit_type_data = DataTableManager.GetData<ClUnitTypeData>(unit_type_cl_id);
		// The server-side table is read with a fallback chain (see GetSvUnitTypeData), so this
		// field is never null.
		m_sv_unit_type_data = GetSvUnitTypeData(unit_type_sv_id);

		//キャラクターモデル読み込み
		string file_name = BtlDef.CHARA_MDL_PATH + GetMdlName(pl_idx) + ".prefab";
		m_model_base.Load(file_name, m_common_animation.transform);
		// The model stays hidden until Setup; Init hides it again.
		m_model_base.SetActive(false);

		Vector3 rel_pos = Vector3.zero;
		m_model_base.m_mdl.transform.localPosition = rel_pos;

		// The buffer is allocated once here and reused by every CalcNextCell call, which fills it
		// through a ref argument.
		m_pass_neighbor_cell_idx = new int[8];
		m_last_tgt_get_data = new TargetGetData();

		//移動制御管理生成
		LoadCharaMoveController();

		//攻撃データ読み込み
		if( m_cl_unit_type_data.attack_id != 0 )
		{
			m_attack_data = DataTableManager.GetData<AttackData>(m_cl_unit_type_data.attack_id);
		}
		
		// Damage and FixedDamage raise eventDamaged with the amount and a label type so the sprite
		// manager can show the number. The handler is added again on each Load call.
		this.eventDamaged += BtlMain.GetBtlMain().m_sprite_manager.m_bdlm.OnDamaged;
	}
	
	//SVユニットデータを取得する。
	public SvUnitTypeData GetSvUnitTypeData(int unit_type_id)
	{
		// Lookup order: test mode gets a blank record; otherwise the requested ID, then ID 1, then
		// a blank record. For example, a missing ID 57 with ID 1 present returns the entry for ID
		// 1.
		if( TestDefine.TEST_MODE )
		{
			// テスト用
			return new SvUnitTypeData();
		}
		Dictionary<int,SvUnitTypeData> data = BaseDataManager.GetBaseData().unitTypeList;
		
		if( data.ContainsKey(unit_type_id) )
		{
			return data[unit_type_id];
		}
		else
		{
			unit_type_id = 1;
			if( data.ContainsKey(unit_type_id) )
			{
				return data[unit_type_id];
			}
			else
			{
				return new SvUnitTypeData();
			}
		}
	}
	
	/// <summary>
	/// CheckTgtType uses this to tell SOLDIER targets from HERO targets. Derived hero classes
	/// return true.
	/// </summary>
	public virtual bool IsHero()
	{
		return false;
	}

	public virtual void SetLoadFly()
	{
		// Registers this unit's attack data with the fly manager under its player index.
		BtlMain.GetBtlMain().m_fly_manager.SetLoadFlyAttackID( m_attack_data, m_pl_idx ) ;
	}

	//キャラクター移動管理生成
	public void LoadCharaMoveController()
	{
		// FLY gets the flying controller. Every other move type falls back to the ground
		// controller.
		if (m_cl_unit_type_data.move_type == BTL_MOVE_TYPE.FLY) {
			m_move_cont_fly = new CharaMoveControllerFly();
			m_move_controller = m_move_cont_fly;
		} else {
			m_move_cont_ground = new CharaMoveControllerGround();
			m_move_controller = m_move_cont_ground;
		}
		m_move_controller.Load(this);
	}
	
    //--------------------------------------.
    public override void Init()
	{
		base.Init();
		
		// 存在しない
		m_exist = CHARA_EXIST.OFF;
		// 生きている
		m_state = CHARA_STATE.LIVE;
		// モデル非表示
		m_model_base.SetActive(false);
		// 攻撃タイマー
		m_attack_timer = 0.0f;
		// 消滅タイマー
		m_dead_timer = 0.0f;
		//ターゲット指定
		m_tgt_object = null;

		// Init puts the object back on layer 8. SetDead and the private SetHukitobi move it to
		// layer 11.
		gameObject.layer = 8;
		
		m_motion_id = BTL_MOTION.IDLE;
		// The motion data has to match m_motion_id from the start, because LateExecChestRot,
		// IsMuteki and SetNextMotion read m_motion_data before any motion change.
		m_motion_data = DataTableManager.GetData<BtlMotionData>((int)m_motion_id);
		m_next_motion_id = BTL_MOTION.NONE;
		m_attack_tgt_lock = false;
		// Offsets each character's first target search by its index: index 3 searches at 0.03 s
		// and index 10 at 0.10 s, so the searches fall on different frames.
		m_tgt_recalc_timer = 0.0f + (((float)m_index) * 0.01f);		//オブジェクトが重ならないように
		m_is_attack_state = false;
		m_tgt_recalc = false;
		m_play_anim_name = null;
		m_target_cursor_displayed = false;

		m_old_trans_pos = Vector3.zero;
		m_now_trans_pos = Vector3.zero;

		m_dead_rot_z = 0;
		m_ai_stop = false;
		m_cross_fade = false;
		m_cannoneer_mode = false;
		m_tgt_chest_rot_x = 0.0f;
		m_chest_rot_x = 0.0f;

		// -1 means that no fly object has been fired yet and that no sound wave has ended in this
		// motion.
		m_first_fly_idx = -1;
		m_se_end_frame = -1;

		// Resets the controller that Load created. A character that skipped Load fails here.
		m_move_controller.Init();
		
		// 攻撃力設定
		m_attack_power = m_cl_unit_type_data.attack_power;
		m_team = null;
		m_team_idx = -1;
		// Read back by SetDispSpriteBaseData as the HP gauge display time.
		m_hp_disp_time = m_cl_unit_type_data.hp_disp_time;
		
		// Clears all eight neighbour slots to the "absent" marker.
		for( int i = 0; i < 8; i ++ )
		{
			m_pass_neighbor_cell_idx[i] = -1;
		}
    }
	
	//--------------------------------------
	// 船セルに配置する。
	private void SetCellPosAttach(int ship_pl_idx,int ship_idx,int cell_idx)
	{
		// Snaps only the height to the cell centre and keeps the current X and Z. The second
		// SetPosition argument is passed as true for this snap.
		Vector3 cell_pos = GetShipCellCenterPosition(ship_pl_idx,ship_idx,cell_idx);
		Vector3 my_pos = GetPosition();
		
		my_pos.y = cell_pos.y;
		
		m_move_controller.SetPosition(my_pos,true);
	}
	
	/// <summary>
	/// Returns true for ALL, for ATTACK only when this unit's side is ATTACK, and for DEFENSE only
	/// when it is DEFENSE. Any other value gives false. It does not write m_ai_stop itself; Setup
	/// and GoShip assign the result.
	/// </summary>
	public bool SetUnitAIStop(UNIT_AI_STOP unit_ai_stop)
	{
		bool ai_stop = false;
		
		if (unit_ai_stop == UNIT_AI_STOP.ALL)
		{
			ai_stop = true;
		}
		else if(unit_ai_stop == UNIT_AI_STOP.ATTACK)
		{
			if(GetMyAD() == AD_TYPE.ATTACK)
			{
				ai_stop = true;
			}
		}
		else if(unit_ai_stop == UNIT_AI_STOP.DEFENSE)
		{
			if(GetMyAD() == AD_TYPE.DEFENSE)
			{
				ai_stop = true;
			}
		}
		
		return ai_stop;
	}
	
	/// <summary>
	/// Must follow Load and Init. It shows the model, parents and positions the character, reads
	/// the ship indices, and then computes the stats last.
	/// </summary>
	public virtual void Setup(CharaBaseSetupData setup_data)
	{
		//モデル表示
		m_model_base.SetActive(true);
        // 存在する
        m_exist = CHARA_EXIST.ON;
		// 親
        transform.parent = setup_data.parent;
        // 位置設定
        SetForcePosition(setup_data.pos);
		// 所属船
		m_ship_pl_idx = setup_data.ship_pl_idx;
		// m_ship_idx is the ship the character stands on now. m_my_ship_idx keeps the ship it
		// started on, which IsCheckMyShipBoarding and the cannoneer logic compare against.
		m_ship_idx = setup_data.ship_idx;
		m_my_ship_idx = setup_data.ship_idx;
        // 半径
        m_radius = m_cl_unit_type_data.col_radius;
        // マスト移動データ初期化
        m_obj_mast_data.Init();
		// 自動停止
		m_ai_stop = SetUnitAIStop(m_cl_unit_type_data.unit_ai_stop);
		// 初期向き
        transform.rotation = Quaternion.Euler(0.0f, setup_data.rot_y, 0.0f);
		
		
		
		// This is evaluated after the ship indices are set, because it needs
		// IsCheckMyShipBoarding.
		m_cannoneer_mode = IsCannoneerMode();
		
		// マスト移動情報の設定
		if(setup_data.mast_idx != -1 && setup_data.mast_yard_idx != -1)
		{
			// Mast placement needs both a mast and a yard index. It also turns character collision
			// off, so CharaCollision ignores this unit while it is on the mast.
			m_obj_mast_data.mast_state = MAST_STATE.WAIT;
			m_obj_mast_data.mast_idx = setup_data.mast_idx;
			m_obj_mast_data.yard_idx = setup_data.mast_yard_idx ;
			m_obj_mast_data.node_idx = setup_data.node_idx ;							// ノード番号を受け取る
			m_move_controller.m_chara_col_nasi = true;		//コリジョン無し
		}

		//モデル移動コントローラ起動
		int now_cell_idx = GetShipCellIdx(m_ship_pl_idx,m_ship_idx,setup_data.def_pos);
		// The cell comes from def_pos, not from the current position. With ship indices of -1,
		// GetShipCellIdx falls back to ship 0 of player 0.
		m_move_controller.Setup(now_cell_idx);

		// A result of -1 means def_pos lies outside the grid, and the position is left as it is.
		if( now_cell_idx != -1 )
		{
			//起動位置を補正
			SetCellPosAttach(m_ship_pl_idx,m_ship_idx,now_cell_idx);
		}
		
		// パーツの高さ情報の取得
		m_part_pos_offset = new Vector3[3];
		SkinnedMeshRenderer smr = m_model_base.m_mdl.GetComponentInChildren<SkinnedMeshRenderer>();
		if (smr != null)
		{
			m_part_pos_offset[(int)OBJ_PART_TYPE.BOTTOM] = Vector3.zero;
			// Offsets are taken while the character stands at its final setup position, so
			// GetPartPos stays correct as it moves.
			m_part_pos_offset[(int)OBJ_PART_TYPE.CENTER] = (smr.bounds.center - GetPosition());
			m_part_pos_offset[(int)OBJ_PART_TYPE.TOP] = m_part_pos_offset[(int)OBJ_PART_TYPE.CENTER];
			m_part_pos_offset[(int)OBJ_PART_TYPE.TOP].y += smr.bounds.extents.y;
		}
		
		m_team = setup_data.team;
		m_team_idx = setup_data.team_idx;
		m_unit_data = setup_data.unit_data;
		m_item_drop = setup_data.item_drop;
		// The height is set equal to the radius, which matches the sphere collision type set next.
		m_height = m_radius;
		m_coli_type = BTL_OBJ_COLI_TYPE.SPHERE;

        // Runs last because it needs m_unit_data, which was just assigned.
        SetParam(m_unit_data, setup_data.remain_hp_rate);
    }
	
	/// <summary>
	/// Applies only when the current ship has sunk. The character leaves it, is marked as in the
	/// ocean, is parented to the battle world and drops to the ocean surface height.
	/// </summary>
	public void SetMyShipDeadCondition()
	{
		//自分の船が沈んだかチェック
		if(CheckShipDead( m_ship_pl_idx, m_ship_idx))
		{
			m_ship_idx = -1;
			m_ship_pl_idx = -1;
			m_move_controller.m_ocean = true;
			transform.parent = BtlMain.GetBtlMain().m_btl_world.transform;
			Vector3 pos = GetPosition();
			pos.y = BtlMain.GetBtlMain().GetOceanHeight();
			SetForcePosition(pos);
		}
	}

    // デバック用
    public virtual int GetDebugHpParam(int lv)
    {
        return 100;
    }

    // デバック用
    public virtual int GetDebugAtkParam(int lv)
    {
        return 100;
    }

	//攻撃パラメータ計算
	public override void CalcAttackParam()
	{
		// Attack power is the stored atk scaled by the fixed SIM_PARAM_CHANGE_RATE. The bonus is
		// looked up separately.
		m_attack_param.power = ( m_param.atk * BtlDef.SIM_PARAM_CHANGE_RATE );
		m_attack_param.bonus = GetAttackBonus();
	}
	
    //--------------------------------------.
    public virtual void SetParam(BtlUnitOneData unit_one_data, float remain_hp_rate)
    {
        // Clears all stats first, so fields that a branch does not set stay at their Init values.
        m_param.Init();

        // An HP of 0 in the unit data selects the debug stats (100 HP, 100 attack in this class).
        // That path leaves the ship attack fields unset and skips the hard-mode scaling.
        if ( unit_one_data.hp == 0 )
        {
            m_param.hp = GetDebugHpParam( unit_one_data.lv );
            m_param.max_hp = m_param.hp;
            m_param.atk = GetDebugAtkParam( unit_one_data.lv );
        }
        else
        {
            m_param.hp = unit_one_data.hp;
            m_param.max_hp = unit_one_data.hp;
            m_param.atk = unit_one_data.atk;

            m_param.ship_atk_power = unit_one_data.ship_atk_power;
            m_param.ship_atk_speed = unit_one_data.ship_atk_speed;
			
			//ハードモード対応
			SetHardModeRatio(ref m_param);
        }
    }
	
	//ハードモード用の変更比率をセット
	void SetHardModeRatio(ref CharaSoldierParam param)
	{		
		// Hard-mode scaling only applies to enemy units, and only when the battle provides a ratio
		// map. The casts truncate: HP 1000 × 1.5 gives 1500, and attack 333 × 1.1 gives 366. Max
		// HP is set equal to the scaled HP.
		if (BtlFunc.GetPlayerType(m_pl_idx) != PLAYER_TYPE.ENEMY)
		{
			return;
		}
		SvMapData map = BtlMain.GetBtlMain().GetHardModeRatioMapData();
		if( map == null ) return ;
		
		//強化比の値設定
		m_param.hp = (int)(((float)m_param.hp)  * map.hero_hp_ratio);
		m_param.max_hp = m_param.hp;
		m_param.atk = (int)(((float)m_param.atk) * map.hero_atk_ratio);
		m_param.ship_atk_power = (int)(((float)m_param.ship_atk_power) * map.hero_cannon_skill_ratio);
		m_param.ship_atk_speed = (int)(((float)m_param.ship_atk_speed) * map.hero_cannon_interval_ratio);
	}
	
	
    //毎フレームの処理
    public override void Exec()
	{
		if( IsExist() )
		{
			// The character scale is read from the debug manager on every frame.
			m_base_scale = Vector3.one * SingletonBase<DebugManager>.Instance.GetCharacterScale();
			
			//モデル基本制御
			BtlFunc.PROFILE_START("CHARA BASE",BtlFunc.PROFILE_LV_CLASS);
 			// ExecDead runs even after the model is hidden, which is what lets the DEAD_WAIT stage
 			// finish counting down.
 			base.Exec();
			//毎フレームの死亡確認処理。
			ExecDead();
			BtlFunc.PROFILE_END(BtlFunc.PROFILE_LV_CLASS);

			//モデル表示中のみ
			if( m_model_base.m_mdl.activeSelf )
			{
				//モデルの移動
				BtlFunc.PROFILE_START("CHARA CONTROL",BtlFunc.PROFILE_LV_CLASS);
				// Movement, motion and AI only run while the model is active. After ExecDead hides
				// it, only the death timers keep running.
				m_move_controller.ExecModelMove();
				BtlFunc.PROFILE_END(BtlFunc.PROFILE_LV_CLASS);

				//モデルの姿勢制御
				BtlFunc.PROFILE_START("CHARA MOTION",BtlFunc.PROFILE_LV_CLASS);
				ExecMotion();
				BtlFunc.PROFILE_END(BtlFunc.PROFILE_LV_CLASS);

				// Dead characters still move and animate through their death motion, but they no
				// longer think, attack or show the gauge.
				if( IsLive() )
				{
					//AIモデルの制御
					ExecActionOneCycle();
				
					//プレイヤーキャラの時は HP GAUGE を表示する
					BtlFunc.PROFILE_START("CHARA HP GAUGE",BtlFunc.PROFILE_LV_CLASS);
					// The base class never shows a gauge here. Derived classes that return true
					// from IsHPDisp refresh it every frame.
					if ( IsHPDisp() ) 
					{
						SetDispSprite(BtlFunc.GetHPGaugeType(m_pl_idx, true));
					}												
					BtlFunc.PROFILE_END(BtlFunc.PROFILE_LV_CLASS);
				}
			}
	    }
	}

	public void ExecAuto()
	{
		// Runs on its own entry point, separate from Exec, but only under the same conditions the
		// AI uses.
		if (IsExist() && m_model_base.m_mdl.activeSelf && IsLive())
		{
			
			ExecSkillAuto();
			
		}
	}

	public virtual void ExecSkillAuto()
	{
		
	}
	public virtual bool IsHPDisp()
	{
		return false;
	}

	public bool IsNotAiStop()
	{
		// Both the owning player and this unit have to be unpaused, and the STOP, REFRAIN_ATTACK,
		// REFRAIN_DAMAGE and FULL_COUNTER status timers all have to be at or below zero.
		if (m_my_player.m_ai_stop == false && m_ai_stop == false 
		    && m_st_change_time[(int)STATUS_CHANGE_TYPE.STOP]			<= 0
		    && m_st_change_time[(int)STATUS_CHANGE_TYPE.REFRAIN_ATTACK]	<= 0
		    && m_st_change_time[(int)STATUS_CHANGE_TYPE.REFRAIN_DAMAGE]	<= 0
		    && m_st_change_time[(int)STATUS_CHANGE_TYPE.FULL_COUNTER]	<= 0
		    )
		{
			return true;
		}
		return false;
	}
	
	//フレーム分の思考処理
	public virtual void ExecActionOneCycle()
	{
		//AI計算、状態計算を行う
		BtlFunc.PROFILE_START("CHARA AI",BtlFunc.PROFILE_LV_CLASS);
		// Order per frame: the AI picks or drops a target, the move controller then moves toward
		// it, and the attack step runs last. Movement runs even while the AI is stopped.
		if (IsNotAiStop())
		{
			ExecAiCore();
		}
		else
		{
			ExecAiStop();
		}
		BtlFunc.PROFILE_END(BtlFunc.PROFILE_LV_CLASS);

		//移動の条件をチェックして移動
		BtlFunc.PROFILE_START("CHARA MOVE",BtlFunc.PROFILE_LV_CLASS);
		m_move_controller.Exec();
		BtlFunc.PROFILE_END(BtlFunc.PROFILE_LV_CLASS);

		//攻撃
		BtlFunc.PROFILE_START("CHARA ATTACK",BtlFunc.PROFILE_LV_CLASS);
		// The stop state is checked a second time because ExecAiCore or the move step may have
		// changed it.
		if (IsNotAiStop())
		{
			ExecAttack();
		}
		BtlFunc.PROFILE_END(BtlFunc.PROFILE_LV_CLASS);
	}
	
	public override void LateExec ()
	{
		// The chest tilt runs before the existence check, so it is applied in every late update.
		LateExecChestRot();
		
		if( IsExist() )
		{
			if (m_shadow != null)
			{
				m_shadow.LateExec();
			}
		}
	}
	
	// 胸の回転
	void LateExecChestRot()
	{
		// Flying units tilt the hip bone and all others tilt the chest. During attack motions the
		// target is clamped, to -10..40 for flyers and -10..30 for others, and the current angle
		// moves 30% or 20% of the remaining gap per frame. Outside attacks it eases at 20% with no
		// clamp.
		Transform chest = null;
		if (m_cl_unit_type_data.unit_type == UNIT_TYPE.FLY) 
		{
			chest = m_model_base.GetNodeTransform("hip");
		}
		else
		{
			chest = m_model_base.GetNodeTransform("chest");
		}
		
		if (m_motion_data.motion_atk_type != MOTION_ATTACK_TYPE.NONE) 
		{
			// 攻撃中
			if (m_cl_unit_type_data.unit_type == UNIT_TYPE.FLY) 
			{
				m_tgt_chest_rot_x = BtlFunc.Clampf(m_tgt_chest_rot_x, -10, 40);
				// Example: with a target of 30 and a current value of 0 on a ground unit, the
				// angle goes to 6, then 10.8, then 14.64, approaching 30.
				m_chest_rot_x += (m_tgt_chest_rot_x - m_chest_rot_x) * 0.3f;
			}
			else 
			{
				m_tgt_chest_rot_x = BtlFunc.Clampf(m_tgt_chest_rot_x, -10, 30);
				m_chest_rot_x += (m_tgt_chest_rot_x - m_chest_rot_x) * 0.2f;
			}
		}
		else 
		{
			m_chest_rot_x += (m_tgt_chest_rot_x - m_chest_rot_x) * 0.2f;
		}
		
		if (chest != null) 
		{
			Vector3 new_angle = Vector3.zero;
			// The eased pitch is added to the bone's current X Euler angle, and Y and Z are kept.
			// The bone is skipped when the node is missing.
			new_angle.x = chest.rotation.eulerAngles.x + m_chest_rot_x;
			new_angle.y = chest.rotation.eulerAngles.y;
			new_angle.z = chest.rotation.eulerAngles.z;
			chest.rotation = Quaternion.Euler(new_angle);
		}
	}

	public virtual float GetGravity()
	{
		return m_move_controller.GetGravity();
	}
	
	
	//--------------------------------------
	// Get

	public bool IsExist()
	{
		if( m_exist == CHARA_EXIST.ON ) return true ;
		return false ;
	}
	
	public override Vector3 GetPosition()
	{
		return transform.position ;
	}
	
	public override Vector3 GetNodePos( BTL_NODE node )
	{
		// LOCATE comes from the base object's transform. Every other node is looked up on the
		// loaded model.
		if( node == BTL_NODE.LOCATE ) return base.GetNodePos( node ) ;
		return m_model_base.GetNodePos( node ) ;
	}

	public override Quaternion GetNodeRotation( BTL_NODE node )
	{
		if( node == BTL_NODE.LOCATE ) return base.GetNodeRotation( node ) ;
		return m_model_base.GetNodeRotation( node ) ;
	}

	public override Transform GetNodeTransform( BTL_NODE node )
	{
		if( node == BTL_NODE.LOCATE ) return base.GetNodeTransform( node ) ;
		return m_model_base.GetNodeTransform( node ) ;
	}

	public void SetForcePosition(Vector3 pos)
	{
        // The previous position is recorded before the move, so m_old_trans_pos and
        // m_now_trans_pos describe this jump.
        m_old_trans_pos = transform.position;
        m_now_trans_pos = pos;
        transform.position = pos;
	}
	
	public override Quaternion GetRotation()
	{
		return transform.rotation ;
	}

	public override float GetRadius()
	{
		return m_radius;
	}

	public override float GetHeight()
	{
		return m_height;
	}

	public override bool IsLive()
	{
		if( IsExist() && m_state == CHARA_STATE.LIVE ) return true ;
		return false ;
	}

	//指定されたパーツの位置ベクトルを返す
	public override Vector3 GetPartPos(OBJ_PART_TYPE part_type)
	{
		// Needs Setup to have allocated the offsets. Before that the array is null.
		return (GetPosition() + m_part_pos_offset[(int)part_type]);
	}

	//--------------------------------------
	// Set

	public void HitShip( int ship_pl_idx, int ship_idx, Transform parent )
	{
		// Landing on a ship makes it the current ship, ends a knock-back motion, parents the
		// character to the given transform and tells the controller. Boarding an enemy-owned ship
		// then starts the fight.
		m_ship_idx = ship_idx;
		m_ship_pl_idx = ship_pl_idx;

		SetDamageMotionOnHit();

		transform.parent = parent;
		m_move_controller.HitShip();

		//船に侵入を検知した場合
		CheckSetFight(ship_pl_idx, ship_idx);
	}
	
	//船に侵入を検知した場合
	private void CheckSetFight(int ship_pl_idx, int ship_idx)
	{
		// Compares the ship owner just stored with this unit's player. On a foreign ship, the
		// enemy player is put into the fight state for that ship.
		if (m_ship_pl_idx != m_pl_idx)
		{
			//敵がいれば戦闘状態になる
			m_en_player.SetFightShip(ship_idx);
		}
	}

	public virtual void HitOcean()
	{
		m_ship_idx = -1 ;
		m_ship_pl_idx = -1 ;
		
		// The character is detached from any ship and its pitch and roll are cleared, keeping only
		// its yaw, before the controller handles the landing.
		transform.parent = BtlMain.GetBtlMain().m_btl_world.transform;		//海判定の前に船の上に居ることは無いので、親を解除しておく。
		transform.rotation = Quaternion.Euler(0, GetRotY(), 0);	//こちらも落下前に出来るだけY軸は回転しておかない

		m_move_controller.HitOcean();
		
		SetDamageMotionOnHit();
		
		//Swim開始時+[水柱]エフェクトプレイ
        SetEffectPlay(EFFECT_PLAY_UNIT_WATERPOLE, 0f, 0f, false, false, -1f, false);		
		
		
		// If a win motion was playing, it is replayed so that SetWinMotion can pick the swim
		// variant through m_move_controller.m_ocean.
		if( IsWinMotion() )
		{
			SetWinMotion();
		}
	}

	//ダメージを受けて、落ち下げる状態なら、ワリコミして敵を探してくれなくなる。
	public void SetDamageMotionOnHit()
	{
		// Landing while alive in the knock-back motion forces IDLE, so a character that was thrown
		// back starts searching for enemies again.
		if( IsLive() && m_motion_id == BTL_MOTION.HUKITOBI )
		{
			SetForceMotion(BTL_MOTION.IDLE);
		}
	}

	/// <summary>
	/// Rotates the local push (tate along the facing, yoko to the side) by huki_rot_y degrees into
	/// world X and Z. For example, at 90° with tate 2 and yoko 0 the speed becomes X 2, Z 0.
	/// Components that are zero leave the speed unchanged, and nothing changes while the character
	/// is already in HUKITOBI.
	/// </summary>
	public void SetHukitobi(ref Vector3 speed, float tate, float yoko, float takasa,float huki_rot_y)
	{
		float sin = BtlFunc.BtlSin(BtlFunc.DEGtoRAD(huki_rot_y));
		float cos = BtlFunc.BtlCos(BtlFunc.DEGtoRAD(huki_rot_y));
		
		if (m_motion_id != BTL_MOTION.HUKITOBI)
		{
			if (BtlFunc.BtlAbsF(tate) > 0 || BtlFunc.BtlAbsF(yoko) > 0)
			{
				speed.x = tate * sin + yoko * cos;
				speed.z = tate * cos - yoko * sin;
			}

			if (BtlFunc.BtlAbsF(takasa) > 0)
			{
				speed.y = takasa;
			}

		}
	}

	//ダメージ発生
	public override void Damage(BtlObject atk_object, ATK_TYPE atk_type, AttackData attack_data, AttackHitData hit_data, FlyObject fly_object, AttackParam attack_param, PassiveParam passive_param, float huki_rot_y)
	{
		//生きていない
		if (!IsLive())
		{
			// Damage is ignored for dead characters, outside BATTLE mode and while a stop wait is
			// pending. Otherwise the hit data is adjusted for defence conditions, counters are
			// checked, HP is reduced, and the death branch or the hit-reaction branch follows.
			return;
		}
		
		// 終了のみ
		if (BtlMain.GetBtlMain().m_mode != BATTLE_MODE.BATTLE)
		{
			return;
		}
		
		// ストップ中
		if (BtlMain.GetBtlMain().m_stop_wait_frame != -1 )
		{
			return;
		}

		//攻撃力減少状態などを反映
		AttackChange_DefenseCondition(ref hit_data);

		//反撃条件を満たしているかチェック
		if (IsCounterAttack(atk_object, attack_data, hit_data))
		{
			// A counter-eligible hit is absorbed completely: a full counter takes priority over a
			// vanish counter, and both return before any HP is lost.
			if (IsFullCounterWait())
			{
				SetFullCounterAttack(atk_object, fly_object);
				return;
			}
			else if (IsCounterVanishWait())
			{
				SetCounterVanishAttack(atk_object, fly_object);
				return;
			}
		}

		// The guard rate is only used for the damage label in the UI event below.
		float guard_rate = GetGuardRate();

		bool critical = false;
		float damage = BtlFunc.CalcDamagePoint(out critical, atk_object, this, hit_data, fly_object);

		// ダメージ加算
		int old_hp = m_param.hp;
		// Whether the attacker's limit-over mode applies decides how SetHPDamage uses max HP and
		// the shield.
		bool limit_heal = atk_object.IsLimitOverDamage();
		SetHPDamage(ref m_param.hp, ref m_param.shield_hp, m_param.max_hp, (int)damage, limit_heal);

        // 戦果加算
		BtlMain.GetBtlMain().m_game_param.AddAttackDamage(atk_object, (int)damage);
		
		// ヒットSE
		if (attack_data.hit_se != "NONE")
		{
			SeManager.PlaySE(attack_data.hit_se);
		}
		
		//スタン活性状態になるまでのHPゲージを減らす
		{
			// The game total is based on the HP actually lost, not on the computed damage. For
			// example, 500 HP falling to 420 reports -80 even if the shield absorbed part of a
			// larger hit.
			int damage_hp = old_hp - m_param.hp;
			BtlMain.GetBtlMain().m_game_param.ChangeHP(m_pl_idx, -damage_hp);
		}

		// 死亡
		if (m_param.hp <= 0)
		{
			// 吹き飛ぶ向き計算
			float tate = hit_data.d_tate + BtlDebugParam.DBGPRM.HIT_ADD_TATE;
			// Lethal hits use the d_ (death) push values plus the debug offsets, so a killing blow
			// can throw harder than a normal hit.
			float yoko = hit_data.d_yoko + BtlDebugParam.DBGPRM.HIT_ADD_YOKO;
			float takasa = hit_data.d_takasa + BtlDebugParam.DBGPRM.HIT_ADD_TAKASA;
			SetHukitobi(ref m_move_controller.m_speed, tate, yoko, takasa, huki_rot_y);
			
			// 倒した側のふきとばし系スキル
			if (takasa > 0 && atk_object)
			{
				// The attacker's knock-back skills only trigger when the kill launches the body
				// upward.
				atk_object.CheckAttackerKnockBackSkill(this, hit_data, fly_object);
			}
			
			// 吹き飛ぶ向き計算
			
			float rot_rad = BtlFunc.BtlATan2(m_move_controller.m_speed.x, m_move_controller.m_speed.z);
			float rot_y = BtlFunc.RADtoDEG(rot_rad) + 180.0f;
			transform.rotation = Quaternion.Euler(0, rot_y, 0);
			
			SetDeadCommon(atk_object, attack_data, hit_data, fly_object);
		}
		else
		{
			// ダメージ演出
			float tate = hit_data.tate + BtlDebugParam.DBGPRM.HIT_ADD_TATE;
			float yoko = hit_data.yoko + BtlDebugParam.DBGPRM.HIT_ADD_YOKO;
			float takasa = hit_data.takasa + BtlDebugParam.DBGPRM.HIT_ADD_TAKASA;
			// Whether knock-back applies depends on both attacker and defender (see
			// IsKnockBackOK). When it does not, the status change below also skips AI_STOP
			// effects.
			bool knock_back_ok = IsKnockBackOK(atk_object, this);
			if (knock_back_ok)
			{
				SetHukitobi(ref m_move_controller.m_speed, tate, yoko, takasa, huki_rot_y);
			}

			//被ダメ時は必ずanimation再生するよう強制修正
			Animation c_anim = m_model_base.m_mdl.GetComponent<Animation>();
			if (c_anim != null && !c_anim.isPlaying ){
				c_anim.Play() ;
			}

			// ヒットSE
			if (damage > 0) {
				SeManager.PlaySE(m_cl_unit_type_data.hit_se);
			}
			
			// 反撃対象
			if (IsCounter(atk_object, atk_type)) {
				// Only a counter-eligible attacker replaces the current target (see IsCounter).
				m_tgt_object = atk_object;
			}
			
			// ダメージモーション
			SetDamageMotion(hit_data.damage_mot);
			
			// 吹き飛び対応
			if (knock_back_ok)
			{
				// 技にダメージモーションが設定されている場合はふきとばしモーションを付けてイイ
				if (attack_data.damage_motion != BTL_MOTION.NONE) 
				{
					// A knock-back damage motion with zero upward push would never launch. The
					// push is raised to 0.1 so the launch branch below still runs, after the debug
					// warning.
					if (takasa <= 0 && attack_data.damage_motion == BTL_MOTION.HUKITOBI) 
					{
						BtlFunc.DEBUG_WARNING("ふきとびモーションが設定されているのにhit_dataのふきとび速度のtakasa設定がゼロになっている。AttackID : " + attack_data.key.id.ToString() + " HitID : " + hit_data.key.id.ToString());
						BtlFunc.DEBUG_BREAK();
						takasa = 0.1f;
					}
					// The damage motion interrupts only when its priority is at least the current
					// one. Pending effects and fly objects still waiting to spawn are cancelled.
					SetWarikomiMotion(attack_data.damage_motion, false);
					m_eff_play_controller.CancelEffectPlay() ;
					BtlMain.GetBtlMain().m_fly_manager.CancelWaitFlyObject(this);
				}
				
				// 吹き飛び
				if (takasa > 0)
				{
					// The push was applied above. This overload detaches the character from the
					// ship and cancels pathing so it can fall freely.
					SetHukitobi();

					// 倒した側のふきとばし系スキル
					if (atk_object)
					{
						atk_object.CheckAttackerKnockBackSkill(this, hit_data, fly_object);
					}
				}
			}

			//ステータス変化判定
			SetDamageStatusChange(atk_object, hit_data.status_change, !knock_back_ok);
		}
		
		// ダメージエフェクト演出
		if (critical && damage > 0)
		{
			// A critical hit with positive damage replaces the hit's own effect list with the
			// fixed strong-damage effect. Zero entries in that list are skipped.
			SetEffectPlay(EFFECT_PLAY_DAMAGE_UNIT_STRONG, huki_rot_y, 0, atk_object.IsNoTimeStop(),false,-1,false);
		}
		else 
		{
			for (int i = 0; i < hit_data.damage_eff_chara.Length; i ++)
			{
				if (hit_data.damage_eff_chara[i] != 0)
				{
					SetEffectPlay(hit_data.damage_eff_chara[i], huki_rot_y, 0, atk_object.IsNoTimeStop(), false, -1, false);
				}
			}
		}

		//キャラスキル攻撃ヒット時に 硬直解除を行う。
		if( atk_object.IsNoTimeStop() )
		{
			// A hit from an attacker that ignores time stop keeps this character's animation and
			// object running during the skill stop.
			BtlMain.GetBtlMain().m_skill_manager.AddSkillAnimation( m_model_base.m_mdl.GetComponent<Animation>() ) ;
			BtlMain.GetBtlMain().m_skill_manager.AddNoStopTimeObject( this, NO_TIME_STOP_TYPE.ALL ) ;
			BtlMain.GetBtlMain().m_skill_manager.SetNoTimeStopHit() ;
		}
		
		// UI用
		if (eventDamaged != null)
		{
			float dmg_cut_rate = BtlFunc.CalcPassiveDamageCutRate(atk_object, this);
			DAMAGE_LABEL_TYPE dmg_label_type = GetDamageLabelType(atk_object, this, GetPlayerType(), damage, guard_rate, dmg_cut_rate, critical);
			eventDamaged(this, damage, dmg_label_type, m_cl_unit_type_data.dmg_y);
		}

		// Attacks with not_awake set to 0 wake a stopped AI.
		if (attack_data.not_awake == 0)
		{
			SetAIStop(false);
		}
		
		SetDamageCutEffect(atk_object);
	}

	/// <summary>
	/// Same gates as Damage, but it takes a fixed amount and skips counters, knock-back, hit
	/// sounds, effects and limit-over healing. The label gets zero guard and cut rates.
	/// </summary>
	public void FixedDamage(float damage, BtlObject atk_object, AttackData attack_data, AttackHitData hit_data, FlyObject fly_object)
	{
		//生きていない
		if (!IsLive())
		{
			return;
		}
		// 終了のみ
		if (BtlMain.GetBtlMain().m_mode != BATTLE_MODE.BATTLE)
		{
			return;
		}
		// ストップ中
		if (BtlMain.GetBtlMain().m_stop_wait_frame != -1 )
		{
			return;
		}

		// ダメージ加算
		int old_hp = m_param.hp;
		SetHPDamage(ref m_param.hp, ref m_param.shield_hp, m_param.max_hp, (int)damage, false);
        // 戦果加算
		BtlMain.GetBtlMain().m_game_param.AddAttackDamage(atk_object, (int)damage);

		//スタン活性状態になるまでのHPゲージを減らす
		{
			int damage_hp = old_hp - m_param.hp;
			BtlMain.GetBtlMain().m_game_param.ChangeHP(m_pl_idx, -damage_hp);
		}

		// 死亡
		if (m_param.hp <= 0)
		{
			SetDeadCommon(atk_object, attack_data, hit_data, fly_object);
		}

		// UI用
		if (eventDamaged != null)
		{
			DAMAGE_LABEL_TYPE dmg_label_type = GetDamageLabelType(atk_object, this, GetPlayerType(), damage, 0.0f, 0.0f, false);
			eventDamaged(this, damage, dmg_label_type, m_cl_unit_type_data.dmg_y);
		}
	}

	/// <summary>
	/// An attacker that forces knock-back overrides a defender's knock-back immunity; otherwise
	/// immunity wins.
	/// </summary>
	private bool IsKnockBackOK(BtlObject atk_obj, BtlObject def_obj)
	{
		// 吹っ飛ばし
		if (atk_obj.IsForceKnockBack()) { return true; }
		
		// 吹っ飛び無効
		if (def_obj.IsKnockBackOff()) { return false; }
		
		return true;
	}
	
	private void SetDamageMotion(string damage_mot)
	{
		// "none" is the table value for no damage motion. The clip plays on the common animation,
		// not on the model.
		if (damage_mot != "none") 
		{
			m_common_animation.GetComponent<Animation>().Play(damage_mot);				//共通モーションを再生
		}
	}

	private void SetDamageStatusChange(BtlObject atk_object, int status_change, bool knock_back_off)
	{
		//ステータス変化
		if (status_change == 0)
		{
			return;
		}
		StatusChangeData status_change_data = DataTableManager.GetData<StatusChangeData>(status_change);
		// AI_STOP status changes are skipped for targets that cannot be knocked back. Every other
		// status applies, and three types then adjust the current target.
		if (status_change_data.st_type == STATUS_CHANGE_TYPE.AI_STOP)
		{
			//ノックバック出来ない相手だったら
			if (knock_back_off)
			{
				return;
			}
		}
		SetStatusChange(status_change, atk_object);
		
		//StatusChange着弾後の個別処理
		
		if (status_change_data.st_type == STATUS_CHANGE_TYPE.CHANGE_TGT_TYPE)
		{
			// 狙いを再計算
			m_tgt_object = null;
		}
		else if (status_change_data.st_type == STATUS_CHANGE_TYPE.PROVOKE)
		{
			// 挑発、自分に攻撃を一定時間限定でうけとる
			m_tgt_object = atk_object;
		}
		else if (status_change_data.st_type == STATUS_CHANGE_TYPE.TARGET_CHANGE_MY_TGT)
		{
			//自分が相手してる相手を変更する。
			SetTargetChangeMyTgt(atk_object);
		}
	}
	
	//倒された情報を計算する。
	public virtual void SetDefeatText(BtlObject atk_object)
	{
	}

	public virtual void DamageHPDisp()
	{
		SetDispSprite(BtlFunc.GetHPGaugeType(m_pl_idx, false));		//味方か敵かによって味方用か敵用かを選択
	}

	//--------------------------------------
	// 死亡
	public virtual void SetDead(float dead_timer)
	{
		// Moves to the world root on layer 11 and enters DEAD. A body that is not moving upward
		// gets the minimum timer of 0.1 s; otherwise dead_time is clamped to 0.1..100, so 250
		// becomes 100.
		gameObject.layer = 11;
        transform.parent = BtlMain.GetBtlMain().m_btl_world.transform;		//船から離れる

		m_state = CHARA_STATE.DEAD;
		
		if (m_move_controller.m_speed.y <= 0) {
			dead_timer = 0.1f;
		}
		
		// 消滅タイマー
		m_dead_timer = BtlFunc.Clampf(dead_timer, 0.1f, 100.0f);

		if (m_shadow != null)
		{
			// The shadow stops following the body.
			m_shadow.SetOwner(null);
		}
		m_param.hp = 0;
		m_ship_idx = -1;
		m_ship_pl_idx = -1;

		m_obj_mast_data.Init();

		// All status effects, pending effect plays, unarrived fly objects, looping effects and
		// path requests that belong to this character are cleared.
		StopStatusChangeEffect();
		m_eff_play_controller.CancelEffectPlay();
		BtlMain.GetBtlMain().m_fly_manager.CancelWaitFlyObject(this);		//到着前の飛翔体を消す
		EndEffectPlayAll();
		m_move_controller.CancelPathRequest();
		
		BtlMain.GetBtlMain().m_sprite_manager.ResetTargetMark(gameObject);

		// Death listeners run before the condition target mark is reset.
		if( eventDead != null )
		{
			eventDead();
		}
		BtlMain.GetBtlMain().m_sprite_manager.ResetConditionTargetMark(gameObject);
	}
	
	//ユニットが勝利した
	public virtual void SetGameClear(bool win)
	{
		// Clears the target whether the side won or lost. Only winners switch to a win motion.
		m_tgt_object = null;
		
		if(win)
		{
			SetWinMotion();
		}
	}
	
	public void SetGameClearChain()
	{
		m_move_controller.m_move_chain_win = true;
	}
	
	
	//WINモーションがセットされているか返す
	public bool IsWinMotion()
	{
		// Win motions are recognised by their RESULT priority.
		return ( m_motion_data.prio == BTL_MOT_PRIO.RESULT ) ;
	}
	
	public void SetWinMotion()
	{
		// Four variants, chosen by whether the character is in the ocean and whether it is a
		// cannoneer. They are forced, so no priority check applies.
		if(m_move_controller.m_ocean)
		{
			if(IsCannoneer())
			{
				SetForceMotion(BTL_MOTION.WIN_GUNNER_SWIM, true);
			}
			else
			{
				SetForceMotion(BTL_MOTION.WIN_SWIM, true);
			}
		}
		else
		{
			if(IsCannoneer())
			{
				SetForceMotion(BTL_MOTION.WIN_GUNNER, true);
			}
			else
			{
				SetForceMotion(BTL_MOTION.WIN, true);
			}
		}
	}

	//吹っ飛ぶ時に必要
	private void SetHukitobi()
	{
		// Prepares a launch. It sets the air flag, detaches from the deck, clears the ship indices
		// and mast data, and cancels pathing so the falling body is not held by the ship.
		gameObject.layer = 11;

		m_move_controller.m_air = true;
		
        transform.parent = BtlMain.GetBtlMain().m_btl_world.transform;		//甲板にいると引っかかるので、落下してる間は親ははずしておく。

		m_ship_idx = -1;
		m_ship_pl_idx = -1;
		
		m_obj_mast_data.Init();
		//PathCancel
		m_move_controller.CancelPathRequest();
	}
	
	//--------------------------------------
	// その他
	//--------------------------------------
    // 反撃条件チェック
	public bool IsCounter(BtlObject atk_object, ATK_TYPE atk_type)
	{
		// カウンター不可
		if( !m_cl_unit_type_data.do_counter ) return false ;
        // A unit without counters, a null attacker or a pending reserve point never counters. The
        // same holds for same-side attackers, attackers that forbid counters, a forced target
        // type, and fort sub-ships.
        if (atk_object == null) return false;
		
		//ターゲットを待っています。
		if( m_move_controller.m_reserve_point.IsValid() ) return false ;

		//攻撃者が自分な時はカウンターしない
		if (atk_object.m_pl_idx == m_pl_idx) { return false; }
		//攻撃者がカウンター不可な時もカウンターしない
		if (!atk_object.IsCounterOK()) { return false; }

		//タゲ強制指定時はカウンターしない
		if (m_force_tgt_type != BTL_TGT_TYPE.NONE) return false;

		ShipObject ship_obj = atk_object as ShipObject;
		if (ship_obj != null && ship_obj.m_owner.m_cl_ship_data.ship_type == BTL_SHIP_TYPE.FORT_SUB)
		{
			// 要塞の砦系はカウンターしない
			return false;
		}


		// Counter table: a NEAR unit counters only NEAR attacks, a LONG unit counters any attack,
		// and any other attack type never counters. A unit that already targets a character keeps
		// that target. A COUNTER_INVALID status on the attacker cancels the counter.
		bool counter = false;
		
		//近距離で攻撃していたらターゲット変更、戦闘開始。
		if( m_cl_unit_type_data.atk_type == ATK_TYPE.NEAR )
		{
			if( atk_type == ATK_TYPE.NEAR )
			{
				counter = true ;
			}
			else if( atk_type == ATK_TYPE.LONG )
			{
				counter = false ;
			}
		}
		else if( m_cl_unit_type_data.atk_type == ATK_TYPE.LONG )
		{
            counter = true ;
		}
		
		//既にキャラをターゲットにしている場合はカウンターしない。
		if( counter && m_tgt_object != null )
		{
			if( m_tgt_object.m_obj_type == BTL_OBJ_TYPE.CHARA )
			{
				counter = false ;
			}
		}


		//反撃無効にしておく
		if (atk_object.m_st_change_time[(int)STATUS_CHANGE_TYPE.COUNTER_INVALID] > 0)
		{
			counter = false;
		}

		return counter;
	}
	
    // 死亡処理
	public void ExecDead()
	{
		// Two stages. For example, SetDead(0.5) leads after 0.5 s to the dead effect, the hidden
		// model and DEAD_WAIT with 1 s left, and after that second the character no longer exists.
		// While alive the timer is zero and nothing happens.
		if( m_dead_timer > 0.0f )
		{
			m_dead_timer -= GetFrameTime();
			//タイマーが0になったら指定物以外を非表示・消滅を開始する
			if( m_state == CHARA_STATE.DEAD )
			{
				if( m_dead_timer <= 0.0f )
				{
					//指定物体以外を非表示
					SetEffectPlay(m_cl_unit_type_data.dead_eff, GetRotY(),0, false,false,-1,false);
					m_model_base.SetActive(false);
					m_dead_timer = 1.0f ;
					m_state = CHARA_STATE.DEAD_WAIT ;
				}
			}
			else if( m_state == CHARA_STATE.DEAD_WAIT )
			{
				//1秒待って消滅処理を行う
				if( m_dead_timer <= 0.0f )
				{
					m_exist = CHARA_EXIST.OFF ;
				}
			}
		}
	}
	// 死亡 Force (消滅)
	public void ForceDead()
	{
		// Skips the timers and effects and removes the character at once. Only player-side units
		// update the ship selector's hero death display, using their original ship and team slot.
		m_param.hp = 0;
		m_model_base.SetActive(false);
		m_state = CHARA_STATE.DEAD_WAIT ;
		m_exist = CHARA_EXIST.OFF ;

		//プレイヤーの時は味方死亡の計算を行う
		if( BtlFunc.IsPlayer(m_pl_idx) )
		{
			//自分の船に居た時は、死亡ゲージを上昇させる
			BtlUI.Instance.shipSelector.SetHeroDead( m_my_ship_idx, m_team_idx ) ;
		}
	}
	
	//ヒットフレーム中かどうか
	public bool IsHitFrame(AttackHitData hit_data, float motion_timer)
	{
		// Both ends of the window are inclusive. The table frames plus the debug offsets are
		// converted to seconds at EXCEL_FRAME_RATE before they are compared with the motion timer.
		if (motion_timer >= BtlFunc.ChangeFrame2Sec(hit_data.start_f + BtlDebugParam.DBGPRM.HIT_ADD_START_FRAME, BtlDef.EXCEL_FRAME_RATE)
		 && motion_timer <= BtlFunc.ChangeFrame2Sec(hit_data.end_f   + BtlDebugParam.DBGPRM.HIT_ADD_END_FRAME, BtlDef.EXCEL_FRAME_RATE))
		{
			return true;
		}
		return false;
	}

	// = ターゲットの解除
	private void ExecAiCore()
	{
		//デバック停止機能
		if (BtlDebugParam.DBGPRM.DEBUG_PL_CHR_COM_OFF && BtlMain.GetBtlMain().GetPlayerAD(m_pl_idx) == AD_TYPE.ATTACK)
		{
			// Debug switches clear the target for the ATTACK or the DEFENSE side and skip the rest
			// of the AI.
			m_tgt_object = null;
			return;
		}
		else if (BtlDebugParam.DBGPRM.DEBUG_EN_CHR_COM_OFF && BtlMain.GetBtlMain().GetPlayerAD(m_pl_idx) == AD_TYPE.DEFENSE)
		{
			m_tgt_object = null;
			return;
		}

		// Once the timer reaches zero it requests a search on every frame until a search runs and
		// sets it back to one second.
		if (m_tgt_recalc_timer > 0.0f) {
			m_tgt_recalc_timer -= GetFrameTime();
		}
		else
		{
			// 狙いを再計算
			m_tgt_recalc = true;
		}

        // 死亡チェック
		if (m_tgt_object != null)
        {
            // The target is dropped when it dies, when it is a heal target that no longer needs
            // healing, or when a requested recalculation finds it out of range (IsRecalcTarget).
            if (!m_tgt_object.IsLive())
            {
                m_tgt_object = null;
                m_tgt_recalc = true;
				m_move_controller.ClearPathTime();
				m_next_motion_id = BTL_MOTION.NONE;
			} 
			else if (BtlFunc.IsHealTarget(GetBtlTgtType()) && m_tgt_object.IsHealTarget(IsLimitOverDamage()) == false)
			{
				// 回復なのに回復しきってる
                m_tgt_object = null;
                m_tgt_recalc = true;
				m_move_controller.ClearPathTime();
				m_next_motion_id = BTL_MOTION.NONE;
            }
            // 間合いが近付いたか
            else if (IsRecalcTarget() && m_tgt_recalc)
            {
                m_tgt_recalc = true;
                m_tgt_object = null;
				m_move_controller.ClearPathTime();
            }
        }
		
		// A valid reserve point cancels the search request, so a unit waiting for its reserved
		// spot keeps its current state.
		if( m_move_controller.m_reserve_point.IsValid() )
			m_tgt_recalc = false;

		//ターゲットの再計算
		if( m_tgt_recalc && m_tgt_object == null && !m_attack_tgt_lock )
		{
			// A new search runs only with no target and no attack lock. The attack state and the
			// request flag are cleared first.
			m_is_attack_state = false;
			m_tgt_recalc = false;
            m_tgt_recalc_timer = 1.0f; 
			FindTarget();
		}
		
		//砲撃員モードの更新
		m_cannoneer_mode = IsCannoneerMode();
	}
	
	//停止中
	private void ExecAiStop()
	{
	}

	// 間合いが近付いたか
	private bool IsRecalcTarget()
	{
        // Defence-side units check against their defence range; every other side uses the attack
        // range.
        AD_TYPE ad_type = GetMyAD();

		if(ad_type == AD_TYPE.DEFENSE)
		{
			if(IsRecalcDefenseTarget())
			{
				return true;
			}
		}
		else
		{
			if(IsRecalcAttackTarget())
			{
				return true;
			}
		}
		
		return false;
	}
	
	//タゲ指定を再利用する必要があるか判断する。
	private bool IsCheckTargetFindType()
	{
		// For ship-based find types, the target fails when it is not aboard any ship, or when this
		// is a cannoneer whose own ship is still afloat but who is not aboard it. A failure forces
		// a new search.
		OBJ_FIND_TYPE find_type=CalcFindType();
		if(find_type==OBJ_FIND_TYPE.SHIP||find_type==OBJ_FIND_TYPE.SAME_SHIP||find_type==OBJ_FIND_TYPE.MY_SHIP) {
			//ある船のなかまターゲットなのにオブジェクトのパラメータがない場合はfalse
			if(m_tgt_object.m_ship_pl_idx==-1||m_tgt_object.m_ship_idx==-1) {//明示判断用
				return false;
			}
			if(IsCannoneer()&&!CheckShipDead(m_pl_idx, m_my_ship_idx)&&!IsCheckMyShipBoarding()) {
				return false;
			}
		}
		return true;
	}

	//DEFENCE時のターゲットの再計算チェック
	private bool IsRecalcDefenseTarget()
	{
		// Provoke and forced-target statuses keep the target. Otherwise it is dropped when outside
		// the defence radius on the horizontal plane, outside the vertical band from search_low to
		// search_height, or not reachable by move type. Example: def_range 10 and an offset of (6,
		// 0, 9) give 36 + 81 = 117, which is above 100, so the target is dropped.
		bool ret = false;

		//挑発状態だと計算しない
		if( IsStatusChangeType(STATUS_CHANGE_TYPE.PROVOKE) ) return ret ;

		//無理やりターゲットを設定されている時も計算しない。
		if( IsStatusChangeType(STATUS_CHANGE_TYPE.TARGET_CHANGE_MY_TGT) ) return ret ;

		if(!IsCheckTargetFindType()) {
			return true;
		}
		
		Vector3 diff = m_tgt_object.GetPosition() - GetPosition();
		float length = ((diff.x * diff.x) + (diff.z * diff.z));
		float area = m_sv_unit_type_data.def_range;
		float area_length = area * area;
		if( (length > area_length) || diff.y > m_sv_unit_type_data.search_height || diff.y < m_sv_unit_type_data.search_low )
		{
			ret = true ;
		}
		
		//タゲを狙われている相手と 再検索する。 空中MOVEの敵はNEARのみの場合はロックオン不可
		if( !CheckTargetMoveType(m_tgt_object.GetMoveType(),GetMoveType(), GetAttackType()) )
		{
			ret = true ;
		}
		
		return ret ;
	}

	//ATTACK時のターゲットの再計算チェック
	private bool IsRecalcAttackTarget()
	{		
		// Same checks as the defence version, but the radius is attack_range plus the target's
		// radius: 5 + 1 gives 6, compared as 36 against the squared horizontal distance.
		bool ret = false ;

		//挑発状態だと計算しない
		if( IsStatusChangeType(STATUS_CHANGE_TYPE.PROVOKE) ) return ret ;
		
		//無理やりターゲットを設定されている時も計算しない。
		if( IsStatusChangeType(STATUS_CHANGE_TYPE.TARGET_CHANGE_MY_TGT) ) return ret ;

		if(!IsCheckTargetFindType()) {
			return true;
		}
		
		Vector3 diff = m_tgt_object.GetPosition() - GetPosition();
		float length = ( diff.x * diff.x ) + ( diff.z * diff.z ) ;
		float area = m_sv_unit_type_data.attack_range + m_tgt_object.GetRadius() ;
		float area_length = area * area ;
		//攻撃範囲にターゲットが入っていない場合はtrue
		//高さ検索範囲に入っていない場合はtrue
		if( length > area_length || diff.y > m_sv_unit_type_data.search_height || diff.y < m_sv_unit_type_data.search_low )
		{
			ret = true ;
		}
		//タゲを狙われている相手と 再検索する。 空中MOVEの敵はNEARのみの場合はロックオン不可
		if( !CheckTargetMoveType(m_tgt_object.GetMoveType(),GetMoveType(), GetAttackType()) )
		{
			ret = true ;
		}

		return ret ;
	}
	
	
	//探すターゲットの指定方法
	public OBJ_FIND_TYPE CalcFindType()
	{
        // キャラの指定を一旦貼っておくことにする
        OBJ_FIND_TYPE ret = m_cl_unit_type_data.find_type;
		
		//砲員の場合は要望を受けて指定をかえる
		if(ret == OBJ_FIND_TYPE.MY_SHIP && IsCannoneer())
		{
			// Only cannoneers with MY_SHIP change the table value. Enemy cannoneers search
			// everything once their own ship's base object is gone or dead; others switch to SHIP
			// once their own ship has sunk.
			if(BtlFunc.GetPlayerType(m_pl_idx) == PLAYER_TYPE.ENEMY)
			{
				//自分の船がいたら
				BtlObject my_ship_obj = GetMyShipBaseObject();
				
				// 船が無いとき
				if (my_ship_obj == null)
				{
					ret = OBJ_FIND_TYPE.ALL;
				}
				else
				{
					if( !my_ship_obj.IsLive() )
					{
						// 船が死亡時
						ret = OBJ_FIND_TYPE.ALL;
					}
				}
			}
			else
			{
				//自分の船がなかったらSHIP
				if( CheckShipDead( m_pl_idx, m_my_ship_idx ) )
				{
					ret = OBJ_FIND_TYPE.SHIP;
				}
			}
		}
		return ret ;
	}

	// 戦闘開始のために攻撃範囲を足す場合の攻撃タイプの取得
	public ATK_RANGE_TYPE GetAttackRangeType()
	{
		// An enemy cannoneer whose ship base object is missing or dead may move and fight
		// anywhere. All other cases use the table value.
		if(IsCannoneer() && BtlFunc.GetPlayerType(m_pl_idx) == PLAYER_TYPE.ENEMY)
		{
			// 砲撃員
			
			//自分の船がいたら
			BtlObject my_ship_obj = GetMyShipBaseObject();
			
			// 船が無いとき
			if (my_ship_obj == null)
			{
				return ATK_RANGE_TYPE.MOVE_ALL_RANGE;
			}
			else if(!my_ship_obj.IsLive())
			{
				// 船が死亡時
				return ATK_RANGE_TYPE.MOVE_ALL_RANGE;
			}
			
			// ここに来たら、船から離れていても戦闘する
		}
		
		return m_cl_unit_type_data.atk_range_type;
	}

	//ターゲットを探す
	public virtual void FindTarget()
	{
		// The target is cleared before the search, so it stays null when nothing is found. The
		// ATTACK side uses the normal search range. Every other side searches from zero out to the
		// defence range and, on success, tells the move controller to reset its movement.
		m_tgt_object = null;

        //タゲ取得方法取得（テーブルを指定する）
        BTL_TGT_TYPE tgt_type = GetBtlTgtType();
		
        // 自分は何プレイヤーの発射物を探すか？
        int find_player = BtlFunc.GetFindTargetPlayerIdx(m_pl_idx, tgt_type);

		//自分がDFで自分か、敵がATTACKで敵の時は通常探索
		AD_TYPE ad_type = GetMyAD();
		
        TargetGetData data = GetTargetGetData(false);

		if (ad_type == AD_TYPE.ATTACK )
		{
			//敵（OBJ）を探す
			m_tgt_object = BtlTargetSearch.GetDistAngleBtlObject(find_player, this, GetPosition(), data) ;
		}
		else
		{
			//範囲変更
			data.search_range_out = GetDefRange();
			// This writes into the shared m_last_tgt_get_data, so the defence range stays in it
			// until the next GetTargetGetData call.
			data.search_range_in = 0.0f;
			m_tgt_object = BtlTargetSearch.GetDistAngleBtlObject(find_player, this, GetPosition(), data);
			
			if (m_tgt_object != null)
			{
				//移動のリセット
				m_move_controller.FoundTarget();
			}
		}
	}
	
	private float GetDefRange()
	{
		//防衛範囲が無効の場合
		if (m_move_controller.m_def_range_off)
		{
			// With the defence range switched off, the search radius has no limit.
			return float.MaxValue;
		}
		return m_sv_unit_type_data.def_range;
	}
	
	
	//移動速度を返す
	public float GetMoveSpeed(bool swim)
	{
		//移動速度計算
		float speed = m_sv_unit_type_data.speed;
		// Speed = base × status buff rate × 0.01 × passive rate. For example, base 4 with a buff
		// rate of 120 and passive rates of 1 gives 4.8. Swimming multiplies in the swim passive
		// and OCEAN_MOVE_RATE instead of the move passive.
		float passive_rate = m_passive_param.add_speed_rate;
		if (swim)
		{
			passive_rate *= m_passive_param.swim_speed_rate;	//泳ぐカテゴライズ
			passive_rate *= BtlDef.OCEAN_MOVE_RATE;		//海の上
		}
		else
		{
			passive_rate *= m_passive_param.move_speed_rate;
		}
		
		speed *= BtlFunc.CalcStatusChangeBuffRate(m_st_change_rate[(int)STATUS_CHANGE_TYPE.MOVE_SPEED], m_st_change_rate[(int)STATUS_CHANGE_TYPE.MOVE_SPEED_ALL], m_st_change_rate[(int)STATUS_CHANGE_TYPE.FLY_SPEED])* 0.01f; 
		speed *= passive_rate;
		return speed;
	}

	/// <summary>
	/// Uses the same status buff percentage as the move speed, without the base speed or passives.
	/// </summary>
	public float GetSoldierMotionSpeed()
	{
		//ソルジャーのモーションスピード計算
		float rate = 1.0f;

		rate *= BtlFunc.CalcStatusChangeBuffRate(m_st_change_rate[(int)STATUS_CHANGE_TYPE.MOVE_SPEED], m_st_change_rate[(int)STATUS_CHANGE_TYPE.MOVE_SPEED_ALL], m_st_change_rate[(int)STATUS_CHANGE_TYPE.FLY_SPEED])* 0.01f; 
		
		return rate;
	}
	
	//--------------------------------------
	// 攻撃
	//--------------------------------------
	public void ExecAttack()
	{
		//ターゲットがいる間だけ、間合い計算と攻撃を行う
		if( m_tgt_object != null )
		{
			//戦闘中（キャラが移動していたらフラグは送らない）
			if( !m_tgt_object.IsAttackActionOK() ) return ;

			//マストを使った攻撃が可能かチェック
			if( !m_move_controller.IsMastAttackOK() ) return ;

			//攻撃タイマー、攻撃する度に- TIMEできめられる
			if( m_attack_timer > 0.0f )
			{
				// Attacks need a target that accepts attack actions and a mast position that
				// allows attacking. The timer only runs down while those hold.
				m_attack_timer -= GetFrameTime() * GetAttackSpeedRate() ;
			}
			else
			{
				// With the timer spent, the attack waits at zero until the condition and range
				// checks pass. The unit then faces the target, queues ATTACK_01, restarts the
				// timer and drops its path.
				Vector3 my_pos = GetPosition();
				Vector3 tgt_pos = m_tgt_object.GetPosition();
				
				float tgt_radius = m_tgt_object.GetRadius();
				
				//攻撃実行条件が満たされているか
				if( CheckAttackCondition() )
				{
					//攻撃可能範囲かチェック
					if( CheckAttackRange(my_pos, tgt_pos, tgt_radius ) )
					{
						Vector3 direc = tgt_pos - my_pos;
						float rot_rad = BtlFunc.BtlATan2(direc.x,direc.z);
						float rot_y = BtlFunc.RADtoDEG(rot_rad) ;
						
						transform.rotation = Quaternion.Euler( 0, rot_y, 0 ) ;
						//通常攻撃 -AI キャラは攻撃を待機しているため、ここでセットだけしておく
						SetNormalAttackMotion();
						// 次の攻撃までのタイマーリセット
						m_attack_timer = m_sv_unit_type_data.attack_time ;
						m_move_controller.ResetPath();
					}
				}
			}
		}
		
		// Hit and sound checks run every frame, whether or not a target exists, because an attack
		// motion already playing still has to land.
		if( IsCalcAttackHit() )
		{
			ExeCalcAttackHit();
			ExecCalcAttackSE();
		}
	}
	
	/// <summary>
	/// Outside a time stop hits are always computed. During a stop, only characters that ignore the
	/// stop and are in a skill motion keep computing hits.
	/// </summary>
	public override bool IsCalcAttackHit()
	{
		//停止中でなければヒット計算する
		if( BtlMain.GetBtlMain().m_stop_mode == STOP_MODE.NO_STOP ) return true ;
		//停止中でもヒット計算する条件 停止中に 倒れる攻撃スキルと重なっていた場合は行う
		//停止関与しているので、停止していても当たり判定はとるようにする。
		//停止解除時にヒットしていないならヒットフラグは消える.
		if( IsNoTimeStop() && m_motion_data.motion_atk_type == MOTION_ATTACK_TYPE.SKILL ) return true ;

		return false ;
	}
	
	public virtual void SetNormalAttackMotion()
	{
		SetNextMotion( BTL_MOTION.ATTACK_01, true );
	}

	//攻撃実行条件
	public bool CheckAttackCondition()
	{
		//水上で攻撃不可
		if( m_move_controller.m_ocean && !m_cl_unit_type_data.ocean_atk ) return false ;

		// The only condition in this class: units in the ocean cannot attack unless the table
		// allows ocean attacks.
		return true ;
	}
	
	public virtual void ExeCalcAttackHit()
	{
		AttackData atkData = GetNowMotionAttackData();
		CalcAttackHit(m_tgt_object, atkData, m_attack_uniq, m_motion_timer);
	}
	
	
	public void ExecCalcAttackSE()
	{
		AttackData atkData = GetNowMotionAttackData();

		if (atkData != null)
		{
			int motion_frame = BtlFunc.ChangeSec2Frame(m_motion_timer, BtlDef.EXCEL_FRAME_RATE);
			ExecPlaySEAttackData(ref m_se_end_frame, atkData, motion_frame);
		}
	}
	
	
	
	
	public override bool IsMuteki()
	{
		if( m_motion_data.muteki == 1 ) return true ;
		return base.IsMuteki() ;
	}
	
	/// <summary>
	/// The reach is the attack range plus the target's radius, checked on the horizontal plane
	/// first and then on height.
	/// </summary>
	public bool CheckAttackRange(Vector3 my_pos, Vector3 tgt_pos, float tgt_radius)
	{
		Vector3 direc = tgt_pos - my_pos;
		//射程を計算
		float m_attack_range = GetAttackRange();
		float def_rad = m_attack_range + tgt_radius;
		if( CheckRangeXZ( my_pos, tgt_pos, def_rad ) )
		{
			if( CheckRangeY( direc.y ) )
			{
				return true ;
			}
		}
		return false ;
	}

	/// <summary>
	/// Battles flagged for jump-NG monsters ignore height. Otherwise dy has to be below
	/// attack_height, and also above -attack_low unless attack_low is negative. For example, with
	/// height 3 and low 2, dy 1 passes and dy -2.5 fails; with low -1, any dy below 3 passes.
	/// </summary>
	public bool CheckRangeY( float dy )
	{
		if( BtlMain.GetBtlMain().IsJumpNGMonster() )
		{
			return true;
		}
		else
		{
			if( dy < m_sv_unit_type_data.attack_height )
			{
				if( 0 > m_sv_unit_type_data.attack_low || dy > - m_sv_unit_type_data.attack_low )
				{
					return true;
				}
			}
		}
		return false ;
	}

	/// <summary>
	/// The test is strictly less than, compared in squared units, so a target exactly on the edge
	/// is out of range.
	/// </summary>
	public bool CheckRangeXZ( Vector3 my_pos, Vector3 tgt_pos, float radius )
	{
		Vector3 direc = tgt_pos - my_pos;
		//射程を計算

		float def_radius = radius * radius;
		float my_lengh = ( direc.x * direc.x ) + ( direc.z * direc.z ) ;
		
		if( my_lengh < def_radius )
		{
			//攻撃範囲内にいるならtrueを返す
			return true ;
		}
		return false ;
	}

	// 次のモーションを設定（モーション終了後）
	public virtual void SetNextMotion( BTL_MOTION motion_id, bool cross_fade = false )
	{
		// A queued motion needs a priority at least as high as the current one. A request for the
		// motion already playing is ignored, and a later qualifying request replaces an earlier
		// one.
		BtlMotionData motion_data = DataTableManager.GetData<BtlMotionData>( ( int )motion_id ) ;
		
		// 次のモーション
		if( m_motion_data.prio <= motion_data.prio )
		{
			if( motion_id != m_motion_id )
			{
				m_next_motion_id = motion_id ;
				m_cross_fade = cross_fade ;
			}
		}
	}

	// モーションを強制変更
	public virtual void SetForceMotion( BTL_MOTION motion_id, bool cross_fade = false )
	{
		// Skips the priority check and changes the motion immediately.
		ChangeMotion( motion_id, cross_fade ) ;
	}

	//ワリコミモーションをセット　（死んだら呼ばない。）
	public virtual void SetWarikomiMotion( BTL_MOTION motion_id, bool cross_fade = false )
	{
		// Changes the motion immediately, but only when the new priority is at least the current
		// one. Damage and death motions go through here.
		BtlMotionData motion_data = DataTableManager.GetData<BtlMotionData>( ( int )m_motion_id );
		BtlMotionData warikomi_data = DataTableManager.GetData<BtlMotionData>( ( int )motion_id );

		if (motion_data.prio <= warikomi_data.prio)
		{
			ChangeMotion( motion_id, cross_fade ) ;
		}
	}

	public void SetAnimation( BTL_MOTION motion_id, float angle, bool cross_fade )
	{
		// The motion ID and its data always change, but the clip restarts only when its name
		// differs. Two motion IDs that share a clip therefore continue without a restart.
		m_motion_id = motion_id;
		m_motion_data = DataTableManager.GetData<BtlMotionData>( ( int )m_motion_id ) ;

		if( m_motion_data.name != m_play_anim_name )
		{
			//同じ名前だった場合は再キャストしなくてよいため。
			m_play_anim_name = m_motion_data.name ;
			
			SetAnimationPlay( cross_fade );
		}

		//待機モーションになったらロックを解除する。
		if (m_attack_tgt_lock && motion_id == BTL_MOTION.IDLE)
		{
			BtlFunc.DEBUG_WARNING("ロック中なのにここにきた");
			m_attack_tgt_lock = false;
		}
	}

	//派生クラスの分岐を入れるためにキューを入れる。
	public virtual void SetAnimationPlay(bool cross_fade)
	{
		// Rewinds the clip to zero, then cross-fades over 0.2 s or plays it directly. The clip
		// named by the motion data has to exist on the model's Animation.
		Animation anim = m_model_base.m_mdl.GetComponent<Animation>();
		anim[m_play_anim_name].time = 0;
		if( cross_fade )
		{
			anim.CrossFade( m_play_anim_name, 0.2f );
		}
		else
		{
			anim.Play( m_play_anim_name );
		}
		
	}

	// モーションを変更
	public virtual void ChangeMotion( BTL_MOTION motion_id, bool cross_fade )
	{
		// Three steps: the before hook clears the attack lock and may substitute the ID, the
		// animation is set, and the after hook resets timers and fires the attack setup.
		motion_id = ChangeMotionBefore( motion_id );
		SetAnimation( motion_id, GetMotionRotY(motion_id), cross_fade ) ;
		ChangeMotionAfter( motion_id );
	}

	//モーション変更前
	public virtual BTL_MOTION ChangeMotionBefore( BTL_MOTION motion_id )
	{
		m_attack_tgt_lock = false ;
		//処理が終わったらモーションIDを返す
		return motion_id ;
	}

	public virtual AttackData GetNowMotionAttackData()
	{
		// Only ATTACK motions return the normal attack. SKILL motions return null in this class.
		if( m_motion_data.motion_atk_type == MOTION_ATTACK_TYPE.ATTACK )
			return m_attack_data ;
		return null ;
	}

	//モーション変更後
	public virtual void ChangeMotionAfter( BTL_MOTION motion_id )
	{
		// Each motion starts with a zero timer, no queued motion, a level chest and no ended sound
		// wave.
		m_motion_timer = 0.0f ;
		m_next_motion_id = BTL_MOTION.NONE ;
		m_tgt_chest_rot_x = 0.0f ;
		m_se_end_frame = -1;
		ChangeMotionAfterAttack();
	}
	
	public virtual void ChangeMotionAfterAttack()
	{
		AttackData atkData = GetNowMotionAttackData();
		ChangeMotionAfterAttackData( atkData, m_tgt_object );
	}
	
	public virtual void CalcAttackUniq()
	{
		//攻撃系は UNIQ取る
		if( m_motion_data.motion_atk_type != MOTION_ATTACK_TYPE.NONE )
		{
			// Each attack or skill motion gets a fresh uniq, so the hits of one motion can be told
			// from the next.
			m_attack_uniq = BtlFunc.GetIncreaseAttackUniq() ;
		}
	}

	//攻撃モーション（共通）のオブジェクト生成タイミングUNIQ。
	public virtual void CalcAttackMotionUniq()
	{
		//攻撃系は UNIQ取る
		if( m_motion_data.motion_atk_type != MOTION_ATTACK_TYPE.NONE )
		{
			m_attack_motion_uniq = BtlFunc.GetIncreaseAttackMotionUniq() ;
		}
	}
	
	public void ChangeMotionAfterAttackData(AttackData attack_data, BtlObject tgt_object)
	{
		// Uniq values are issued even when there is no attack data, as long as the motion type is
		// not NONE.
		CalcAttackUniq();
		//攻撃モーション（共通）のオブジェクト生成タイミングUNIQ。
		CalcAttackMotionUniq();
		if( attack_data != null )
		{
			// The target stays locked and the character stays in attack state until the next
			// motion change. A skill attack also records its uniq as the last attack.
			m_attack_tgt_lock = true ;
			m_is_attack_state = true ;

			//通常攻撃及び技ならラストアタックを記録しておく。
			bool is_skill_atk = IsActiveSkillAttackHitData( attack_data );
			if( is_skill_atk )
			{
				m_last_attack_uniq = m_attack_uniq;
			}

			m_first_fly_idx = -1 ;
			
			BtlObject closest_obj = null ;
			
			// 飛翔物
			for( int i = 0 ; i < BtlDef.ATTACK_FLY_ONE_MAX ; i ++ )
			{
				// Each nonzero fly slot searches with the forced LONG conditions, out to the
				// attack range widened by GetFlyRange. With no hits, one untargeted fly object is
				// fired at the adjusted facing; otherwise one is fired at each non-null result.
				if( attack_data.fly[i] != 0 )
				{
					//fly を攻撃IDからGETして新規ObjFlyを作る
					float rot_y = GetRotY();
					
					AttackFlyData attack_fly_data = DataTableManager.GetData<AttackFlyData>( attack_data.fly[i] );

					//取得条件
					TargetGetData data = GetTargetGetData(true);
                    float search_range_out = GetAttackRange() ;
					float search_h_min = data.search_h_min;
					float search_h_max = data.search_h_max;
					
					//ターゲットが指定されて居た場合は、タゲ指定の矩形サイズを引き継ぐ。
					BtlObject.GetFlyRange( ref search_range_out, ref search_h_min, ref search_h_max, attack_fly_data ) ;
					data.search_range_out = search_range_out;
					data.search_h_min = search_h_min;
					data.search_h_max = search_h_max;
				
					//射程いっぱいのもの（fly取得）
					BtlObject[] search_obj = BtlTargetSearch.GetFlyTargetObject( attack_fly_data, this, GetPosition(), data, tgt_object );
					
					//見つかったターゲットの数を取得
					int cnt = BtlFunc.CalcTargetObjectCount(search_obj);	
					
					//見つからなかった場合
					if( cnt <= 0 )
					{
						//0度に設定する
						CalcFlyAttackRotY( ref rot_y );
						
						//発射物設置
						int obj_idx = SetFlyObject(null, m_attack_motion_uniq, attack_data, attack_data.fly[i], rot_y );
						
						SetFirstFlyIdx(obj_idx);
					}
					else
					{
						//それぞれに飛翔物を設置する
						for( int j = 0 ; j < search_obj.Length ; j ++ )
						{
							//もう参照が無かったら無視する
							if( search_obj[j] == null )
							{
								continue ;
							}
						
					        // 敵に当たる角度取得
					        rot_y = BtlFunc.CalcTargetDeg(GetPosition(), search_obj[j].GetPosition());
							
							//±調整
							CalcFlyAttackRotY( ref rot_y );

							//発射物設置
					        int obj_idx = SetFlyObject(search_obj[j], m_attack_motion_uniq, attack_data, attack_data.fly[i], rot_y );
					        
							SetFirstFlyIdx(obj_idx);
				        }
				        
						//向きを設定する対象のオブジェクトを探す。
						if( closest_obj == null && search_obj[0] != null )
						{
							// The character turns toward the first result of the first slot that
							// found targets. If no slot found one, it keeps its facing.
							closest_obj = search_obj[0] ;
						}
					}
				}	
			}
			
			//向きを正しく設定する。
			SetFlyAttackRotY(closest_obj);
			
			// 表示
			for( int i = 0 ; i < BtlDef.ATTACK_EFF_ONE_MAX ; i ++ )
			{
				if( attack_data.eff_play[i] != 0 )
				{
					// Effects spawn after all fly objects, carry the skill flag and get a pitch
					// from CalcFlyAttackSkillRotZ.
					float rot_x = CalcFlyAttackSkillRotZ(attack_data.eff_play[i]);
			        SetEffectPlay(attack_data.eff_play[i], 0, rot_x, IsNoTimeStop(), false, -1, is_skill_atk);
				}
			}
		}
	}
	
	//射出角度を±調整する。
	public virtual void CalcFlyAttackRotY(ref float rot_y)
	{
		//基底クラスは無操作
	}
	//向きを正しく設定する。
	public virtual void SetFlyAttackRotY(BtlObject tgt_object)
	{
		//ターゲットが居ない場合は何もしない
		if( tgt_object == null ) return ;

		// Turns the character on the horizontal plane toward the given object. A null object
		// leaves the facing unchanged.
		float rot_y = BtlFunc.CalcTargetDeg(GetPosition(), tgt_object.GetPosition());
		transform.rotation = Quaternion.Euler(0, rot_y, 0) ;
	}

	//飛翔物設定
	private int SetFlyObject(BtlObject tgt_object, int attack_motion_id, AttackData attack_data, int fly_id, float rot_y)
	{
		CharaHero hero = this as CharaHero;
		// The fly manager receives this object both as a BtlObject and as a CharaHero, the latter
		// null for non-heroes. A targeted shot also sets the chest pitch toward its target.
		int fly_idx = BtlMain.GetBtlMain().m_fly_manager.SetFlyObject(m_pl_idx, this, hero, attack_data, attack_motion_id, fly_id, GetPosition(), rot_y, IsNoTimeStop(), tgt_object );
		
		//キャラ首の向き回転
		if (tgt_object != null)
		{
			m_tgt_chest_rot_x = CalcTargetChestRot( tgt_object.GetPosition(), GetPosition() );
		}
		
		return fly_idx;
	}
	
	//idx を保存しておく
	private void SetFirstFlyIdx(int fly_idx)
	{
		// Only the first index of a motion is kept, until ChangeMotionAfterAttackData resets it to
		// -1.
		if (m_first_fly_idx < 0) 
		{
			m_first_fly_idx = fly_idx;
		}
	}
	
	private float CalcTargetChestRot (Vector3 tgt_pos,Vector3 my_pos)
	{
		float chest_rot_x = 0.0f;
		chest_rot_x = BtlFunc.CalcTargetRotX(tgt_pos, my_pos);
		return chest_rot_x;
	}
	
	//アニメーションを再生中かどうか
	public virtual bool IsPlayingAnimation()
	{
		return m_model_base.m_mdl.GetComponent<Animation>().isPlaying;
	}

	//現在のモーションの再生時間
	public virtual float GetMotionTimer()
	{
		return m_model_base.m_mdl.GetComponent<Animation>()[ m_motion_data.name ].time ;
	}

	/// <summary>
	/// A queued motion takes over at once unless the current motion is locked. When the clip ends,
	/// the queued motion or else the table's follow-up motion is used. Otherwise the same motion is
	/// set again, which costs nothing because the clip name matches.
	/// </summary>
	public virtual void ExecMotion()
	{
		bool chg_mot = false;
		BTL_MOTION mot = BTL_MOTION.NONE;
		
		m_motion_timer = GetMotionTimer();
		bool is_playing = IsPlayingAnimation() ;
		bool is_crossfade = m_cross_fade;
		m_cross_fade = false;
		// 次のモーション
		if( m_motion_data.mot_lock == 0 && m_next_motion_id != BTL_MOTION.NONE && m_next_motion_id != m_motion_id )
		{
			mot = m_next_motion_id;
			chg_mot = true;
		}
		else if( !is_playing )
		{
			// ネクストモーションか、もどるモーションか
			if( m_next_motion_id != BTL_MOTION.NONE && m_motion_id != m_next_motion_id )
			{
				mot = m_next_motion_id;
			}
			else
			{
				mot = m_motion_data.next_motion_id;
			}
			chg_mot = true;
		}
		else
		{
			mot = m_motion_id;
		}
		
		if( chg_mot == true )
		{
			ChangeMotion( mot, is_crossfade );
		}
		else
		{
			SetAnimation( mot, GetMotionRotY( mot ), is_crossfade );
		}
	}
	
	/// <summary>
	/// A defence-side unit going IDLE with no target turns toward the attacking mother ship instead
	/// of keeping its yaw.
	/// </summary>
	public float GetMotionRotY(BTL_MOTION motion_id)
	{
		//ターゲットがいない時（守る側の待機行動に変更して、墜落前に振り向くのを防ぐ）
		if(motion_id == BTL_MOTION.IDLE && BtlMain.GetBtlMain().GetPlayerAD(m_pl_idx) == AD_TYPE.DEFENSE && (m_tgt_object == null))
		{
			Vector3 mother_ship_pos = BtlMain.GetBtlMain().GetMotherShip(AD_TYPE.ATTACK).GetShipPosition();	//待機行動を守る側にあわせた（向き）
			return BtlFunc.CalcTargetAngleXZ(mother_ship_pos, GetPosition());
		}
		
		return GetRotY();
	}
	
	//--------------------------------------.
	public override void SetDispSpriteBaseData( ref SpriteDispStock sprite_stock, BTL_SPRITE sprite_id )
	{
		// The HP gauge offset and display time come straight from the unit tables, not from sprite
		// data.
		Vector3 offset = Vector3.zero ;
		
		//スプライトデータを取得しなくても、直接オブジェクトから引っ張ってこれる。
		offset.y += m_cl_unit_type_data.hp_pos_y;
		sprite_stock.offset_pos = offset;
		sprite_stock.disp_timer = m_hp_disp_time;
	}
	
	//--------------------------------------.
	public override float GetHP()
    {
        return m_param.hp;
    }
	
	public override float GetHPShield()
	{
		return m_param.shield_hp ;
	}
	
	public override int GetID()
	{
		return m_unit_id;
	}

    //--------------------------------------.
    public override float GetMaxHP()
    {
        return m_param.max_hp;
    }

	//--------------------------------------
	//ターゲットマークの高さ設定
	public override Vector3 GetTargetCursorPos()
	{
		// Returns an offset above the character, not a world position.
		Vector3 pos = Vector3.zero;
		
		//DATA からオブジェクトの高さ設定＋キャラクターのサイズで計算。
		pos.y = pos.y + m_cl_unit_type_data.tgt_cursor_pos_y;
		
		return pos;
	}
	
	//船セル情報取得----------
	//船上の座標からセル番号を取得する
	public int GetShipCellIdx(int ship_pl_idx,int ship_idx,Vector3 pos)
	{
		// Invalid ship indices break in debug and fall back to ship 0 of player 0.
		if (ship_pl_idx == -1 || ship_idx == -1)
		{
			BtlFunc.DEBUG_BREAK();
			ship_pl_idx = 0;
			ship_idx = 0;
		}
		
		ShipBase ship = GetBtlPlayer(ship_pl_idx).m_ship[ship_idx];
		return ship.Grid.GetCellIndex(pos);
	}
	
	//船番号（mstの）とセル番号からセル情報を取得する
	public ShipCell GetShipCell(int ship_pl_idx,int ship_idx,int cell_idx)
	{
		// Invalid ship indices return a new blank cell, and out-of-range cell indices return cell
		// 0, so callers always get an object.
		if (ship_pl_idx == -1 || ship_idx == -1)
		{
			BtlFunc.DEBUG_BREAK();
			ShipCell last_cell = new ShipCell();		//初期化されないシリアライズを回避する為。
			return last_cell;
		}
		
		ShipBase ship = GetBtlPlayer(ship_pl_idx).m_ship[ship_idx];

		if (cell_idx < 0 || ship.Grid.ShipCells.Length <= cell_idx)
		{
			BtlFunc.DEBUG_BREAK();
			return ship.Grid.ShipCells[0];		//初期化されないシリアライズを回避する為。
		}
		
		return ship.Grid.ShipCells[cell_idx];
	}
	
	//船セル情報を元に、セルの中心位置の座標を取得する
	public Vector3 GetShipCellCenterPosition(int ship_pl_idx,int ship_idx,int cell_idx)
	{
		// Returns the zero vector when the ship indices or the cell index are invalid.
		if(ship_pl_idx == -1 || ship_idx == -1)
		{
			BtlFunc.DEBUG_BREAK();
			return Vector3.zero;
		}
		
		ShipBase ship = GetBtlPlayer(ship_pl_idx).m_ship[ship_idx];

		if( ship.Grid.IsValidIndexRange(cell_idx) )
		{
			return ship.Grid.GetCellCenter(cell_idx);	//今いるセルの中心位置
		}
		else
		{
			BtlFunc.DEBUG_BREAK();
			return Vector3.zero;
		}
	}
	
	//indexが正しいかどうか？
	public bool IsValidIndexRange(int ship_pl_idx,int ship_idx,int cell_idx)
	{
		ShipBase ship = GetBtlPlayer(ship_pl_idx).m_ship[ship_idx];
		return ship.Grid.IsValidIndexRange(cell_idx);
	}
	
	//周辺のセルのうち、移動方向に最も近い方向のセルを返す。
	public int CalcNextCell( int ship_pl_idx,int ship_idx,int cell_idx )
	{
		// Fills the neighbour buffer and picks the neighbour whose direction from the current
		// position is closest to the horizontal velocity. For example, gaps of 10° and 80° choose
		// the 10° cell. The result is -1 when every slot is -1.
		int ret = - 1 ;
		//検索した結果の中で１位のものの差
		float diff_length = float.MaxValue ;

		Vector3 my_pos = GetPosition();
		
		Vector3 speed = m_move_controller.m_speed ;
		speed.y = 0.0f ;
		float ido_angle = BtlFunc.CalcTargetAngleXZ( speed ) ;

		ShipBase ship = GetBtlPlayer(ship_pl_idx).m_ship[ship_idx];
		
		//移動前にいる可能性のある周辺マスを列記。
		ship.Grid.GetPassNeighborCellIdx(ref m_pass_neighbor_cell_idx, cell_idx) ;
	
		for( int i = 0 ; i < 8; i ++ )
		{
			//セルが存在しているかどうか
			if( m_pass_neighbor_cell_idx[i] != -1 )
			{
				//行先セルの中心部を取得
				Vector3 tgt_pos = ship.Grid.GetCellCenter(m_pass_neighbor_cell_idx[i]);
				
				//移動前のセルから移動先のセルに向い合った時の角度をわり出す。
				Vector3 diff = tgt_pos - my_pos;
				diff.y = 0.0f ;
				float target_angle = BtlFunc.CalcTargetAngleXZ( diff ) ;
				
				//移動角度とその差を調べる。
				float diff_deg = BtlFunc.BtlAbsF( BtlFunc.CalcKakudoGap(target_angle, ido_angle) ) ;
				if( diff_deg < diff_length )
				{
					ret = m_pass_neighbor_cell_idx[i];
					diff_length = diff_deg ;
				}
			}
		}
		return ret ;
	}


	//セル計算（座標）----------
	// 座標を元に一番近いセルの出力をする
	public int GetNearestCellIndex(int ship_pl_idx,int ship_idx,Vector3 pos, Vector3 my_pos)
	{
		// Moves the probe half a cell from pos toward my_pos before asking the grid. If the two
		// points are the same, Normalize yields the zero vector and no shift occurs.
		ShipBase ship = GetBtlPlayer(ship_pl_idx).m_ship[ship_idx];
		
		Vector3 diff = my_pos - pos;
		
		//direcの正規化ベクトルに対して、中心位置を移動量から半マス分前に配置する。
		Vector3 vector = Vector3.Normalize(diff) * BtlDef.CELL_SIZE / 2.0f;
		pos += vector;				//飛ばす座標に補正値を足す。

		return ship.Grid.GetNearestCellIndex(pos, false) ;
	}

	/// <summary>
	/// Same half-cell shift. Inside the grid it searches neighbours within size_r of the shifted
	/// cell; outside, it falls back to the nearest cell overall.
	/// </summary>
	public int GetNearestNeighborCellIndex(int ship_pl_idx,int ship_idx,Vector3 pos, Vector3 my_pos, int size_r)
	{
		ShipBase ship = GetBtlPlayer(ship_pl_idx).m_ship[ship_idx];
		Vector3 diff = my_pos - pos;
		
		//direcの正規化ベクトルに対して、中心位置を移動量から半マス分前に配置する。
		Vector3 vector = Vector3.Normalize(diff) * BtlDef.CELL_SIZE / 2.0f;
		pos += vector;				//飛ばす座標に補正値を足す。

		int cell_idx = ship.Grid.GetCellIndex(pos);
		int result = -1;

		//範囲内
		if (cell_idx != -1)
		{
			result = ship.Grid.GetNearestNeighborCellIndex(pos, cell_idx, size_r, false);
		}
		else
		{
			result = ship.Grid.GetNearestCellIndex(pos, false);
		}

		return result;

	}
	
	
	//座標から見て、一番近い船のセル番号を伝える
	public int GetNearestLandingCellIndex( int ship_pl_idx,int ship_idx, Vector3 pos )
	{
		// Returns -1 without querying the grid when there is no ship.
		if (ship_pl_idx == -1 || ship_idx == -1)
		{
			BtlFunc.DEBUG_BREAK();
			return -1;
		}
		
		ShipBase ship = GetBtlPlayer(ship_pl_idx).m_ship[ship_idx];
		int ret = ship.Grid.GetNearestLandingCellIndex( pos );
		
		return ret ;
	}

	//入場マス前提で隣接部を伝える
	public int GetNearestLandingNeighborCellIndex( int ship_pl_idx,int ship_idx, Vector3 pos, int size_r )
	{
		// Inside the grid it searches landing neighbours within size_r. Outside, it falls back to
		// the nearest landing cell.
		ShipBase ship = GetBtlPlayer(ship_pl_idx).m_ship[ship_idx];
		int cell_idx = ship.Grid.GetCellIndex(pos);
		int ret = -1;

		//範囲内
		if (cell_idx != -1)
		{
			ret = ship.Grid.GetNearestLandingNeighborCellIndex(pos, cell_idx, size_r);
		}
		else
		{
			ret = ship.Grid.GetNearestLandingCellIndex( pos );
		}
		
		return ret ;
	}

	// ターゲットがいたらターゲットカーソルを表示する
	protected void DispTargetCursor()
	{
		if (m_target_cursor_displayed == false && m_tgt_object != null)
		{
			m_target_cursor_displayed = true;
			SetDispSprite(BTL_SPRITE.TARGET_CURSOR);
		}
	}


	//--------------------------------------
	// スプライト描画フラグ
	public override bool IsSpriteDisp()
	{
		return true ;
	}
	
	//--------------------------------------
	// 戦闘開始
	public virtual void SetFight()
	{
		// Starting a fight always wakes the AI before the controller switches to fight mode.
		SetAIStop(false);
		m_move_controller.SetFight();
	}

	//AIStop解除
	public void SetAIStop(bool flag)
	{
		m_ai_stop = flag;
	}

	// ジャンプ
	public virtual void Jump()
	{
	}


	// ターゲット回復が必要かどうか
	public override bool IsHealTarget(bool limit_over)
	{
		// A unit needs healing while it has lost HP. With limit-over, it also needs healing while
		// the shield is below the defined maximum. For example, full HP with shield 50 and a
		// maximum of 200 returns true.
		int hp = m_param.max_hp - m_param.hp;
		
		if (hp > 0)
		{
			return true;
		}
		
		if (limit_over)
		{
			int max = (int)BaseDataManager.GetDefineData( DefineDataType.LIMIT_OVER_HEAL_MAX ) ;
			int hp_wari_mashi = max - m_param.shield_hp;
			if (hp_wari_mashi > 0)
			{
				return true;
			}
		}
		
		return false;
	}
	
	// ターゲットのRadiusを返却
	public float GetTargetRadius()
	{
		if (m_tgt_object != null)
		{
			return m_tgt_object.GetRadius();
		}
		return 0.0f;
	}


	// 移動開始する
	public void GoShip( bool force_move = false )
	{
		// A forced move always wakes the AI. Otherwise the table's stop rule is applied again for
		// the current side.
		if (force_move)
		{
			m_ai_stop = false;
		}
		else
		{
			m_ai_stop = SetUnitAIStop(m_cl_unit_type_data.unit_ai_stop);
		}
	}


	public override BTL_TGT_TYPE GetBtlTgtType()
	{
		// Forced target and search types override the table until they are reset to NONE.
		if (m_force_tgt_type != BTL_TGT_TYPE.NONE) {
			return m_force_tgt_type;
		}
		return m_cl_unit_type_data.tgt;
	}
	
	public override SEARCH_TYPE GetSearchType()
	{
		if (m_force_search_type != SEARCH_TYPE.NONE) {
			return m_force_search_type;
		}
		return m_cl_unit_type_data.search_type;
	}
	
	
	//自分の船に乗っているかチェック
	public bool IsCheckMyShipBoarding()
	{
		// True only while standing on this unit's own original ship. A cleared ship index never
		// matches.
		if( m_ship_pl_idx == m_pl_idx && m_ship_idx == m_my_ship_idx && m_ship_idx != -1 ) return true ;
		return false ;
	}


	// 砲撃員か？
	public bool IsCannoneer()
	{
		return m_cl_unit_type_data.cannoneer ;
	}
	
	/// <summary>
	/// Cannoneer mode needs a cannoneer aboard its own ship, with a live base object, no target,
	/// and an idle or gunner-idle motion.
	/// </summary>
	public bool IsCannoneerMode()
	{
		//砲撃中モードであるかどうか

		//SoldierData ではなくユニットタイプデータの値を利用
		//砲撃員でなかったら
		if( !m_cl_unit_type_data.cannoneer ) return false ;
		
		//自分の船に乗っていなければ
		if( !IsCheckMyShipBoarding() ) return false ;
		
		//船大砲の有無
		BtlObject my_ship_obj = GetMyShipBaseObject() ;
		if( my_ship_obj == null ) return false ;
		if( !my_ship_obj.IsLive() ) return false ;

		//ターゲットがいたら
		if( m_tgt_object ) return false ;
		
		//現在のモーションが待機以外だったら
		if( m_motion_id != BTL_MOTION.IDLE && m_motion_id != BTL_MOTION.GUNNER_IDLE ) return false ;

		return true ;
	}
	
	//自分の船の基礎施設オブジェクトを返す。
	public BtlObject GetMyShipBaseObject()
	{
		// Returns null when the unit has no ship index or its ship is dead.
		if( m_pl_idx != -1 && m_my_ship_idx != -1 )
		{
			Ship ship = GetBtlPlayer(m_pl_idx).m_ship[m_my_ship_idx];
			if( ship != null && ship.IsLive() )
			{
				return ship.GetBasicFacilityObject();
			}
		}
		return null ;
	}
	
	//砲撃員のポーズをとる。
	public bool IsCannoneerMotion()
	{
		//砲撃員でなかったら
		if(!m_cl_unit_type_data.cannoneer) return false ;
		//自分の船に乗っていなければ
		if(!IsCheckMyShipBoarding()) return false ;
		//砲撃中でなかったら
		if(!m_cannoneer_mode) return false ;
			
		// True only for a cannoneer that is aboard its own ship while cannoneer mode is on.
		return true ;
	}
	
	//砲撃員に戻るセット
	public void SetCannoneerMotion()
	{
		SetNextMotion( BTL_MOTION.GUNNER_ORDER );
	}

	//船が沈んでいるかどうかをチェック
	public bool CheckShipDead(int ship_pl_idx, int ship_idx)
	{
		// Missing indices count as not sunk.
		if (ship_pl_idx != -1 && ship_idx != -1)
		{
			Ship ship = GetBtlPlayer(ship_pl_idx).m_ship[ship_idx];
			if( !ship.IsLive() )
			{
				return true;
			}
		}
		return false ;
	}
	
	
	//船が動いているかをチェック
	public bool CheckShipMove(int ship_pl_idx, int ship_idx)
	{
		// Missing indices count as not moving.
		if (ship_pl_idx != -1 && ship_idx != -1)
		{
			Ship ship = GetBtlPlayer(ship_pl_idx).m_ship[ship_idx];
			if( !ship.IsStop() )
			{
				return true;
			}
		}
		return false ;
	}

	//HP限界増加のみ
	public override void ApplyPassiveEffect_HP()
	{
		// Scales the current HP by the passive rate, rounding down, and resets max HP to it. For
		// example, 1000 × 1.15 gives 1150. Damage taken earlier is folded into the new maximum.
		float fhp_rate = m_passive_param.add_hp_rate;
		
		float fhp = m_param.hp;
		fhp *= fhp_rate;
		
		m_param.hp = Mathf.FloorToInt(fhp);
		m_param.max_hp = m_param.hp;		//hp != max_hp にしない
	}

	//技カメラ用のスキルオブジェクトを登録する。
	public virtual void SetSkillCameraObject()
	{
		// Every transform under the model is registered with the skill manager, including the
		// root.
		Transform[] trans = m_model_base.m_mdl.gameObject.GetComponentsInChildren<Transform>();
		foreach( Transform tra in trans )
		{
			BtlMain.GetBtlMain().m_skill_manager.AddSkillCameraObject( tra.gameObject );
		}
	}

	// 攻撃可能射程を返す
	public float GetAttackRange()
	{
		// The table range is scaled by the current range rate, so buffs change reach, target
		// search and fly search alike.
		float attack_range = GetAttackRangeRate();
		return m_sv_unit_type_data.attack_range * attack_range;
	}
	
	// キャラの移動歩行判定
	public bool IsMoving()
	{
		if(m_motion_id == BTL_MOTION.WALK || m_motion_id == BTL_MOTION.SWIM)
		{
			return true;
		}
		
		return false;
	}
	// 主砲をターゲットするObjectを取得
	public BtlObject GetMyShipTargetObject()
	{
		// Returns null when the unit has no ship index or its ship is dead.
		if(m_pl_idx != -1 && m_my_ship_idx != -1)
		{
			Ship ship = GetBtlPlayer(m_pl_idx).m_ship[m_my_ship_idx];
			if(ship.IsLive())
			{
				return ship.GetIsBasicFacilityTarget();
			}
		}
		return null;
	}


	//特定のタイプに設定して取得条件クラスを生成する。
	public TargetGetData GetTargetGetData(bool is_force_fly)
	{
		//タゲの条件を取得し控えておく。
		m_last_tgt_get_data.atk_type		= m_cl_unit_type_data.atk_type;
		// Rebuilds the shared conditions from the tables and current overrides on each call. A
		// forced-fly request switches the attack type to LONG, so flying targets pass
		// CheckTargetMoveType.
		m_last_tgt_get_data.atk_move_type	= m_cl_unit_type_data.move_type;
		m_last_tgt_get_data.search_type		= GetSearchType() ;
		m_last_tgt_get_data.tgt_type		= GetBtlTgtType() ;
		m_last_tgt_get_data.tgt_any			= m_cl_unit_type_data.tgt_any ;
		m_last_tgt_get_data.find_type		= CalcFindType() ;
		m_last_tgt_get_data.find_color_type	= ColorTypeDef.ALL ;
		m_last_tgt_get_data.search_range_out= m_sv_unit_type_data.search_range ;
		m_last_tgt_get_data.search_range_in = 0.0f ;
		m_last_tgt_get_data.search_h_max	= m_sv_unit_type_data.search_height ;
		m_last_tgt_get_data.search_h_min	= m_sv_unit_type_data.search_low ;
		m_last_tgt_get_data.deg				= -1.0f;
		m_last_tgt_get_data.my_rot_y		= this.GetRotY() ;
		
		if( is_force_fly )
		{
			m_last_tgt_get_data.atk_type = ATK_TYPE.LONG;
		}

		return m_last_tgt_get_data ;
	}

	/// <summary>
	/// Fails only when the defender flies while the attacker neither flies nor attacks at LONG
	/// range; every other combination passes.
	/// </summary>
	public static bool CheckTargetMoveType( BTL_MOVE_TYPE def_move_type, BTL_MOVE_TYPE atk_move_type, ATK_TYPE atk_type )
	{
		//攻撃対象者が飛翔状態で、自分の移動タイプが飛翔で無い相手で、遠隔使い出ない時。
		if( def_move_type == BTL_MOVE_TYPE.FLY && atk_move_type != BTL_MOVE_TYPE.FLY && atk_type != ATK_TYPE.LONG )
		{
			return false ;
		}
		return true ;
	}

	//指定したオブジェクトがタゲの種類に値するかの判定を行う。
	//OBJがCHARAの場合ここにくる
	public override bool CheckTgtType( BtlObject search_obj, BTL_TGT_TYPE tgt_type, BTL_MOVE_TYPE atk_move_type, ATK_TYPE atk_type )
	{
        // Runs on the candidate character. The move type is checked first. Heal types pass when
        // search_obj is another object and this character needs healing under search_obj's
        // limit-over flag. Attack types pass by unit class, attack range or flight, and unknown
        // types fail.
        BTL_MOVE_TYPE def_move_type = GetMoveType();
		if( !CheckTargetMoveType(def_move_type,atk_move_type,atk_type) )
		{
			return false ;
		}
		
		// その他のタイプ
		if( tgt_type == BTL_TGT_TYPE.HEAL || tgt_type == BTL_TGT_TYPE.HEAL_UNIT )
		{
			// 回復対象
			
			// HEAL、今回取得したObjが自分と違って回復する必要があるかどうか
			if( search_obj != this && IsHealTarget( search_obj.IsLimitOverDamage() ) )
			{
                //回復実行対象
				return true ;
			}
		}
		else
		{
			// 攻撃対象

			// 通常タイプ、見つかったオブジェクトのキャラがユニットだったら
	        if ( tgt_type == BTL_TGT_TYPE.TGT_TYPE_0 || 
				 tgt_type == BTL_TGT_TYPE.UNIT )
	        {
				return true ;
			}

			// 兵士限定目標、見つかったオブジェクトのキャラがソルジャー（ヒーロー以外）だったら
			else if ( tgt_type == BTL_TGT_TYPE.SOLDIER )
			{
				if ( !IsHero() )
				{
					return true;
				}
			}
			// 英雄限定目標、見つかったオブジェクトのキャラがヒーローだったら
			else if ( tgt_type == BTL_TGT_TYPE.HERO )
			{
				if ( IsHero() )
				{
					return true;
				}
			}
			
			// 遠距離限定、見つかったオブジェクトのキャラが遠距離使いだったら
			else if ( tgt_type == BTL_TGT_TYPE.RANGE_LONG )
			{
				if ( m_cl_unit_type_data.atk_type == ATK_TYPE.LONG )
				{
					return true;
				}
			}
			// 近距離限定、見つかったオブジェクトのキャラが近距離使いだったら
			else if ( tgt_type == BTL_TGT_TYPE.RANGE_CLOSE )
			{
				if ( m_cl_unit_type_data.atk_type == ATK_TYPE.NEAR )
				{
					return true;
				}
			}
			// 飛行限定、見つかったオブジェクトのキャラが飛行タイプだったら
			else if ( tgt_type == BTL_TGT_TYPE.FLY )
			{
				if ( m_cl_unit_type_data.move_type == BTL_MOVE_TYPE.FLY )
				{
					return true;
				}
			}
		}
        //存在してるタイプではなかったのでfalse
        return false ;
	}

	//攻撃範囲タイプ
	public override ATK_TYPE GetAttackType()
	{
		return m_cl_unit_type_data.atk_type;
	}
	
	public override BTL_MOVE_TYPE GetMoveType()
	{
		// Standing on a not_jump ship or being a FLY unit type counts as flying, whatever the
		// table move type says.
		return IsFlyBtlObject() ? BTL_MOVE_TYPE.FLY : m_cl_unit_type_data.move_type;
	}

	/// <summary>
	/// Characters that no longer exist, or that have collision turned off (for example on a mast),
	/// take no part in pushing.
	/// </summary>
	private bool CheckCharaCollision()
	{
		//生きていない
		if (!IsExist())
		{
			return false;
		}
		//コリジョンなし
		if (m_move_controller.m_chara_col_nasi)
		{
			return false;
		}
		
		return true;
	}
	
	//押し出しできる状態かどうか
	public bool IsOidashiOK()
	{
		//船に乗っていなかったらOK
		if (m_ship_pl_idx == -1 || m_ship_idx == -1)
		{
			// Off-ship characters can always be pushed. On a ship, a valid current cell that is
			// impassable, or climbing, prevents pushing.
			return true;
		}
		
		ShipBase ship = GetBtlPlayer(m_ship_pl_idx).m_ship[m_ship_idx];
		//行先のセルタイプチェック
		if (IsValidIndexRange(m_ship_pl_idx,m_ship_idx,m_move_controller.m_now_cell_idx))
		{
			if (!ship.Grid.CanPassThrough(m_move_controller.m_now_cell_idx))
			{
				//通れない系のセルだったら
				return false;
			}
			if (m_move_controller.m_is_climb)
			{
				//クライミング中は押し出さない
				return false;
			}
		}
		
		return true;
	}


	//--------------------------------------
	// 他キャラの接触の影響を受けるかどうか
	public static void CharaCollision( CharaBase chara_1, CharaBase chara_2 )
	{
		// Both characters must be present and collidable, and a pair with the same player and
		// index is skipped. Each push rate is 0.2 × timeScale, and it drops to zero for a
		// character that cannot be pushed, so only the other one moves.
		if (chara_1 == null) { return; }
		if (chara_2 == null) { return; }
		if (!chara_1.CheckCharaCollision()) { return; }
		if (!chara_2.CheckCharaCollision()) { return; }
		// 自分自身と判定した場合はなにもしない
		if( chara_1.m_pl_idx == chara_2.m_pl_idx && chara_1.m_index == chara_2.m_index ) { return; }
		
		float chara_grid_move_rate_2_1 = 0.2f * Time.timeScale;
		float chara_grid_move_rate_1_2 = 0.2f * Time.timeScale;
		
		if (!chara_1.IsOidashiOK())
		{
			//2_1を0にして、行先にだけ避けるようにする
			chara_grid_move_rate_2_1 = 0;
		}
		if (!chara_2.IsOidashiOK())
		{
			//1_2を0にして、行先にだけ避けるようにする
			chara_grid_move_rate_1_2 =  0;
		}
		//標準的なコリジョン補正
		BtlFunc.CalcCharaCollision( chara_1, chara_2, chara_grid_move_rate_2_1, chara_grid_move_rate_1_2 ) ;
	}

	// 回転させる
	public void SetRotY(float rot_y)
	{
        // The rotation is skipped while the skill manager holds this character stopped for a
        // skill.
        if ( BtlMain.GetBtlMain().m_skill_manager.CheckStopSkillCharacter((CharaHero)this) == false )
        {
			transform.rotation = Quaternion.Euler( 0.0f, rot_y, 0.0f );
		}
	}

	//キャラのマスト移動速度を返す
	public float GetSoldierMoveMastSpeed()
	{
		//移動速度計算
		float speed = m_sv_unit_type_data.mast_speed;
		// Uses the same buff percentage and speed passive as walking, with the mast base speed and
		// no swim or move passives.
		float passive_rate = m_passive_param.add_speed_rate;
			
		speed *= BtlFunc.CalcStatusChangeBuffRate(m_st_change_rate[(int)STATUS_CHANGE_TYPE.MOVE_SPEED], m_st_change_rate[(int)STATUS_CHANGE_TYPE.MOVE_SPEED_ALL], m_st_change_rate[(int)STATUS_CHANGE_TYPE.FLY_SPEED])* 0.01f; 
		speed *= passive_rate;
		return speed;
	}
	
	public override float GetAtk()
	{
		return m_param.atk;
	}
	
	//技の判定の時は TRUEを返す
	public bool IsActiveSkillAttackHitData( AttackData attack_data )
	{
		//キャラ以外は返却する。
		CharaHero chara_hero = this as CharaHero ;

		// Non-hero characters never count as using a skill attack.
		if( chara_hero == null ) return false ;
		if( chara_hero.m_skill_controller.IsActiveSkillAttackHitData( attack_data ) ) return true ;
		return false ;
	}

	public override bool IsFlyBtlObject()
	{
		// Riding a not_jump ship counts as flying only while the character itself is not airborne.
		Ship ship = GetBoardingShip();
		
		//船に乗っていて、空船体だったら技判定飛ぶように。
		if( ship != null && ship.m_cl_ship_data.not_jump == 1 && !m_move_controller.m_air )//ヘリ自身に乗っているときはHITしないように
		{
			return true;
		}
		if( m_cl_unit_type_data.unit_type == UNIT_TYPE.FLY )
		{
			return true;
		}
		return false ;
	}


	/// <summary>
	/// Order matters: the defeat text, then the dead motion by priority, then the air flag, so
	/// SetDead sees an upward speed and keeps dead_time. The kill is credited with the fly object's
	/// uniq, or else the attacker's motion uniq.
	/// </summary>
	private void SetDeadCommon(BtlObject atk_object, AttackData attack_data, AttackHitData hit_data, FlyObject fly_object)
	{
		SetDefeatText(atk_object);

		// 死亡モーション
		if (attack_data.dead_motion != BTL_MOTION.NONE)
		{
			SetWarikomiMotion(attack_data.dead_motion);
		}
		
		m_move_controller.m_air = true;
		SetDead(attack_data.dead_time);
		
		// UNIQ
		int motion_uniq;
		if (fly_object != null)
		{
			motion_uniq = fly_object.m_motion_uniq;
		}
		else
		{
			motion_uniq = atk_object.m_attack_motion_uniq;
		}

		//自分が誰を倒したか？
		if (atk_object)
		{
			atk_object.Defeat(this, hit_data, motion_uniq);
		}
	}
	
	/// <summary>
	/// Any hit slot with nonzero damage marks the attack as damaging. Empty slots are skipped.
	/// </summary>
	private bool IsCounterAttackDamageCheck( AttackData attack_data )
	{
		for( int i = 0 ; i < BtlDef.ATTACK_HIT_ONE_MAX ; i ++ )
		{
			if( attack_data.hit[i] == 0 ) continue ;
			AttackHitData hit_data = DataTableManager.GetData<AttackHitData>( attack_data.hit[i] )  ;
			if( hit_data.damage != 0 )
			{
				return true ;
			}
		}
		return false ;
	}

	/// <summary>
	/// Same-side attackers never trigger a counter. Any damaging hit, a debuff status change or a
	/// barrier countdown attack does.
	/// </summary>
	private bool IsCounterAttack(BtlObject atk_object, AttackData attack_data, AttackHitData hit_data)
	{
		StatusChangeData s_cg_data = null ;
		
		//自分が発していた場合は反撃しない。
		if( atk_object.m_pl_idx == m_pl_idx )
		{
			return false;
		}
		
		//ダメージの判定があったか。
		if( IsCounterAttackDamageCheck( attack_data ) )
		{
			return true;
		}
		if( hit_data.status_change != 0 )
		{	
			s_cg_data = DataTableManager.GetData<StatusChangeData>( hit_data.status_change );
			if( s_cg_data.buff_debuff == 1 )
			{
				return true;
			}
		}

		if( BtlFunc.IsBarrierCountDownAttack( hit_data ) )
		{
			return true ;
		}

		return false ;
	}
	
	private bool IsCounterVanishWait()
	{
		// True while the vanish counter status time is above zero.
		if (m_st_change_time[(int)STATUS_CHANGE_TYPE.COUNTER_VANISH] > 0)
		{
			return true;
		}
		return false ;
	}

	private bool IsFullCounterWait()
	{
		if (m_st_change_time[(int)STATUS_CHANGE_TYPE.FULL_COUNTER] > 0)
		{
			return true;
		}
		return false ;
	}
	
	//防御フレーム消費型カウンター
	private void SetCounterVanishAttack( BtlObject atk_object, FlyObject fly_object )
	{
		// Runs only while the stored count is not negative. It clears the fly object, plays the
		// status's second effect and counts the status down once, unless the count is already
		// zero.
		if (m_st_change_count[(int)STATUS_CHANGE_TYPE.COUNTER_VANISH] >= 0)
		{
			if( fly_object != null )
			{
				// 連続ヒットを抑制し攻撃オブジェクトを消す
				fly_object.SetHitForceClear();
			}

			// ステータスチェンジコールバック
			int status_idx = SearchStatusChangeType(STATUS_CHANGE_TYPE.COUNTER_VANISH);
			if (status_idx != -1)
			{
				StatusChangeData end_change_data= DataTableManager.GetData<StatusChangeData>( m_status_change[status_idx].id ) ;
				// カウンタエフェクト再生
				if (end_change_data.eff_play_2 != 0)
				{
					SetEffectPlay(end_change_data.eff_play_2, 0, 0, IsNoTimeStop(), false, -1, false);
				}
				// カウンター解除
				if (m_st_change_count[(int)STATUS_CHANGE_TYPE.COUNTER_VANISH] != 0)
				{
					SetStatusChangeCountDown(STATUS_CHANGE_TYPE.COUNTER_VANISH);
				}
			}
		}
	}

	//フルカウンター
	private void SetFullCounterAttack(BtlObject atk_obj,FlyObject fly_object)
	{
		// Targets the attacker and queues the counter motion. It then plays the status's second
		// effect, ends the full counter status and clears the incoming fly object.
		m_tgt_object = atk_obj;
		SetNextMotion( BTL_MOTION.COUNTER_ATTACK, true );

		int status_idx = SearchStatusChangeType( STATUS_CHANGE_TYPE.FULL_COUNTER );
		if( status_idx != -1 )
		{
			StatusChangeData end_change_data= DataTableManager.GetData<StatusChangeData>( m_status_change[status_idx].id ) ;
			
			//カウンタエフェクト再生
			if( end_change_data.eff_play_2 != 0 )
			{
				SetEffectPlay(end_change_data.eff_play_2,0,0,IsNoTimeStop(), false, -1, false);
			}
			//カウンター解除
			EndStatusChangeType(STATUS_CHANGE_TYPE.FULL_COUNTER);
		}

		if( fly_object != null )
		{
			// 連続ヒットを抑制し攻撃オブジェクトを消す
			fly_object.SetHitForceClear();
		}
	}
	
	public override void SetAttackTarget(BtlObject tgt_object)
	{
		m_tgt_object = tgt_object;
	}

	/// <summary>
	/// Characters in the counter motion cannot be knocked back; otherwise the base rule applies.
	/// </summary>
	public override bool IsKnockBackOff()
	{
		//フルカウンター中はノックバックしない
		if( m_motion_id == BTL_MOTION.COUNTER_ATTACK ) return true ;
		return base.IsKnockBackOff() ;
	}
}
