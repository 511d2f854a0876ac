/*
 * Runs a hero's skills in battle. Load fills parallel per-slot arrays from the data tables: slot 0
 * holds the active skill, slots below TOKUSEI_SKILL_IDX hold the other given skills,
 * TOKUSEI_SKILL_IDX holds the trait skill and the slots after it hold job-change skills. Init
 * resets the reload state, then each Exec call counts down the first wait and then the reload,
 * both scaled by the owner's reload rate. When both reach zero, Exec marks the skill ready, and an
 * ACTIVE-type skill raises its own use request; SetSkillReq and ResetSkill then restart the
 * interval. Passive effects are applied once through SetPassiveSkillAll and rolled per attack
 * through the CalcPassive methods, and sub_skill_id chains are followed at most SUB_SKILL_COUNT
 * links deep. m_condition_ok, filled by CalcSkillCondition, picks between normal and conditional
 * attack data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// スキルコントローラ
[Serializable]
public class CharaSkillController
{
	// サブスキルの最大連鎖数
	public const int SUB_SKILL_COUNT = 5;

	/// <summary>
	/// Result of CheckSkillTarget; Init sets m_active_not_use from any value other than OK, which
	/// stops Exec from counting down or requesting the active skill.
	/// </summary>
	public enum CHECK_SKILL_TARGET_TYPE
	{
		OK,
		NO_TARGET,
		NO_SHIP_OBJ,
		NO_SHIP_TYPE,	// キーキャラが乗っていない艦船タイプと被っていた場合(準備の点滅をしない)
	}

	public const int ACTIVE_SKILL_IDX	= 0;		// アクティブスキルのインデックス
	/// <summary>
	/// Evaluates to 4, so the trait skill always sits right after four regular slots and job-change
	/// skills start at index 5.
	/// </summary>
	public const int TOKUSEI_SKILL_IDX  = SUB_SKILL_COUNT - 1;	// 特性スキルのインデックス
	public const int TOKUSEI_SKILL_COUNT= 1;		// 現在の特性スキルの数


	public CharaHero m_owner;				// オーナー(Hero)

	/// <summary>
	/// Once both timers reach zero, SetSkillTimer and ChargeActiveSkillTime keep this at one frame
	/// time instead of zero, so that the next Exec subtraction crosses zero and runs the ready
	/// step.
	/// </summary>
	public float m_skill_timer;				// スキル計算用 stop:0f run:残り時間
	public float m_wait_timer;              // 初回待機時間
	/// <summary>
	/// Stays true from SetSkillReq until ResetSkill; while it is set, Exec stops counting and
	/// IsRequestMotion reports the skill motion.
	/// </summary>
	public bool m_skill_req;				// スキル発動リクエスト
	public int m_skill_cursor_idx;			// スキルカーソルのインデックス (-1=非表示)
	public bool m_skill_ready_ok;			// スキルのリロード完了か？
	/// <summary>
	/// Indexed by the same slot numbers as m_skill_one_data; an entry stays null where the slot's
	/// skill id is UID_NON.
	/// </summary>
	public ClHeroSkillData[] m_soldier_skill_data;		// スキルパラメータ
	public SkillOneData[] m_skill_one_data;				// ユーザ情報(Lv Get)
	public AttackData[] m_skill_attack_data;			// 攻撃力などのパラメータ(大砲使用スキルはnull)
	public AttackData[] m_skill_attack_data_cond;		// 攻撃力などのパラメータ(条件を満たした場合)(大砲使用スキルはnull)
	public bool m_first_wait_draw_off;		// 初回待機中かどうかのフラグ(武将UI用)
	/// <summary>
	/// Scratch list that CalcPassiveSkillNormalAttackIDIdx clears and refills on every call; it
	/// holds the slot indices whose chance roll succeeded.
	/// </summary>
	public List<int> m_random_passive_idx;		// バトル開始時のパッシブスキルインデックスのリスト
	/// <summary>
	/// Scratch list that CalcPassiveSkillCannoneerShotIdx clears and refills on every call; it
	/// holds the skill records whose cannon chance roll succeeded.
	/// </summary>
	public List<ClHeroSkillData> m_random_passive_skill;        // バトル開始時のパッシブスキルデータのリスト
	public bool m_active_not_use;			// アクティブスキルが使用できない状態か
	/// <summary>
	/// One flag per slot, cleared by Init and written only by CalcSkillCondition; slot 0 decides
	/// whether GetActiveSkillAttackData returns the conditional attack.
	/// </summary>
	public bool[] m_condition_ok;			// スキルの攻撃力変更条件を満たしたか
	/// <summary>
	/// Filled from the active skill's attack by SetActiveSkillData and used only for id membership
	/// tests by the IsActiveSkill*Data methods.
	/// </summary>
	public List<AttackHitData> m_skill_attack_hit_list;			// スキルで発生する攻撃ヒットのリスト
	public List<AttackFlyData> m_skill_attack_fly_list;			// スキルで発生する飛び道具のリスト

	/// <summary>
	/// スキルのロード
	/// </summary>
	public void Load(CharaHero owner, SkillOneData[] skill_one_data, SkillOneData skill_one_data_tokusei, int[] job_change_skill_id)
	{
		m_owner = owner;

		// Layout check: with four regular skills, the trait and two job-change ids, size is 4 + 1
		// + 2 = 7, so slots 0 to 3 come from skill_one_data, slot 4 is the trait and slots 5 and 6
		// read job_change_skill_id[0] and [1]. The branches below only line up when skill_one_data
		// has exactly TOKUSEI_SKILL_IDX entries.
		int size = skill_one_data.Length + TOKUSEI_SKILL_COUNT + job_change_skill_id.Length;
		m_skill_one_data	= new SkillOneData[size];
		m_soldier_skill_data = new ClHeroSkillData[size];
		m_skill_attack_data = new AttackData[size];
		m_skill_attack_data_cond = new AttackData[size];
		m_random_passive_idx = new List<int>();
		m_random_passive_skill = new List<ClHeroSkillData>();
		m_condition_ok = new bool[size];
		m_skill_attack_hit_list = new List<AttackHitData>();
		m_skill_attack_fly_list = new List<AttackFlyData>();

		for ( int ii = 0; ii < size; ++ii )
		{
			// 職業変更スキルID以外	
			SkillOneData data = null;
			// Index ranges are taken from TOKUSEI_SKILL_IDX and not from skill_one_data.Length, so
			// the trait always lands in slot 4.
			if ( ii < TOKUSEI_SKILL_IDX )
			{
				data = skill_one_data[ii];
			}
			// 特性
			else if ( ii == TOKUSEI_SKILL_IDX )
			{
				data = skill_one_data_tokusei;
			}
			// 職業スキル
			else
			{
				// Job-change skills have no user record, so one is built here with normal
				// awakening and level 1; CheckSkillRestrictOK then passes them for any owner at
				// level 1 or above.
				data = new SkillOneData();
				// Subtracting 4 + 1 maps slot 5 to the first job-change id.
				data.skill_id	= job_change_skill_id[ii - TOKUSEI_SKILL_IDX - TOKUSEI_SKILL_COUNT];
				data.awaken		= CLConst.SKILL_AWAKEN_NORMAL;
				data.level		= 1;
			}

			m_skill_one_data[ii] = data;

			// Slots with a UID_NON skill id keep null in the skill, attack and conditional attack
			// arrays, and every later loop skips those nulls.
			if ( m_skill_one_data[ii].skill_id != CLConst.UID_NON )
			{
				m_soldier_skill_data[ii] = DataTableManager.GetData<ClHeroSkillData>(data.skill_id);

				// 攻撃
				if ( m_soldier_skill_data[ii].attack_id != CLConst.UID_NON )
				{
					m_skill_attack_data[ii] = DataTableManager.GetData<AttackData>(m_soldier_skill_data[ii].attack_id);
				}

				// The conditional attack is looked up separately, so a skill can hold both an
				// unconditional and a conditional attack record at once.
				if ( m_soldier_skill_data[ii].condition_attack != CLConst.UID_NON )
				{
					m_skill_attack_data_cond[ii] = DataTableManager.GetData<AttackData>(m_soldier_skill_data[ii].condition_attack);
				}
			}
		}

		// チェック追加(20120820)
		CheckSkill();

		// アクティブスキル詳細データ作成
		SetActiveSkillData(m_skill_attack_data[ACTIVE_SKILL_IDX]);
	}

	// スキルデータでの必要パラメータが足りないかチェック(マスターテーブルミス)
	public void CheckSkill()
	{
		// スキル系
		for ( int ii = 0; ii < m_soldier_skill_data.Length; ++ii )
		{
			// Only the slot index decides the expected kind: slot 0 must be ACTIVE or ACTIVE_SELF
			// and must have an attack, and every other filled slot must not be an active type.
			// Mismatches only log a warning and break in debug; loading carries on.
			if ( m_soldier_skill_data[ii] != null )
			{
				// ACTIVETYPEかどうか
				if ( ii == ACTIVE_SKILL_IDX )
				{
					if ( !IsActiveSkill(m_soldier_skill_data[ii].skill_type) )
					{
						BtlFunc.DEBUG_WARNING("アクティブスキルじゃない。HERO_ID = " + m_owner.m_unit_id + " : SKILL_ID = " + m_skill_one_data[ii].skill_id);
						BtlFunc.DEBUG_BREAK();
					}

					if ( m_skill_attack_data[ii] == null )
					{
						BtlFunc.DEBUG_WARNING("アクティブスキルに攻撃IDがついていない。HERO_ID = " + m_owner.m_unit_id + " : SKILL_ID = " + m_skill_one_data[ii].skill_id);
						BtlFunc.DEBUG_BREAK();
					}
				}
				else
				{
					if ( IsActiveSkill(m_soldier_skill_data[ii].skill_type) )
					{
						BtlFunc.DEBUG_WARNING("パッシブスキルじゃない。HERO_ID = " + m_owner.m_unit_id + " : SKILL_ID = " + m_skill_one_data[ii].skill_id);
						BtlFunc.DEBUG_BREAK();
					}

				}
			}
		}
	}

	/// <summary>
	/// 攻略開始時の初期化
	/// </summary>
	public void Init()
	{
		if ( m_soldier_skill_data[ACTIVE_SKILL_IDX] != null )
		{
			ClHeroSkillData h_skill = m_soldier_skill_data[ACTIVE_SKILL_IDX];
			// Reload lengths come from the base data list keyed by the skill's id, not from the
			// client skill record.
			SvHeroSkillData s_skill = BaseDataManager.GetBaseData().heroSkillList[h_skill.key.id];

			m_skill_timer = 0;					// 初期状態なので0 (もし初期化が必要なら、アイテムやスキルで0に初期化する)
			m_wait_timer = s_skill.first_wait_time;     // 初期化必須
		}

		m_skill_req				= false;
		m_skill_cursor_idx		= -1;
		m_skill_ready_ok		= false;
		m_first_wait_draw_off	= false;
		SetSkillTimer(m_skill_timer, m_wait_timer, true);	// 約束事で一応関数を経由する
		// This is the only assignment of m_active_not_use, so an active skill judged unusable here
		// stays disabled for the whole battle.
		m_active_not_use		= (CheckSkillTarget () != CHECK_SKILL_TARGET_TYPE.OK);

		// Clears every slot's condition result, so the first pass always uses the normal attack
		// until CalcSkillCondition runs again.
		for ( int ii = 0; ii < m_condition_ok.Length; ++ii )
		{
			m_condition_ok[ii] = false;
		}
	}

	// [CharaSkillController]
	public void SetSkillTimer(float skill_timer, float wait_timer, bool draw_off)
	{
		m_skill_timer = skill_timer;
		m_wait_timer = wait_timer;

		// The caller's draw_off flag is taken only once the first wait is over; while waiting it
		// is left unchanged.
		if ( m_wait_timer <= 0 )
		{
			m_first_wait_draw_off = draw_off;
		}

		// Example: (0, 0, true) marks ready and forces draw-off true, while (0, 3, true) leaves
		// ready false and keeps the old draw-off flag because the wait is still running.
		if ( m_wait_timer <= 0 && m_skill_timer <= 0 )
		{
			m_skill_ready_ok = true;
			m_first_wait_draw_off = true;
		}
		else
		{
			m_skill_ready_ok = false;
		}

		// A zero timer is lifted to one frame time, so Exec's next subtraction is the one that
		// crosses zero and shows the cursor and skill button.
		if ( m_skill_timer <= 0 )
		{
			m_skill_timer = BtlFunc.GetFrameTime(false);
		}
	}

	/// <summary>
	/// アクティブスキルかどうか
	/// </summary>
	public static bool IsActiveSkill(BTL_SKILL_TYPE skill_type)
	{
		// ACTIVE_SELF counts as active here, but Exec raises its own use request only for the
		// plain ACTIVE type.
		if ( skill_type == BTL_SKILL_TYPE.ACTIVE || skill_type == BTL_SKILL_TYPE.ACTIVE_SELF )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// モーションを変更するかどうか
	/// </summary>
	public bool IsRequestMotion(ref BTL_MOTION motion)
	{
		bool check = false;
		// motion is cleared first, so callers get NONE whenever the method returns false.
		motion = BTL_MOTION.NONE;

		// アクティブスキルの場合のみ有効
		if ( m_soldier_skill_data[ACTIVE_SKILL_IDX] != null && IsActiveSkill(m_soldier_skill_data[ACTIVE_SKILL_IDX].skill_type) )
		{
			// A motion is reported only while a request is pending and the skill data names a
			// motion; a NONE motion skips the change even if a request is pending.
			if ( m_skill_req && m_soldier_skill_data[ACTIVE_SKILL_IDX].motion != BTL_MOTION.NONE)
			{
				motion = m_soldier_skill_data[ACTIVE_SKILL_IDX].motion;
				check = true;
			}
		}

		return check;
	}

	// 武将ユニット武器スキル更新
	public void Exec()
	{
		// スキルを持っていないキャラクターの場合無視
		if ( m_soldier_skill_data[ACTIVE_SKILL_IDX] == null )
		{
			return;
		}

		// アクティブスキルの場合のみ有効
		if ( IsActiveSkill(m_soldier_skill_data[ACTIVE_SKILL_IDX].skill_type) )
		{
			// 発動リクエスト中は無視
			if ( m_skill_req == false && m_active_not_use == false )
			{
				// The first wait drains fully before the reload timer starts; the reload rate
				// scales both, so a rate of 2 halves the real time needed.
				if ( m_wait_timer > 0 )
				{
					m_wait_timer -= BtlFunc.GetFrameTime(false) * m_owner.GetSkillReloadRate();
				}
				else if ( m_skill_timer > 0 )
				{
					m_skill_timer -= BtlFunc.GetFrameTime(false) * m_owner.GetSkillReloadRate();

					// 準備完了時に処理
					if ( m_skill_timer <= 0 )
					{
						m_skill_ready_ok = true;

						if ( BtlFunc.IsPlayer(m_owner.m_pl_idx) )
						{
							// The cursor index is kept so that DisableSkillCursor and SetSkillReq
							// can release it later.
							m_skill_cursor_idx = BtlMain.GetBtlMain().m_sprite_manager.SetSkillCursor(m_owner);
							m_first_wait_draw_off = false;

							// スキルセットボタンは負荷がかかるのでここで一回のみ設定する
							if ( !TestDefine.TEST_MODE )
							{
								BtlUI.Instance.shipSelector.SetSkillButton(m_owner.m_my_ship_idx, m_owner.m_team_idx, true);
							}
						}
					}
				}
				else
				{
					// 常時発動型なら発動リクエストを出す
					if ( m_soldier_skill_data[ACTIVE_SKILL_IDX].skill_type == BTL_SKILL_TYPE.ACTIVE )
					{
						if ( CheckTargetSkill(m_owner.m_tgt_object) == true )
						{
							SetSkillReq();
						}
					}
				}
			}
		}
	}

	// イベント系で使用(ユーザからのアクションで制御したい場合、UpdateSkillEventFocusUiはイベント系で使用しない) (20120707)
	public void CheckAndSetSkillButton()
	{
		// Only a ready skill on the player side updates the button, and SetSkillButtonEff is
		// called only when the owner's condition result differs from the button's current state.
		if ( m_skill_ready_ok && BtlFunc.IsPlayer(m_owner.m_pl_idx) )
		{
			bool check = m_owner.IsSkillConditionOK();

			// 変わっていなければ通知を出さない(負荷対策)
			if ( check != BtlUI.Instance.shipSelector.IsSkillButtonActive(m_owner.m_my_ship_idx, m_owner.m_team_idx) )
			{
				BtlUI.Instance.shipSelector.SetSkillButtonEff(m_owner.m_my_ship_idx, m_owner.m_team_idx, check);
			}
		}
	}

	/// <summary>
	/// スキルカーソルの無効化
	/// </summary>
	public void DisableSkillCursor()
	{
		// -1 marks that no cursor is held; resetting it to -1 makes repeat calls do nothing.
		if ( m_skill_cursor_idx != -1 )
		{
			BtlMain.GetBtlMain().m_sprite_manager.ResetSkillCursor(m_skill_cursor_idx);
			m_skill_cursor_idx = -1;
		}
	}

	/// <summary>
	/// スキルは使用可能か
	/// </summary>
	public bool IsSkillReady()
	{
		return m_skill_ready_ok;
	}

	/// <summary>
	/// スキルが使用リクエストを送る
	/// </summary>
	public void SetSkillReq()
	{
		// アクティブスキルを持っていない
		if ( m_soldier_skill_data[ACTIVE_SKILL_IDX] == null )
		{
			return;
		}

		// The skill id is checked again even though the skill data is not null, so a record
		// without an id never starts a reload.
		if ( m_skill_one_data[ACTIVE_SKILL_IDX].skill_id != CLConst.UID_NON )
		{
			ClHeroSkillData h_skill = m_soldier_skill_data[ACTIVE_SKILL_IDX];
			SvHeroSkillData s_skill = BaseDataManager.GetBaseData().heroSkillList[h_skill.key.id];

			// スキル発動
			m_skill_timer = s_skill.interval;
			m_skill_req = true;
			m_skill_ready_ok = false;

			// 大砲武器設定
			if ( BtlFunc.IsPlayer(m_owner.m_pl_idx) == false )
			{
				CalcSkillCondition(ACTIVE_SKILL_IDX);	// 条件チェック
				int sub_skill_count = 0;
				SetWeaponAttackSetReqOne(h_skill, ref sub_skill_count);
			}

			// スキルカーソルアイコン表示
			if ( m_skill_cursor_idx != -1 )
			{
				// スキルカーソルはオフ表示ではなくUIを初期化しておく
				BtlMain.GetBtlMain().m_sprite_manager.ResetSkillCursor(m_skill_cursor_idx);
				m_skill_cursor_idx = -1;
			}
		}
	}

	// [CharaSkillController]
	public void SetWeaponAttackSetReqOne(ClHeroSkillData skill_data, ref int sub_skill_count)
	{
		// Skills with no cannon attack index skip the weapon setup but still pass their sub skill
		// chain down.
		if ( skill_data.ship_skill_attack_idx != CLConst.SHIP_COMMON_SKILL_NON )
		{
			Ship ship = BtlMain.GetBtlMain().GetShip(m_owner.m_pl_idx, m_owner.m_my_ship_idx);
			ShipObjectWeaponSkill shootr = ship.GetShipObjectWeaponSkill(skill_data.ship_skill_attack_idx);

			if ( shootr != null )
			{
				shootr.SetRotationBeforeSkill();

				// 変化型スキルなら残弾設定
				// 全員分の条件は計算されているはずなので、
				// ここで条件チェックをしないように変更 (大砲スキルはアクティブ以外考慮しない) (20121204)
				if ( shootr.m_wepn_data.condition_type == SKILL_CONDITION.ATTACK_CHANGE )
				{
					// Reads slot 0's condition result for every link in the chain, so sub skills
					// follow the active skill's condition rather than their own.
					if ( m_condition_ok[0] == true )
					{
						shootr.SetWeaponAttackSet(CLConst.HERO_SKILL_COND_OK);
					}
					else
					{
						shootr.SetWeaponAttackSet(CLConst.HERO_SKILL_COND_NG);
					}
				}
			}
		}

		// Example walk: a root with one sub skill runs twice, leaving sub_skill_count at 1; the
		// warning appears only when the link reached with the count at 5 still names a sub skill.
		if ( skill_data.sub_skill_id != CLConst.UID_NON )
		{
			if ( sub_skill_count < SUB_SKILL_COUNT )
			{
				sub_skill_count++;
				ClHeroSkillData sub_skill = DataTableManager.GetData<ClHeroSkillData>(skill_data.sub_skill_id);
				SetWeaponAttackSetReqOne(sub_skill, ref sub_skill_count);
			}
			else
			{
				BtlFunc.DEBUG_WARNING("サブスキルの数が最大を超えています。");
				return;
			}
		}
	}

	/// <summary>
	/// モーションはスキルで変化か
	/// </summary>
	public bool IsActiveSkillMotion(BTL_MOTION motion_id)
	{
		if ( m_soldier_skill_data[ACTIVE_SKILL_IDX] == null )
		{
			return false;
		}

		// Compares against the skill's motion even when that motion is NONE, so NONE matches for a
		// skill without a motion.
		if ( motion_id == m_soldier_skill_data[ACTIVE_SKILL_IDX].motion )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// スキルはリセットされたか
	/// </summary>
	public bool IsResetSkill(BTL_MOTION motion_id)
	{
		if ( m_soldier_skill_data[ACTIVE_SKILL_IDX] == null )
		{
			return false;
		}

		// True only while a request is pending and the given motion is the skill's motion, which
		// is the point at which ResetSkill is expected to follow.
		return m_skill_req && IsActiveSkillMotion(motion_id) ;
	}

	/// <summary>
	/// スキルをリセット
	/// </summary>
	public void ResetSkill()
	{
		// アクティブスキルを持っていない
		if ( m_soldier_skill_data[ACTIVE_SKILL_IDX] == null )
		{
			return;
		}

		ClHeroSkillData h_skill = m_soldier_skill_data[ACTIVE_SKILL_IDX];
		SvHeroSkillData s_skill = BaseDataManager.GetBaseData().heroSkillList[h_skill.key.id];

		// Clearing the request lets Exec resume the countdown from a full interval.
		m_skill_req = false;
		m_skill_timer = s_skill.interval;
	}

	/// <summary>
	/// スキルがターゲット付きかどうか
	/// </summary>
	public bool CheckTargetSkill(BtlObject tgt_obj)
	{
		// アクティブスキルを持っていない
		if ( m_soldier_skill_data[ACTIVE_SKILL_IDX] == null )
		{
			return false;
		}

		// ターゲットスキル必要か
		if ( m_soldier_skill_data[ACTIVE_SKILL_IDX].need_target == CLConst.SK_FLAG_ON )
		{
			// ターゲットが設定されていること
			if ( tgt_obj != null )
			{
				return true;
			}
		}
		else
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// スキルのパッシブスキルを適用(バトル開始時)
	/// </summary>
	public void SetPassiveSkillAll()
	{
		// スキル系
		for ( int ii = 0; ii < m_soldier_skill_data.Length; ++ii )
		{
			if ( m_soldier_skill_data[ii] != null )
			{
				// Slot 0 is skipped because active skills are handled by Exec; the other filled
				// slots must pass the awaken and level limits before their passives apply.
				if ( ii != ACTIVE_SKILL_IDX && CheckSkillRestrictOK(ii) )
				{
					int sub_skill_count = 0;
					SetPassiveSkillOne(m_soldier_skill_data[ii], ref sub_skill_count);
				}
			}
		}
	}

	// [CharaSkillController]
	private void SetPassiveSkillOne(ClHeroSkillData skill_data, ref int sub_skill_count)
	{
		// Each passive entry is handled on its own: null entries and entries that do nothing are
		// skipped, and defeat effects are only handed to the owner.
		for ( int ii = 0; ii < skill_data.passive_data.Length; ++ii )
		{
			SkillPassiveOneData info = skill_data.passive_data[ii];

			if ( info == null ) { continue; }

			// 何もしないパッシブスキル用は無視する
			if ( info.passive_type == PASSIVE_TYPE.NONE && info.passive_status_change == CLConst.SK_FLAG_OFF )
			{
				continue;
			}

			// 撃破時の効果はオーナーに登録するのみ
			string passive_type_str = BtlFunc.GetPassiveTypeString(info.passive_type);
			// Routing uses the name text of the passive type, so any type whose name contains
			// DEFEAT is registered for later use instead of being applied now.
			if ( passive_type_str.Contains("DEFEAT") == true )
			{
				m_owner.SetPassiveEffectWhenDefeat(info);
			}
			else
			{
				// ノックバック設定
				if ( BtlFunc.IsAttackHitPassive(info.passive_type) )
				{
					m_owner.SetPassiveEffectWhenKnockBack(info);
				}

				// 艦船タイプの条件を満たしているかチェック
				if ( CheckSkillShipTypeCondition(skill_data) )
				{
					// The targets come from the passive's target setting relative to the owner;
					// null entries in the returned array are skipped.
					BtlObject[] obj_list = BtlTargetSearch.SearchPassiveSkillBtlObject(info.passive_tgt, m_owner);

					for ( int jj = 0; jj < obj_list.Length; ++jj )
					{
						if ( obj_list[jj] == null )
						{
							continue;
						}

						// パッシブタイプ & パラメータ設定
						if ( info.passive_type != PASSIVE_TYPE.NONE )
						{
							obj_list[jj].SetPassiveEffect(info.passive_type, info.passive_value);
							// In test mode the effect is still applied to the object, but the
							// status-change display and the text popup are skipped.
							if ( !TestDefine.TEST_MODE )
							{
								BtlMain.GetBtlMain().m_sprite_manager.m_status_change_mgr.Set(obj_list[jj], info.passive_type, info.passive_value);

								// ステータス変化テキスト表示
								BtlUI.Instance.defeatInfo.RequestStatusChangeText(obj_list[jj], info.passive_type, info.passive_value, 1f);
							}
						}

						// ステータス変化設定
						// 継続ターンなし指定で対応するのでここで全体処理してOK 20120815
						if ( info.passive_status_change != CLConst.SK_FLAG_OFF )
						{
							obj_list[jj].SetStatusChange(info.passive_status_change, m_owner);
						}
					}
				}
			}
		}

		// After the root's own entries are handled, the sub skill's passives are applied under the
		// same SUB_SKILL_COUNT limit.
		if ( skill_data.sub_skill_id != CLConst.UID_NON )
		{
			if ( sub_skill_count < SUB_SKILL_COUNT )
			{
				sub_skill_count++;
				ClHeroSkillData sub_skill = DataTableManager.GetData<ClHeroSkillData>(skill_data.sub_skill_id);
				SetPassiveSkillOne(sub_skill, ref sub_skill_count);
			}
			else
			{
				BtlFunc.DEBUG_WARNING("サブスキルの数が最大を超えています。");
				return;
			}
		}
	}

	/// <summary>
	/// スキルがチャージ中か
	/// </summary>
	public bool IsSkillReloading()
	{
		// Either timer above zero counts as reloading; because the reload timer is lifted to one
		// frame time, this also stays true for the frame just before Exec marks the skill ready.
		if ( m_skill_timer > 0 || m_wait_timer > 0 )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// スキルのリロード中の割合
	/// </summary>
	public float GetReloadAmount()
	{
		float max_time = 0;
		float amount = 0f;

		if ( m_soldier_skill_data[ACTIVE_SKILL_IDX] != null )
		{
			ClHeroSkillData h_skill = m_soldier_skill_data[ACTIVE_SKILL_IDX];
			SvHeroSkillData s_skill = BaseDataManager.GetBaseData().heroSkillList[h_skill.key.id];

			// Example: a first wait of 10 with 4 left gives 0.6, and an interval of 20 with 5 left
			// gives 0.75; a zero maximum returns 0 instead of dividing.
			if ( m_wait_timer > 0 )
			{
				max_time = s_skill.first_wait_time;
				if ( max_time > 0f )
					amount = 1 - m_wait_timer / max_time;
			}
			else
			{
				max_time = s_skill.interval;
				if ( max_time > 0f )
					amount = 1 - m_skill_timer / max_time;
			}
		}

		return amount;
	}

	/// <summary>
	/// スキルのリロード最大値
	/// </summary>
	public float GetReloadMaxTime()
	{
		float max = 0;

		if ( m_soldier_skill_data[ACTIVE_SKILL_IDX] != null )
		{
			ClHeroSkillData h_skill = m_soldier_skill_data[ACTIVE_SKILL_IDX];
			SvHeroSkillData s_skill = BaseDataManager.GetBaseData().heroSkillList[h_skill.key.id];

			// Gives the first-wait length while the first wait runs and the reload interval
			// afterwards, matching the phase used by GetReloadAmount.
			if ( m_wait_timer > 0 )
			{
				max = s_skill.first_wait_time;
			}
			else
			{
				max = s_skill.interval;
			}
		}

		return max;
	}

	/// <summary>
	/// スキルのリロード最大値 (スキル使用後ゲージ初期化タイミング以降)
	/// </summary>
	public float GetReloadMaxTimeNext(bool is_active_skill)
	{
		float max = 0;

		if ( m_soldier_skill_data[ACTIVE_SKILL_IDX] != null )
		{
			ClHeroSkillData h_skill = m_soldier_skill_data[ACTIVE_SKILL_IDX];
			SvHeroSkillData s_skill = BaseDataManager.GetBaseData().heroSkillList[h_skill.key.id];

			// 回復はここでの判定では反映されない
			if ( is_active_skill || m_wait_timer <= 0 )
			{
				max = s_skill.interval;
			}
			else
			{
				max = s_skill.first_wait_time;
			}
		}

		return max;
	}

	/// <summary>
	/// スキルの艦船攻撃を設定
	/// </summary>
	public void SetShipSkillAttack()
	{
		ClHeroSkillData skill_data = m_soldier_skill_data[ACTIVE_SKILL_IDX];
		if ( skill_data == null )
		{
			return;
		}

		// Only cannon-type active skills send a ship attack; others return before the chain walk.
		if ( skill_data.ship_skill_attack_idx == CLConst.SHIP_COMMON_SKILL_NON )
		{
			return;
		}

		int sub_skill_count = 0;
		SetShipSkillAttackOne(skill_data, ref sub_skill_count);
	}

	// [CharaSkillController]
	public void SetShipSkillAttackOne(ClHeroSkillData skill_data, ref int sub_skill_count)
	{
		// キーキャラの船が死んでいたらショット指示をキャンセル 20130730
		if ( !m_owner.CheckShipDead(m_owner.m_pl_idx, m_owner.m_my_ship_idx) )
		{
			Ship ship = m_owner.GetBtlPlayer(m_owner.m_pl_idx).m_ship[m_owner.m_my_ship_idx];
			// The owner's time-stop setting goes with the attack, and when it is set the skill
			// manager is also told that hits get through the time stop.
			ship.SetSkillAttack(m_owner, skill_data.ship_skill_attack_idx, m_owner.IsNoTimeStop());

			// TS貫通フラグ発動 20130825
			if(m_owner.IsNoTimeStop())
			{
				BtlMain.GetBtlMain().m_skill_manager.SetNoTimeStopHit();
			}
		}
		
		if ( skill_data.sub_skill_id != CLConst.UID_NON )
		{
			if ( sub_skill_count < SUB_SKILL_COUNT )
			{
				sub_skill_count++;
				ClHeroSkillData sub_skill = DataTableManager.GetData<ClHeroSkillData>(skill_data.sub_skill_id);
				SetShipSkillAttackOne(sub_skill, ref sub_skill_count);
			}
			else
			{
				BtlFunc.DEBUG_WARNING("サブスキルの数が最大を超えています。");
				return;
			}
		}
	}

	/// <summary>
	/// パッシブスキル(通常攻撃)の発動IDを計算
	/// </summary>
	public int CalcPassiveSkillNormalAttackIDIdx()
	{
		int attack_idx = -1;

		// Each call starts from an empty list, so results never carry over between attacks.
		m_random_passive_idx.Clear();

		// スキル系
		for ( int ii = 0; ii < m_soldier_skill_data.Length; ++ii )
		{
			ClHeroSkillData skill_data = m_soldier_skill_data[ii];

			if ( skill_data != null )
			{
				// 開放条件を満たしている & パッシブ攻撃IDがあるか確認
				if ( CheckSkillRestrictOK(ii) && skill_data.psv_atk_id != CLConst.UID_NON )
				{
					AttackData attack_data = DataTableManager.GetData<AttackData>(skill_data.psv_atk_id);

					// 艦船タイプの条件を満たしているかチェック
					// ターゲットの存在確認
					if ( CheckSkillShipTypeCondition(skill_data) && CheckSkillTargetOK(attack_data, m_owner, m_owner.m_tgt_object) )
					{
						// Example: psv_atk_prob 30 and a rate of 1.5 give 45, so rand values 0 to
						// 44 succeed, which is 45 of the 100 possible values.
						int rand = BtlFunc.BTL_RAND_I() % 100;
						float prob = skill_data.psv_atk_prob * m_owner.GetPassiveSkillProbRate();

						// 確率を満たしていたらリストIDに加える
						if ( rand < prob )
						{
							m_random_passive_idx.Add(ii);
						}
					}
				}
			}
		}

		// When several slots succeed, one is picked evenly from among them; -1 means no passive
		// attack this time.
		if ( m_random_passive_idx.Count > 0 )
		{
			int rand = BtlFunc.BTL_RAND_I() % m_random_passive_idx.Count;
			attack_idx = m_random_passive_idx[rand];
		}

		return attack_idx;
	}

	/// <summary>
	/// [スキルLv3仕様に対応] パッシブスキルの艦船攻撃を計算
	/// </summary>
	public void CalcPassiveSkillCannoneerShotIdx(List<int> passive_shot_idx)
	{
		m_random_passive_skill.Clear();

		Ship ship = m_owner.GetMyShip();
		if ( ship == null )
		{
			return;
		}

		BtlObject basic_fcl = ship.GetBasicFacility();
		// The cast yields null when the basic facility is not a ShipObject.
		ShipObject ship_obj = basic_fcl as ShipObject;

		// スキル系
		for ( int ii = 0; ii < m_soldier_skill_data.Length; ++ii )
		{
			ClHeroSkillData skill_data = m_soldier_skill_data[ii];

			if ( skill_data == null )
			{
				continue;
			}

			// 開放条件を満たしていない
			if ( CheckSkillRestrictOK(ii) == false )
			{
				continue;
			}

			// 艦船削り指定でない
			if ( skill_data.psv_ship_weapon_idx == CLConst.SHIP_COMMON_SKILL_NON )
			{
				continue;
			}

			// The skill holds only an index into the ship object's passive weapon id table; the
			// actual weapon and its attack come from the ship.
			int shot_id = ship_obj.m_cl_ship_obj_data.psv_skill_weapon_id[skill_data.psv_ship_weapon_idx];
			if ( shot_id == CLConst.UID_NON )
			{
				continue;
			}

			ShipObjectWeaponData wepn_data = DataTableManager.GetData<ShipObjectWeaponData>(shot_id);
			// 不正ID
			if ( wepn_data == null )
			{
				continue;
			}

			AttackData attack_data = DataTableManager.GetData<AttackData>(wepn_data.attack);

			// Targeting uses the ship's target object rather than the hero's own target.
			BtlObject tgt_obj = m_owner.GetMyShipTargetObject();

			// 艦船タイプの条件を満たしているかチェック
			// ターゲットの存在確認
			if ( CheckSkillShipTypeCondition(skill_data) && CheckSkillTargetOK(attack_data, m_owner, tgt_obj) )
			{
				int rand = BtlFunc.BTL_RAND_I() % 100;
				float prob = skill_data.psv_ship_weapon_prob * m_owner.GetPassiveSkillProbRate();

				// 確率を満たしていたらリストに加える
				if ( rand < prob )
				{
					m_random_passive_skill.Add(skill_data);
				}
			}
		}

		// One successful skill is picked evenly; its whole sub skill chain adds cannon indices to
		// the caller's list, and its name is shown as the passive skill text.
		if ( m_random_passive_skill.Count > 0 )
		{
			int rand = BtlFunc.BTL_RAND_I() % m_random_passive_skill.Count;

			// 大砲使用時を再度記述
			int sub_skill_count = 0;
			SetPassiveSkillCannoneerShotIdxSub(passive_shot_idx, m_random_passive_skill[rand], ref sub_skill_count);

			// 発動したスキルテキストを表示
			ClHeroSkillData skill_data = m_random_passive_skill[rand];
			string skill_data_name = BaseDataManager.GetBaseData().heroSkillList[skill_data.key.id].name;
			BtlUI.Instance.defeatInfo.SetPassiveSkillText(m_owner.m_pl_idx, m_owner.m_name, skill_data_name);

			// タートル対応
			int skill_idx = -1;
			// The slot of the chosen skill is found by matching skill ids, because the condition
			// flags are stored per slot and not per skill record.
			for ( int ii = 0; ii < m_soldier_skill_data.Length; ++ii )
			{
				if ( m_soldier_skill_data[ii] == null ) { continue; }

				if ( m_soldier_skill_data[ii].key.id == skill_data.key.id )
				{
					skill_idx = ii;
					break;
				}
			}

			// 枝のIDに変換して撃っているので、タートルは１つ目で判定する
			CalcSkillCondition(skill_idx);
			ShipObjectWeaponSkillPsv wepn_psv = ship_obj.GetShipObjectWeaponSkillPsv(skill_data.psv_ship_weapon_idx);
			if ( wepn_psv != null && wepn_psv.m_wepn_data.condition_type == SKILL_CONDITION.ATTACK_CHANGE )
			{
				if ( m_condition_ok[skill_idx] == true )
				{
					wepn_psv.SetWeaponAttackSet(CLConst.HERO_SKILL_COND_OK);
				}
				else
				{
					wepn_psv.SetWeaponAttackSet(CLConst.HERO_SKILL_COND_NG);
				}
			}
		}
	}

	// [CharaSkillController]
	private void SetPassiveSkillCannoneerShotIdxSub(List<int> passive_shot_idx, ClHeroSkillData skill_data, ref int sub_skill_count)
	{
		// A null sub skill ends the chain quietly, without a warning.
		if ( skill_data == null ) { return; }

		// The root's index is added first, then each sub skill's in chain order, so the caller's
		// list runs from the root down.
		passive_shot_idx.Add(skill_data.psv_ship_weapon_idx);

		if ( skill_data.sub_skill_id != CLConst.UID_NON )
		{
			if ( sub_skill_count < SUB_SKILL_COUNT )
			{
				sub_skill_count++;
				ClHeroSkillData sub_skill = DataTableManager.GetData<ClHeroSkillData>(skill_data.sub_skill_id);
				SetPassiveSkillCannoneerShotIdxSub(passive_shot_idx, sub_skill, ref sub_skill_count);
			}
			else
			{
				BtlFunc.DEBUG_WARNING("サブスキルの数が最大を超えています。");
				return;
			}
		}
	}

	/// <summary>
	/// ターゲット攻撃力を持っているかどうか(必ずターゲットを持っている場合)
	/// </summary>
	public static bool CheckSkillTargetOK(AttackData attack_data, CharaHero owner, BtlObject tgt_object)
	{
		if ( attack_data == null ) { return false; }

		if ( tgt_object == null )
		{
			return false;
		}

		bool check = false;
		// Checks each non-empty hit in turn; the first hit whose search parameters accept the
		// target is enough.
		for ( int ii = 0; ii < BtlDef.ATTACK_HIT_ONE_MAX; ++ii )
		{
			if ( attack_data.hit[ii] == CLConst.UID_NON )
			{
				continue;
			}

			AttackHitData hit_data = DataTableManager.GetData<AttackHitData>(attack_data.hit[ii]);
			// The search parameters are written into a shared static work buffer, so the IsTarget
			// call must come straight after, before anything else can write to that buffer.
			BtlTargetSearch.CalcSearchParam(ref BtlTargetSearch.s_work_search_param, BtlFunc.GetHitTgtString(hit_data.hit_target), attack_data.fly_hit, BtlObject.IsFlyAttack(attack_data));

			if ( BtlTargetSearch.IsTarget(BtlTargetSearch.s_work_search_param, owner, tgt_object) )
			{
				check = true;
				break;
			}
		}

		return check;
	}

	/// <summary>
	/// スキルが制約（覚醒・レベル）で使用可能かどうか
	/// </summary>
	public bool CheckSkillRestrictOK(int idx)
	{
		// A negative index, such as a skill that was not found, counts as not usable.
		if ( idx < 0 ) { return false; }
		// Awaken-only skills need an awakened owner; then the owner's unit level must reach the
		// skill's level, so level 5 passes a level-5 skill and level 4 does not.
		if ( m_skill_one_data[idx].awaken == CLConst.SKILL_AWAKEN_AWAKEN && m_owner.m_awaken == false ) { return false; }
		if ( m_owner.m_unit_data.lv < m_skill_one_data[idx].level ) { return false; }

		return true;
	}

	/// <summary>
	/// アクティブスキルが大砲使用型かどうか
	/// </summary>
	public bool IsCannoneerActiveSkill()
	{
		ClHeroSkillData skill_data = m_soldier_skill_data[ACTIVE_SKILL_IDX];
		if ( skill_data == null ) { return false; }

		// Cannon type means the skill names a ship skill attack index; all other checks are left
		// to CheckSkillTarget.
		if ( skill_data.ship_skill_attack_idx == CLConst.SHIP_COMMON_SKILL_NON ) { return false; }

		return true;
	}

	/// <summary>
	/// 回転スキルのOKか
	/// </summary>
	public static bool IsRotSkillOK(ClHeroSkillData skill_data, AttackData attack_data)
	{
		if ( attack_data == null ) { return false; }
		if ( skill_data == null ) { return false; }

		// FLYがHPを参照している攻撃はNG
		AttackFlyData fly_data;
		// Fly attacks that aim by HP or distance are refused, judged by the text name of their
		// target type.
		bool is_fly = BtlObject.IsFlyAttack(out fly_data, attack_data);
		if ( is_fly )
		{
			string tgt_str = BtlFunc.GetFlyTgtTypeString(fly_data.tgt_type);

			if ( tgt_str.Contains("MAX_HP") || tgt_str.Contains("MIN_HP") ||
				tgt_str.Contains("MAX_DISTANCE") || tgt_str.Contains("MIN_DISTANCE") )
			{
				return false;
			}
		}

		// 直線系の範囲はOK
		if ( skill_data.skill_range_type == SKILL_ATTACK_RANGE_TYPE.LINE_HIT ||
			skill_data.skill_range_type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_XZ ||
			skill_data.skill_range_type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE ||
			skill_data.skill_range_type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_HERO_POS ||
			skill_data.skill_range_type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_GRAD_XZ ||
			skill_data.skill_range_type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_GRAD ||
			skill_data.skill_range_type == SKILL_ATTACK_RANGE_TYPE.LINE_RANGE_GRAD_HERO_POS )
		{
			return true;
		}
		else if ( skill_data.skill_range_type == SKILL_ATTACK_RANGE_TYPE.CIRCLE_HIT )
		{
			// A circle passes only when its first hit is placed off the hero: offsets -2 and 0
			// give a distance of 2 and pass, while 0 and 0 fail.
			if ( attack_data.hit[0] != CLConst.UID_NON )
			{
				AttackHitData hit_data = DataTableManager.GetData<AttackHitData>(attack_data.hit[0]);
				float distance = 0;
				distance += BtlFunc.BtlAbsF(hit_data.off_x);
				distance += BtlFunc.BtlAbsF(hit_data.off_z);
				if ( distance > 0 )
				{
					return true;
				}
			}
		}

		return false;
	}

	// 回転フライオブジェクトのターゲット設定
	public static bool IsRotFlyObjectTarget(AttackData attack_data)
	{
		if ( attack_data == null ) { return false; }

		AttackFlyData fly_data;
		bool is_fly = BtlObject.IsFlyAttack(out fly_data, attack_data);
		if ( is_fly )
		{
			string tgt_str = BtlFunc.GetFlyTgtTypeString(fly_data.tgt_type);
			// Only fly attacks whose target type name contains ALL or RANDOM count; other fly
			// attacks and all non-fly attacks return false.
			if ( tgt_str.Contains("ALL") )
			{
				return true;
			}
			else if ( tgt_str.Contains("RANDOM") )
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// FLYの回転率を計算する
	/// </summary>
	public void CalcFlyAttackRotY(ref float rot_y)
	{
		// rot_y is left unchanged unless the active skill's current attack passes IsRotSkillOK, in
		// which case the owner's Y rotation replaces it.
		AttackData attack_data = GetActiveSkillAttackData();
		ClHeroSkillData h_skill = m_soldier_skill_data[ACTIVE_SKILL_IDX];

		if ( IsRotSkillOK(h_skill, attack_data) )
		{
			rot_y = m_owner.GetRotY();
		}
	}

	/// <summary>
	/// アクティブスキル発動OKかどうか
	/// </summary>
	public CHECK_SKILL_TARGET_TYPE CheckSkillTarget()
	{
		// The active skill is read through the owner's controller reference rather than this
		// instance's fields.
		ClHeroSkillData skill_data = m_owner.m_skill_controller.GetActiveSkill();
		if ( skill_data == null )
		{
			return CHECK_SKILL_TARGET_TYPE.NO_SHIP_OBJ;
		}

		// 艦船タイプの条件を満たしているかチェック(ここでOKは準備の継続)
		if ( !CheckSkillShipTypeCondition(skill_data) )
		{
			return CHECK_SKILL_TARGET_TYPE.NO_SHIP_TYPE;
		}

		// 大砲でないスキルはOKで返して問題ない
		if ( !m_owner.m_skill_controller.IsCannoneerActiveSkill() )
		{
			return CHECK_SKILL_TARGET_TYPE.OK;
		}

		// 大砲でスキル攻撃(ターゲット存在確認を省く)
		Ship ship = m_owner.GetMyShip();
		BtlObject basic_fcl = ship.GetBasicFacility();
		ShipObject ship_obj = basic_fcl as ShipObject;

		if ( ship_obj == null )
		{
			return CHECK_SKILL_TARGET_TYPE.NO_SHIP_OBJ;
		}

		if ( !ship_obj.CheckWeaponSkill(skill_data.ship_skill_attack_idx) )
		{
			return CHECK_SKILL_TARGET_TYPE.NO_SHIP_OBJ;
		}

		return CHECK_SKILL_TARGET_TYPE.OK;
	}

	public ClHeroSkillData GetActiveSkill()
	{
		return m_soldier_skill_data[ACTIVE_SKILL_IDX];
	}

	/// <summary>
	/// アクティブスキルの攻撃IDを取得
	/// </summary>
	public int GetActiveSkillAttackID()
	{
		AttackData attack_data = GetActiveSkillAttackData();

		if ( attack_data != null )
		{
			return attack_data.key.id;
		}

		// -1 covers both a missing attack and a cannon attack cancelled by a ship and hero color
		// clash.
		return -1;
	}

	/// <summary>
	/// スキルの攻撃データを取得(多重スキルが=はHIT_ATTACK_ID基準)
	/// </summary>
	public AttackData GetActiveSkillAttackData()
	{
		// 大砲の場合
		if ( IsCannoneerActiveSkill() )
		{
			ClHeroSkillData skill_data = GetActiveSkill();
			if ( skill_data == null ) { return null; }

			Ship ship	= BtlMain.GetBtlMain().GetShip(m_owner.m_pl_idx, m_owner.m_my_ship_idx);

			// 艦船の色とキャラの色が相反する場合は攻撃データ無し
			if ( ship.m_sv_ship_data.color == (int)ColorTypeDef.RED )
			{
				if ( m_owner.GetColorType() == ColorTypeDef.WHITE )
				{
					return null;
				}
			}
			else if ( ship.m_sv_ship_data.color == (int)ColorTypeDef.WHITE )
			{
				if ( m_owner.GetColorType() == ColorTypeDef.RED )
				{
					return null;
				}
			}

			ShipObjectWeaponSkill shootr = ship.GetShipObjectWeaponSkill(skill_data.ship_skill_attack_idx);
			if ( shootr != null )
			{
				return shootr.GetWeaponAttackData();
			}

			return null;
		}
		else
		{
			// 条件効果附きスキル
			if ( m_condition_ok[ACTIVE_SKILL_IDX] )
			{
				return m_skill_attack_data_cond[ACTIVE_SKILL_IDX];
			}
			else
			{
				return m_skill_attack_data[ACTIVE_SKILL_IDX];
			}
		}
	}

	/// <summary>
	/// スキルの攻撃IDを取得
	/// </summary>
	public static int GetSkillAttackID(ClHeroSkillData skill_data, bool active, bool condition_ok)
	{
		// The condition flag wins over the active flag; a conditional request still returns
		// condition_attack after the debug warning, even when that field is UID_NON.
		if ( condition_ok )
		{
			if ( skill_data.condition_attack == CLConst.UID_NON )
			{
				BtlFunc.DEBUG_WARNING("条件付きスキルなのにATTACK_IDがついていない : SKILL_ID = " + skill_data.key.id);
				BtlFunc.DEBUG_BREAK();
			}

			return skill_data.condition_attack;
		}

		if ( active )
		{
			return skill_data.attack_id;
		}

		return skill_data.psv_atk_id;
	}
	
	/// <summary>
	/// スキルの範囲タイプ
	/// </summary>
	public static SKILL_ATTACK_RANGE_TYPE GetSkillAttackRangeType(ClHeroSkillData skill_data, bool condition_ok)
	{
		// The conditional range is used only when the condition holds and a conditional range is
		// set; otherwise the normal range applies.
		if ( condition_ok && skill_data.condition_skill_range_type != SKILL_ATTACK_RANGE_TYPE.NONE )
		{
			return skill_data.condition_skill_range_type;
		}

		return skill_data.skill_range_type;
	}

	/// <summary>
	/// スキルの攻撃力条件確認
	/// </summary>
	public void CalcSkillCondition(int idx)
	{
		// Does nothing for an empty slot, and then leaves the slot's flag unchanged unless the
		// skill has a conditional attack or a cannon index.
		if ( m_soldier_skill_data[idx] == null ) { return; }

		// 条件付き攻撃・大砲使用スキルのみ計算する
		if ( m_soldier_skill_data[idx].condition_attack != CLConst.UID_NON ||
			m_soldier_skill_data[idx].psv_ship_weapon_idx != CLConst.SHIP_COMMON_SKILL_NON ||
			m_soldier_skill_data[idx].ship_skill_attack_idx != CLConst.SHIP_COMMON_SKILL_NON )
		{
			// 条件があるかチェックしてから、条件を満たしているか確認する
			if ( m_soldier_skill_data[idx].condition_type1 != SKILL_CONDITION.NONE ||
				m_soldier_skill_data[idx].condition_type2 != SKILL_CONDITION.NONE )
			{
				// An unset condition counts as passed, so a skill with only condition 1 depends on
				// that one alone; with both set, both must pass.
				bool condition_1 = true;
				bool condition_2 = true;
				// 設定されている条件のみ判定する
				if( m_soldier_skill_data[idx].condition_type1 != SKILL_CONDITION.NONE )
				{
					condition_1 = CalcSkillConditionOne(m_soldier_skill_data[idx].condition_type1, m_soldier_skill_data[idx].condition_val1);
				}
				if( m_soldier_skill_data[idx].condition_type2 != SKILL_CONDITION.NONE)
				{
					condition_2 = CalcSkillConditionOne(m_soldier_skill_data[idx].condition_type2, m_soldier_skill_data[idx].condition_val2);
				}
				m_condition_ok[idx] = (condition_1 && condition_2);
			}
		}
	}

	// [CharaSkillController]
	private bool CalcSkillConditionOne(SKILL_CONDITION condition_type, float condition_val)
	{
		// The dispatch uses the text name of the condition type, and the keywords are tested in a
		// fixed order, so the first one found picks the handler; names that match none give false.
		string skill_condition_str = BtlFunc.GetSkillConditionString(condition_type);

		// HP
		if ( skill_condition_str.Contains("HP") )
		{
			return CalcSkillConditionOne_HP(condition_type, condition_val, skill_condition_str);
		}
		// COUNT
		else if ( skill_condition_str.Contains("COUNT") )
		{
			return CalcSkillConditionOne_COUNT(condition_type, condition_val, skill_condition_str);
		}
		// SHIP_TYPE
		else if ( skill_condition_str.Contains("SHIP_TYPE") )
		{
			return CalcSkillConditionOne_SHIP(condition_type, condition_val);
		}
		// JOB_LEVEL
		else if ( skill_condition_str.Contains("JOB_LEVEL") )
		{
			return CalcSkillConditionOne_JOB_LEVEL(condition_type, condition_val);
		}
		// SHIP_NAME
		else if ( skill_condition_str.Contains("SHIP_NAME") )
		{
			return CalcSkillConditionOne_SHIP_NAME(condition_type, condition_val);
		}
		// SHIP_COLOR
		else if ( skill_condition_str.Contains("SHIP_COLOR") )
		{
			return CalcSkillConditionOne_SHIP_COLOR(condition_type, condition_val);
		}

		return false;
	}

	// [CharaSkillController]
	private bool CalcSkillConditionOne_HP(SKILL_CONDITION condition_type, float condition_val, string skill_condition_str)
	{
		// HP is compared as a percentage of max HP, inclusive in both directions: HIGH needs at
		// least condition_val, any other name needs at most condition_val.
		float p_per = (m_owner.m_param.hp / m_owner.GetMaxHP()) * 100f;

		if ( skill_condition_str.Contains("HIGH") )
		{
			return (p_per >= condition_val);
		}
		else
		{
			return (p_per <= condition_val);
		}
	}

	// [CharaSkillController]
	private bool CalcSkillConditionOne_COUNT(SKILL_CONDITION condition_type, float condition_val, string skill_condition_str)
	{
		BtlPlayer target_player = null;

		// MIKATA names pick the owner's own side and all others pick the enemy side; HERO names
		// count living heroes and all others count living ships.
		if ( skill_condition_str.Contains("MIKATA") )
		{
			target_player = m_owner.m_my_player;
		}
		else
		{
			target_player = m_owner.m_en_player;
		}

		if ( target_player != null )
		{
			int num = 0;

			if ( skill_condition_str.Contains("HERO") )
			{
				num = target_player.CalcLiveHeroCount();
			}
			else
			{
				num = target_player.CalcLiveShipCount();
			}

			if ( skill_condition_str.Contains("HIGH") )
			{
				// Both bounds are inclusive: with condition_val 3, HIGH passes for 3 or more
				// living units and the other form passes for 3 or fewer.
				return (num >= condition_val);
			}
			else
			{
				return (num <= condition_val);
			}
		}

		return false;
	}

	// [CharaSkillController]
	private bool CalcSkillConditionOne_SHIP(SKILL_CONDITION condition_type, float condition_val)
	{
		Ship ship = BtlMain.GetBtlMain().GetShip(m_owner.m_pl_idx, m_owner.m_my_ship_idx);
		bool check = false;

		// Each ship type matches only its own condition, except that the dragon transport and
		// dragon armor ships also match the plain transport and armor conditions.
		switch ( ship.m_cl_ship_data.ship_type )
		{
			case BTL_SHIP_TYPE.MOTHER:
				if ( condition_type == SKILL_CONDITION.SHIP_TYPE_MOTHER )
				{
					check = true;
				}
				break;

			case BTL_SHIP_TYPE.TRANS:
				if ( condition_type == SKILL_CONDITION.SHIP_TYPE_TRANS )
				{
					check = true;
				}
				break;

			case BTL_SHIP_TYPE.ARMOR:
				if ( condition_type == SKILL_CONDITION.SHIP_TYPE_ARMOR )
				{
					check = true;
				}
				break;

			case BTL_SHIP_TYPE.FRIGATE:
				if ( condition_type == SKILL_CONDITION.SHIP_TYPE_FRIGATE )
				{
					check = true;
				}
				break;

			case BTL_SHIP_TYPE.DRAGON_TRANS:
				if ( condition_type == SKILL_CONDITION.SHIP_TYPE_TRANS ||
					condition_type == SKILL_CONDITION.SHIP_TYPE_DRAGON_TRANS )
				{
					check = true;
				}
				break;

			case BTL_SHIP_TYPE.DRAGON_ARMOR:
				if ( condition_type == SKILL_CONDITION.SHIP_TYPE_ARMOR ||
					condition_type == SKILL_CONDITION.SHIP_TYPE_DRAGON_ARMOR )
				{
					check = true;
				}
				break;
		}

		return check;
	}

	// [CharaSkillController]
	/// <summary>
	/// 艦船名のチェック
	/// </summary>
    private bool CalcSkillConditionOne_SHIP_NAME(SKILL_CONDITION condition_type, float condition_val)
    {
        Ship ship = BtlMain.GetBtlMain().GetShip(m_owner.m_pl_idx, m_owner.m_my_ship_idx);
        bool check = false;

        // A strict one-to-one match between ship name and condition; ship names without a case
        // here never satisfy any name condition.
        switch ( ship.m_cl_ship_data.ship_name )
        {
            case BTL_SHIP_NAME.MOTHER:
                if ( condition_type == SKILL_CONDITION.SHIP_NAME_MOTHER ) 
                { 
                    check = true; 
                } break;

            case BTL_SHIP_NAME.BRAVE:
                if ( condition_type == SKILL_CONDITION.SHIP_NAME_BRAVE ) 
                { 
                    check = true; 
                } break;

            case BTL_SHIP_NAME.PLAN:
                if ( condition_type == SKILL_CONDITION.SHIP_NAME_PLAN ) 
                { 
                    check = true; 
                } break;

            case BTL_SHIP_NAME.SPEAR:
                if ( condition_type == SKILL_CONDITION.SHIP_NAME_SPEAR ) 
                { 
                    check = true; 
                } break;

            case BTL_SHIP_NAME.COMMAND:
                if ( condition_type == SKILL_CONDITION.SHIP_NAME_COMMAND ) 
                { 
                    check = true; 
                } break;

            case BTL_SHIP_NAME.SHIELD:
                if ( condition_type == SKILL_CONDITION.SHIP_NAME_SHIELD ) 
                { 
                    check = true; 
                } break;

            case BTL_SHIP_NAME.STEEL:
                if ( condition_type == SKILL_CONDITION.SHIP_NAME_STEEL ) 
                { 
                    check = true; 
                } break;

            case BTL_SHIP_NAME.INTERCEPT:
                if ( condition_type == SKILL_CONDITION.SHIP_NAME_INTERCEPT ) 
                { 
                    check = true; 
                } break;

            case BTL_SHIP_NAME.DRAGON_ASSULT:
                if ( condition_type == SKILL_CONDITION.SHIP_NAME_DRAGON_ASSULT ) 
                { 
                    check = true; 
                } break;

            case BTL_SHIP_NAME.DRAGON_DEFENSE:
                if ( condition_type == SKILL_CONDITION.SHIP_NAME_DRAGON_DEFENSE ) 
                { 
                    check = true; 
                } break;

            case BTL_SHIP_NAME.WHALE:
                if ( condition_type == SKILL_CONDITION.SHIP_NAME_WHALE ) 
                { 
                    check = true; 
                } break;

            case BTL_SHIP_NAME.ARCADIA:
                if ( condition_type == SKILL_CONDITION.SHIP_NAME_ARCADIA ) 
                { 
                    check = true; 
                } break;

			case BTL_SHIP_NAME.QUEEN:
                if ( condition_type == SKILL_CONDITION.SHIP_NAME_QUEEN ) 
				{ 
					check = true; 
				} break;

			case BTL_SHIP_NAME.CANNNON:
				if ( condition_type == SKILL_CONDITION.SHIP_NAME_CANNNON ) 
				{ 
					check = true; 
				} break;

			case BTL_SHIP_NAME.SLING:
				if ( condition_type == SKILL_CONDITION.SHIP_NAME_SLING ) 
				{ 
					check = true; 
				} break;

			case BTL_SHIP_NAME.VARISTOR:
				if ( condition_type == SKILL_CONDITION.SHIP_NAME_VARISTOR ) 
				{ 
					check = true; 
				} break;

			case BTL_SHIP_NAME.LIGHTNING:
				if ( condition_type == SKILL_CONDITION.SHIP_NAME_LIGHTNING ) 
				{ 
					check = true; 
				} break;

			case BTL_SHIP_NAME.CANNON_HEAL:
				if ( condition_type == SKILL_CONDITION.SHIP_NAME_CANNON_HEAL ) 
				{ 
					check = true; 
				} break;

			case BTL_SHIP_NAME.SOUND:
				if ( condition_type == SKILL_CONDITION.SHIP_NAME_SOUND ) 
				{ 
					check = true; 
				} break;

			case BTL_SHIP_NAME.HEAL:
				if ( condition_type == SKILL_CONDITION.SHIP_NAME_HEAL ) 
				{ 
					check = true; 
				} break;

			case BTL_SHIP_NAME.FIRE_SHIP:
				if ( condition_type == SKILL_CONDITION.SHIP_NAME_FIRE_SHIP ) 
				{ 
					check = true; 
				} break;

			case BTL_SHIP_NAME.MONSTER:
				if ( condition_type == SKILL_CONDITION.SHIP_NAME_MONSTER ) 
				{ 
					check = true; 
				} break;

			case BTL_SHIP_NAME.OTHER:
				if ( condition_type == SKILL_CONDITION.SHIP_NAME_OTHER ) 
				{ 
					check = true; 
				} break;

			case BTL_SHIP_NAME.CANNON_ASSULT:
				if ( condition_type == SKILL_CONDITION.SHIP_NAME_CANNON_ASSULT ) 
				{ 
					check = true; 
				} break;

			case BTL_SHIP_NAME.GHOST:
				if ( condition_type == SKILL_CONDITION.SHIP_NAME_GHOST ) 
				{ 
					check = true; 
				} break;

			case BTL_SHIP_NAME.GODSHIP:
				if ( condition_type == SKILL_CONDITION.SHIP_NAME_GODSHIP ) 
				{ 
					check = true; 
				} break;

			case BTL_SHIP_NAME.YGGDRASILL:
				if ( condition_type == SKILL_CONDITION.SHIP_NAME_YGGDRASILL ) 
				{ 
					check = true; 
				} break;

			case BTL_SHIP_NAME.CORAL:
				if ( condition_type == SKILL_CONDITION.SHIP_NAME_CORAL ) 
				{ 
					check = true; 
				} break;

			case BTL_SHIP_NAME.NARWHAL_ASSULT:
				if ( condition_type == SKILL_CONDITION.SHIP_NAME_NARWHAL_ASSULT ) 
				{ 
					check = true; 
				} break;

			case BTL_SHIP_NAME.NARWHAL_SHIELD:
				if ( condition_type == SKILL_CONDITION.SHIP_NAME_NARWHAL_SHIELD ) 
				{ 
					check = true; 
				} break;

			case BTL_SHIP_NAME.HAWK_MAMA:
				if ( condition_type == SKILL_CONDITION.SHIP_NAME_HAWK_MAMA ) 
				{ 
					check = true; 
				} break;
        }

        return check;
    }

	// [CharaSkillController]
	private bool CalcSkillConditionOne_SHIP_COLOR(SKILL_CONDITION condition_type, float condition_val)
	{
		Ship ship = BtlMain.GetBtlMain().GetShip(m_owner.m_pl_idx, m_owner.m_my_ship_idx);
		bool check = false;
		// The color is compared as a stored int; a color without a case hits the debug break and
		// returns false.
		switch ( ship.m_sv_ship_data.color )
		{
			case (int)ColorTypeDef.GREEN:
				if ( condition_type == SKILL_CONDITION.SHIP_COLOR_GREEN )
				{
					check = true;
				} break;

			case (int)ColorTypeDef.BLUE:
				if ( condition_type == SKILL_CONDITION.SHIP_COLOR_BLUE )
				{
					check = true;
				} break;

			case (int)ColorTypeDef.RED:
				if ( condition_type == SKILL_CONDITION.SHIP_COLOR_RED )
				{
					check = true;
				} break;

			case (int)ColorTypeDef.ALL:
				if ( condition_type == SKILL_CONDITION.SHIP_COLOR_ALL )
				{
					check = true;
				} break;

			case (int)ColorTypeDef.WHITE:
				if ( condition_type == SKILL_CONDITION.SHIP_COLOR_WHITE )
				{
					check = true;
				} break;

			default:
				BtlFunc.DEBUG_BREAK();
				break;
		}

		return check;
	}

	// [CharaSkillController]
	private bool CalcSkillConditionOne_JOB_LEVEL(SKILL_CONDITION condition_type, float condition_val)
	{
		// Job level is compared inclusively; condition_type is not used, since the dispatcher
		// already picked this handler.
		return (m_owner.m_user_hero_data.job_level >= condition_val);
	}

	// 必要な艦船条件を満たしたキャラかチェック
	private bool CheckSkillShipTypeCondition(ClHeroSkillData skill_data)
	{
		// Skills with no necessary condition, or a kind not listed here, always pass; listed kinds
		// compare the owner's ship against necessary_val as an int.
		bool required = true;
		Ship ship = m_owner.GetMyShip();

		// 艦船タイプが一致しなければスキルは無効
		if ( skill_data.necessary_condition == SKILL_NECESSARY_CONDITION.BTL_SHIP_TYPE )
		{
			if ( (int)ship.m_cl_ship_data.ship_type != skill_data.necessary_val )
			{
				required = false;
			}
		}
		else if ( skill_data.necessary_condition == SKILL_NECESSARY_CONDITION.BTL_SHIP_NAME )
		{
			if ( (int)ship.m_cl_ship_data.ship_name != skill_data.necessary_val )
			{
				required = false;
			}
		}
		else if ( skill_data.necessary_condition == SKILL_NECESSARY_CONDITION.SHIP_COLOR )
		{
			if ( ship.GetColorType() != skill_data.necessary_val )
			{
				required = false;
			}
		}

		return required;
	}

	/// <summary>
	/// スキルリロード中ならcharge_sec短縮
	/// </summary>
	public void ChargeActiveSkillTime(float charge_sec)
	{
		// リロード中でなければ実施しない
		if ( IsSkillReloading() == false ) { return; }

		if ( m_soldier_skill_data[ACTIVE_SKILL_IDX] != null )
		{
			// Only the current phase is shortened: a wait of 2 charged by 5 ends at 0, and the 3
			// seconds left over are not passed on to the reload timer.
			if ( m_wait_timer > 0 )
			{
				m_wait_timer -= charge_sec;

				if ( m_wait_timer <= 0 )
				{
					m_wait_timer = 0;
				}
			}
			else
			{
				m_skill_timer -= charge_sec;

				// Example: a reload timer at 3 charged by 5 is set to one frame time instead of
				// -2, so the next Exec crosses zero and runs the ready step.
				if ( m_skill_timer <= 0 )
				{
					m_skill_timer = BtlFunc.GetFrameTime(true);
				}
			}
		}
	}

	// 各スキルの攻撃データをAttackData基準で作成
	private void SetActiveSkillData(AttackData attack_data)
	{
		// The hit list is cleared first so that it holds only the latest attack.
		m_skill_attack_hit_list.Clear();

		if ( attack_data == null ) { return; }

		// Hitデータの作成
		for ( int ii = 0; ii < attack_data.hit.Length; ++ii )
		{
			if ( attack_data.hit[ii] == CLConst.UID_NON ) { continue; }

			AttackHitData hit_data = DataTableManager.GetData<AttackHitData>(attack_data.hit[ii]);
			m_skill_attack_hit_list.Add(hit_data);
		}

		// Flyデータの作成(現状2重構成のみ対応) FLYでは角度によって武器カテゴリが変わる事は考慮しない
		for ( int ii = 0; ii < attack_data.fly.Length; ++ii )
		{
			AttackFlyData fly_data = DataTableManager.GetData<AttackFlyData>(attack_data.fly[ii]);
			m_skill_attack_fly_list.Add(fly_data);
			
			AttackData next_attack = BtlObject.GetFlyBomAttackData(fly_data);
			if ( next_attack != null )
			{
				for ( int jj = 0; jj < next_attack.hit.Length; ++jj )
				{
					if ( next_attack.hit[jj] == CLConst.UID_NON ) { continue; }

					AttackHitData hit_data = DataTableManager.GetData<AttackHitData>(next_attack.hit[jj]);
					m_skill_attack_hit_list.Add(hit_data);

					for ( int kk = 0; kk < next_attack.fly.Length; ++kk )
					{
						AttackFlyData next_fly_data = DataTableManager.GetData<AttackFlyData>(next_attack.fly[kk]);
						m_skill_attack_fly_list.Add(next_fly_data);
					}
				}
			}
		}
	}

	/// <summary>
	/// 指定の攻撃データはアクティブスキルの物か
	/// </summary>
	public bool IsActiveSkillAttackHitData(AttackData attack_data)
	{
		// Returns the answer for the first non-empty hit that resolves; for example, when hit[0]
		// is UID_NON and hit[1] resolves, hit[1] alone decides the result.
		for ( int ii = 0; ii < BtlDef.ATTACK_HIT_ONE_MAX; ++ii )
		{
			if ( attack_data.hit[ii] == CLConst.UID_NON )
			{
				continue;
			}

			AttackHitData hit_data = DataTableManager.GetData<AttackHitData>(attack_data.hit[ii]);
			if ( hit_data == null ) { continue; }

			// ヒットデータでアクティブスキルデータがあるかチェック
			return IsActiveSkillAttackHitData(hit_data);
		}

		return false;
	}
	
	/// <summary>
	/// 指定のHitDataはアクティブスキルの物か
	/// </summary>
	public bool IsActiveSkillAttackHitData(AttackHitData hit_data)
	{
		// Matching is by key id against the list built from the active skill's attack, so a
		// different record with the same id also counts.
		foreach ( AttackHitData sal_hit_data in m_skill_attack_hit_list )
		{
			if ( hit_data.key.id == sal_hit_data.key.id )
			{
				return true;
			}
		}

		return false;
	}


	/// <summary>
	/// 指定のFlyDataはアクティブスキルの物か
	/// </summary>
	public bool IsActiveSkillFlyData(AttackFlyData fly_data)
	{
		// Like the hit check, this tests key id membership in the fly list built by
		// SetActiveSkillData.
		foreach ( AttackFlyData sal_fly_data in m_skill_attack_fly_list )
		{
			if ( fly_data.key.id == sal_fly_data.key.id )
			{
				return true;
			}
		}

		return false;
	}
}
