using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's orders in battle: tapping a hero (or its skill button) fires its skill, the all
/// attack button sends every unit, and the start button starts the battle. Each order becomes a
/// command of the frame it was given on; the commands are recorded for the replay, and in a
/// replay they are read back from it instead of from the taps.
/// </summary>
public class UIBtlTouchOperator : MonoBehaviour
{
	/// <summary>"Tap an enemy ship" hint, shown while the battle waits for its start.</summary>
	public UILabel msgTapEnemyShip;

	List<CharaHero> m_tapped = new List<CharaHero>();
	List<ReplayCommand> m_commands = new List<ReplayCommand>();

	/// <summary>A tap on a hero (or on its skill button) asks for its active skill.</summary>
	public void TapChara(CharaHero hero, bool is_skill_button)
	{
		if (hero == null || !hero.IsLive() || !BtlFunc.IsPlayer(hero.m_pl_idx)) return;
		if (!m_tapped.Contains(hero)) m_tapped.Add(hero);
	}

	public void ReleaseTapEvent()
	{
		m_tapped.Clear();
	}

	/// <summary>
	/// The orders of this frame become commands: from the taps (recorded for the replay), or in a
	/// replay from the recorded commands of this frame.
	/// </summary>
	public void ExecCreateCommand()
	{
		BtlMain main = BtlMain.GetBtlMain();
		int frame = main.m_game_param.GetFrame();
		if (main.m_replay_controller.GetReplayMode() == REPLAY_MODE.REPLAY)
		{
			m_commands.AddRange(main.m_replay_controller.SearchCommands(frame, REPLAY_CMD_TYPE.CHARA_SKILL));
			m_tapped.Clear();
			return;
		}
		foreach (CharaHero hero in m_tapped)
		{
			ReplayCommand command = new ReplayCommand();
			command.Init();
			command.frame = frame;
			command.type = REPLAY_CMD_TYPE.CHARA_SKILL;
			command.tmp_idx[0] = hero.m_pl_idx;
			command.tmp_idx[1] = hero.m_index;
			main.m_replay_controller.SetCommand(command);
			m_commands.Add(command);
		}
		m_tapped.Clear();
	}

	/// <summary>Carries out the commands: a skill command makes the hero use its skill when it is ready.</summary>
	public void ExecCommand()
	{
		BtlMain main = BtlMain.GetBtlMain();
		foreach (ReplayCommand command in m_commands)
		{
			if (command.type != REPLAY_CMD_TYPE.CHARA_SKILL) continue;
			BtlPlayer player = main.GetBtlPlayer(command.tmp_idx[0]);
			foreach (CharaHero hero in player.m_hero)
			{
				if (hero.m_index == command.tmp_idx[1] && hero.IsLive() && hero.m_skill_controller.IsSkillReady())
				{
					hero.m_skill_controller.SetSkillReq();
				}
			}
		}
		m_commands.Clear();
	}

	public void SetAllAttack()
	{
		BtlMain.GetBtlMain().GetBtlPlayer(PLAYER_TYPE.PLAYER).AllAttack();
	}

	/// <summary>The battle starts by the player's hand: the frame is recorded for the replay.</summary>
	public void SetBattleStart()
	{
		BtlMain main = BtlMain.GetBtlMain();
		if (msgTapEnemyShip != null) msgTapEnemyShip.gameObject.SetActive(false);
		main.m_replay_controller.SetCommandBattleStart(ref main.m_command_battle_start, main.m_game_param.GetFrame());
		main.m_replay_controller.SetCommand(main.m_command_battle_start);
	}
}
