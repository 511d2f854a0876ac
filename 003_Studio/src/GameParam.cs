using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The running state of one battle: the timers (waiting before the start, the battle's time
/// limit), the end of the battle (win, loss, time up, give up), what was defeated and got, and
/// the result handed to the result screen.
/// </summary>
public class GameParam
{
	/// <summary>Seconds the PvP/GA enemy select and the wait before a quest battle last.</summary>
	public const float WAIT_TIME = 10.0f;
	public const float BATTLE_WAIT_TIME = 3.0f;

	/// <summary>The HP of one side (all its ships), as ShipLife and the result read it.</summary>
	public class HPCount
	{
		public float hp;
		public float max_hp;

		public float GetRatio()
		{
			return (max_hp > 0.0f) ? Mathf.Clamp01(hp / max_hp) : 0.0f;
		}
	}

	public BATTLE_ID m_battle_id;
	public float m_time_limit;
	public float m_timer;				// time left, counted down from m_time_limit
	public int m_frame;

	public bool m_is_timer_start;
	public bool m_is_wait_timer_start;
	public bool m_is_battle_wait_timer_start;
	public bool m_wait_timer_stop;
	public float m_wait_timer;
	public float m_battle_wait_timer;
	public bool m_is_wait_end;
	public bool m_is_battle_wait_end;

	public bool m_is_end;
	public bool m_is_win;
	public bool m_is_timeup_end;
	public bool m_is_give_up_end;
	public bool m_is_give_up_end_menu;
	public bool m_give_up_enemy;
	public bool m_clicked_btl_end_btn;
	public bool m_quest_raid;

	public int m_got_item_count;
	public int m_sp_item_count;
	public int[] m_got_resouce = new int[2];
	public HPCount[] m_ship_hps;
	public int[] m_attack_damage = new int[BtlDef.PLAYER_MAX];

	public List<long> m_defeat_ship_id = new List<long>();
	public List<int> m_defeat_ship_lv = new List<int>();
	public List<int> m_defeat_hero_id = new List<int>();
	public List<int> m_defeat_hero_lv = new List<int>();
	HashSet<object> m_defeat_counted = new HashSet<object>();

	/// <summary>player index, resource, amount got</summary>
	public System.Action<int, RESOURCE_TYPE, int> eventResGet;

	public void Init()
	{
		m_frame = 0;
		m_is_timer_start = false;
		m_is_wait_timer_start = true;
		m_is_battle_wait_timer_start = false;
		m_wait_timer_stop = false;
		m_wait_timer = WAIT_TIME;
		m_battle_wait_timer = BATTLE_WAIT_TIME;
		m_is_wait_end = false;
		m_is_battle_wait_end = false;
		m_is_end = false;
		m_is_win = false;
		m_is_timeup_end = false;
		m_is_give_up_end = false;
		m_is_give_up_end_menu = false;
		m_give_up_enemy = false;
		m_clicked_btl_end_btn = false;
		m_quest_raid = false;
		m_got_item_count = 0;
		m_sp_item_count = 0;
		m_got_resouce = new int[2];
		m_attack_damage = new int[BtlDef.PLAYER_MAX];
		m_ship_hps = new HPCount[BtlDef.PLAYER_MAX];
		for (int i = 0; i < BtlDef.PLAYER_MAX; i++)
		{
			m_ship_hps[i] = new HPCount();
		}
		m_defeat_ship_id.Clear();
		m_defeat_ship_lv.Clear();
		m_defeat_hero_id.Clear();
		m_defeat_hero_lv.Clear();
		m_defeat_counted.Clear();
	}

	/// <summary>
	/// Battle kind, time limit, and what a continued battle already got.
	/// </summary>
	public void Set(BATTLE_ID battle_id, int time_limit, BtlStartPlayerData player_data, BtlContinueData continue_data)
	{
		m_battle_id = battle_id;
		m_time_limit = time_limit;
		m_timer = time_limit;
		if (continue_data != null)
		{
			m_got_item_count = continue_data.got_item_count;
			m_sp_item_count = continue_data.sp_item_count;
			if (continue_data.defeat_ship_id != null) m_defeat_ship_id.AddRange(continue_data.defeat_ship_id);
			if (continue_data.defeat_ship_lv != null) m_defeat_ship_lv.AddRange(continue_data.defeat_ship_lv);
			if (continue_data.defeat_hero_id != null) m_defeat_hero_id.AddRange(continue_data.defeat_hero_id);
			if (continue_data.defeat_hero_lv != null) m_defeat_hero_lv.AddRange(continue_data.defeat_hero_lv);
		}
		BtlMain main = BtlMain.GetBtlMain();
		for (int pidx = 0; pidx < BtlDef.PLAYER_MAX; pidx++)
		{
			BtlPlayer player = main.GetBtlPlayer(pidx);
			m_ship_hps[pidx].hp = 0;
			m_ship_hps[pidx].max_hp = 0;
			foreach (Ship ship in player.m_ship)
			{
				m_ship_hps[pidx].hp += ship.GetHP();
				m_ship_hps[pidx].max_hp += ship.GetMaxHP();
			}
			for (int i = 0; i < player.m_soldier_count; i++)
			{
				m_ship_hps[pidx].hp += player.m_soldier[i].GetHP();
				m_ship_hps[pidx].max_hp += player.m_soldier[i].GetMaxHP();
			}
		}
	}

	/// <summary>Marks the targets of the victory conditions.</summary>
	public void SetConditionMark()
	{
		BtlStartData start = BtlMain.GetBtlMain().m_start_data;
		if (start.victory_conditions == null) return;
		foreach (SvVictoryCondition cond in start.victory_conditions)
		{
			BtlObject tgt = GetConditionTarget(cond);
			if (tgt != null)
			{
				tgt.m_target_mark_count++;
			}
		}
	}

	BtlObject GetConditionTarget(SvVictoryCondition cond)
	{
		BtlPlayer enemy = BtlMain.GetBtlMain().GetBtlPlayer(PLAYER_TYPE.ENEMY);
		if (cond.ship_index < 0 || cond.ship_index >= enemy.m_ship.Length) return null;
		Ship ship = enemy.m_ship[cond.ship_index];
		if (cond.tgt_index < 0) return ship.GetBasicFacility();
		ShipObject[] objs = ship.GetShipObject();
		return (cond.tgt_index < objs.Length) ? objs[cond.tgt_index] : null;
	}

	public int GetFrame()
	{
		return m_frame;
	}

	/// <summary>
	/// One battle frame: the timers run, defeats are counted and the end is checked.
	/// </summary>
	public void Exec()
	{
		m_frame++;
		float dt = 1.0f / BtlDef.FRAME_RATE;

		if (m_is_wait_timer_start && !m_wait_timer_stop && !m_is_wait_end)
		{
			m_wait_timer -= dt;
			if (m_wait_timer <= 0.0f) m_is_wait_end = true;
		}
		if (m_is_battle_wait_timer_start && !m_is_battle_wait_end)
		{
			m_battle_wait_timer -= dt;
			if (m_battle_wait_timer <= 0.0f) m_is_battle_wait_end = true;
		}

		CountDefeat();

		if (m_is_end) return;

		// a battle with no time limit (0: PvP, grand arena, GvG) is not timed out
		if (m_is_timer_start && m_time_limit > 0)
		{
			m_timer -= dt;
			if (m_timer <= 0.0f)
			{
				m_timer = 0.0f;
				m_is_timeup_end = true;
				SetEnd(false);
				return;
			}
		}

		BtlMain main = BtlMain.GetBtlMain();
		if (!main.m_is_battle_started) return;
		if (IsPlayerLost(PLAYER_TYPE.ENEMY))
		{
			SetEnd(true);
		}
		else if (IsPlayerLost(PLAYER_TYPE.PLAYER))
		{
			SetEnd(false);
		}
	}

	/// <summary>
	/// A side has lost when its mother ship is dead, or when all its ships and heroes are.
	/// </summary>
	bool IsPlayerLost(PLAYER_TYPE pl_type)
	{
		BtlPlayer player = BtlMain.GetBtlMain().GetBtlPlayer(pl_type);
		Ship mother = player.m_ship[player.m_mother_ship_index];
		if (!mother.IsLive()) return true;
		return player.CalcLiveShipCount() == 0 && player.CalcLiveHeroCount() == 0;
	}

	void SetEnd(bool win)
	{
		m_is_end = true;
		m_is_win = win;
		m_is_timer_start = false;
	}

	/// <summary>
	/// Enemy ships and heroes that died are added to the defeat lists once; a sunk ship's gold and
	/// food are plundered.
	/// </summary>
	void CountDefeat()
	{
		BtlPlayer enemy = BtlMain.GetBtlMain().GetBtlPlayer(PLAYER_TYPE.ENEMY);
		foreach (Ship ship in enemy.m_ship)
		{
			if (!ship.IsLive() && m_defeat_counted.Add(ship) && ship.m_ship_all_data != null)
			{
				m_defeat_ship_id.Add(ship.m_ship_all_data.ship_id);
				m_defeat_ship_lv.Add(ship.m_ship_all_data.level);
				AddResource((int)PLAYER_TYPE.PLAYER, RESOURCE_TYPE.GOLD, ship.m_ship_all_data.plunder_gold);
				AddResource((int)PLAYER_TYPE.PLAYER, RESOURCE_TYPE.FOOD, ship.m_ship_all_data.plunder_food);
			}
		}
		foreach (CharaHero hero in enemy.m_hero)
		{
			if (hero != null && !hero.IsLive() && m_defeat_counted.Add(hero) && hero.m_user_hero_data != null)
			{
				m_defeat_hero_id.Add(hero.m_user_hero_data.hero_id);
				m_defeat_hero_lv.Add(hero.m_user_hero_data.level);
			}
		}
	}

	public bool IsWin()
	{
		return m_is_win;
	}

	/// <summary>Whether the quest ends with this battle: a chain battle goes on to its next round
	/// until the quest's chain_battle_round rounds have been fought.</summary>
	public bool IsQuestBattleEnd()
	{
		BtlMain main = BtlMain.GetBtlMain();
		if (!main.IsChainBattle()) return true;
		SvQuestData quest = QuestUtil.GetLastBaseQuest();
		return quest == null || main.m_start_data.round + 1 >= quest.chain_battle_round;
	}

	/// <summary>Once the battle has ended nothing takes damage.</summary>
	public bool IsGameEndMuteki()
	{
		return m_is_end;
	}

	/// <summary>A raid skips the fight: the battle counts as won with every star.</summary>
	public void QuestRaid()
	{
		m_quest_raid = true;
		SetEnd(true);
	}

	/// <summary>
	/// One star for the win and one for each victory condition whose target was destroyed.
	/// </summary>
	public int CalcStarCount()
	{
		if (!IsWin()) return 0;
		BtlStartData start = BtlMain.GetBtlMain().m_start_data;
		int star = 1;
		if (start.victory_conditions == null) return star;
		foreach (SvVictoryCondition cond in start.victory_conditions)
		{
			BtlObject tgt = GetConditionTarget(cond);
			if (m_quest_raid || (tgt != null && !tgt.IsLive())) star++;
		}
		return star;
	}

	public void ChangeHP(int pl_idx, float add_hp)
	{
		m_ship_hps[pl_idx].hp = Mathf.Clamp(m_ship_hps[pl_idx].hp + add_hp, 0.0f, m_ship_hps[pl_idx].max_hp);
	}

	public void AddAttackDamage(BtlObject atk_object, int damage)
	{
		if (atk_object == null) return;
		m_attack_damage[atk_object.m_pl_idx] += damage;
		// and per hero and per ship, as the end request's damage string (UIResult.GetResultDamageString) sends them
		if (atk_object is CharaHero) GameWork.s_btl_start_data.total_hero_attack_damage[atk_object.m_pl_idx][atk_object.m_index] += damage;
		else if (atk_object is ShipObject) GameWork.s_btl_start_data.total_ship_attack_damage[atk_object.m_pl_idx][atk_object.m_ship_idx] += damage;
	}

	/// <summary>Resources got from the enemy (plundered when its ships sink).</summary>
	void AddResource(int pl_idx, RESOURCE_TYPE type, int value)
	{
		m_got_resouce[(int)type] += value;
		if (eventResGet != null) eventResGet(pl_idx, type, value);
	}

	/// <summary>What the result screen and the end request read.</summary>
	public GameResultData GetResult()
	{
		GameResultData result = new GameResultData();
		result.m_got_star_count = CalcStarCount();
		result.m_got_resouce = (int[])m_got_resouce.Clone();
		result.m_got_item_count = m_got_item_count;
		result.m_sp_item_count = m_sp_item_count;
		BtlPlayer player = BtlMain.GetBtlMain().GetBtlPlayer(PLAYER_TYPE.PLAYER);
		int n = player.m_ship.Length;
		result.m_user_ship_id = new long[n];
		result.m_atk_pos_x = new float[n];
		result.m_atk_pos_y = new float[n];
		for (int i = 0; i < n; i++)
		{
			SvShipAllData data = player.m_ship[i].m_ship_all_data;
			if (data == null) continue;
			result.m_user_ship_id[i] = data.key;
			result.m_atk_pos_x[i] = data.atk_pos_x;
			result.m_atk_pos_y[i] = data.atk_pos_y;
		}
		return result;
	}

	/// <summary>A continue is possible when a quest is being fought (the continue names its quest battle) and it offers one (it has a continue price).</summary>
	public static bool IsContinueOK()
	{
		BtlMain main = BtlMain.GetBtlMain();
		if (main.IsPvPBattle() || main.IsGABattle() || main.IsGuildChainBattle() || main.IsGvGChainBattle()) return false;
		SvQuestData quest = QuestUtil.GetLastBaseQuest();
		return quest != null && quest.req_cp_continue > 0;
	}

	/// <summary>Keeps what this battle got so that the continued battle starts from it.</summary>
	public static void SetContinueData()
	{
		GameParam param = BtlMain.GetBtlMain().m_game_param;
		BtlContinueData data = new BtlContinueData();
		data.got_item_count = param.m_got_item_count;
		data.sp_item_count = param.m_sp_item_count;
		data.defeat_ship_id = param.m_defeat_ship_id.ToArray();
		data.defeat_ship_lv = param.m_defeat_ship_lv.ToArray();
		data.defeat_hero_id = param.m_defeat_hero_id.ToArray();
		data.defeat_hero_lv = param.m_defeat_hero_lv.ToArray();
		GameWork.s_btl_start_data.continue_data = data;
	}
}
