using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Records the commands of a battle (random seed, start, the player's orders, end) frame by frame
/// so that the battle can be sent to the server and replayed; in replay mode the recorded
/// commands are read back. PvP and grand arena battles keep the commands of each round.
/// </summary>
public class ReplayController : MonoBehaviour
{
	const char COMMAND_SEPARATOR = ',';

	REPLAY_MODE m_mode = REPLAY_MODE.NONE;
	List<ReplayCommand> m_commands = new List<ReplayCommand>();

	/// <summary>The commands of each round of a PvP / grand arena match.</summary>
	static List<ReplayCommand>[] s_round_work;

	public static void CreateReplayCommandWork()
	{
		s_round_work = new List<ReplayCommand>[BtlDef.GA_ROUND_MAX];
		for (int i = 0; i < s_round_work.Length; i++) s_round_work[i] = new List<ReplayCommand>();
	}

	public void Load()
	{
		m_commands = new List<ReplayCommand>();
	}

	public void Init()
	{
		m_commands.Clear();
		m_mode = REPLAY_MODE.NONE;
	}

	public void SetReplayMode(REPLAY_MODE mode)
	{
		m_mode = mode;
	}

	public REPLAY_MODE GetReplayMode()
	{
		return m_mode;
	}

	/// <summary>Records a command (only while recording).</summary>
	public void SetCommand(ReplayCommand command)
	{
		if (m_mode != REPLAY_MODE.RECORD) return;
		m_commands.Add(command.Clone());
	}

	public void SetCommandRandSeed(ref ReplayCommand command, int frame, int seed)
	{
		Set(ref command, frame, REPLAY_CMD_TYPE.RAND_SEED);
		command.tmp_idx[0] = seed;
	}

	public void SetCommandBattleStart(ref ReplayCommand command, int frame)
	{
		Set(ref command, frame, REPLAY_CMD_TYPE.BATTLE_START);
	}

	public void SetCommandBattleEnd(ref ReplayCommand command, int frame)
	{
		Set(ref command, frame, REPLAY_CMD_TYPE.BATTLE_END);
	}

	static void Set(ref ReplayCommand command, int frame, REPLAY_CMD_TYPE type)
	{
		if (command == null) command = new ReplayCommand();
		command.Init();
		command.frame = frame;
		command.type = type;
	}

	/// <summary>The command of a kind recorded on a frame; null when there is none.</summary>
	public ReplayCommand SearchCommand(int frame, REPLAY_CMD_TYPE type)
	{
		return m_commands.Find(c => c.frame == frame && c.type == type);
	}

	/// <summary>Every command of a kind recorded on a frame (two heroes may be ordered on one frame).</summary>
	public List<ReplayCommand> SearchCommands(int frame, REPLAY_CMD_TYPE type)
	{
		return m_commands.FindAll(c => c.frame == frame && c.type == type);
	}

	/// <summary>The recorded commands as the end request sends them.</summary>
	public string CreateReplayCommandString()
	{
		List<string> parts = new List<string>();
		foreach (ReplayCommand c in m_commands) parts.Add(c.ToString());
		return string.Join(COMMAND_SEPARATOR.ToString(), parts.ToArray());
	}

	/// <summary>Reads a command string back (a replay from the server).</summary>
	public void SetReplayCommandString(string text)
	{
		m_commands.Clear();
		if (string.IsNullOrEmpty(text)) return;
		foreach (string part in text.Split(COMMAND_SEPARATOR))
		{
			if (part.Length > 0) m_commands.Add(ReplayCommand.Parse(part));
		}
	}

	/// <summary>Keeps this round's commands in the round work.</summary>
	public void SaveReplayWork(int round)
	{
		if (s_round_work == null) CreateReplayCommandWork();
		s_round_work[round] = new List<ReplayCommand>(m_commands);
	}

	/// <summary>The last saved round, and the frames its battle started and ended on (-1 when not recorded).</summary>
	public void GetReplayData(out int cur_round, out int start_frame, out int end_frame)
	{
		cur_round = -1;
		start_frame = -1;
		end_frame = -1;
		if (s_round_work == null) return;
		for (int r = 0; r < s_round_work.Length; r++)
		{
			if (s_round_work[r] != null && s_round_work[r].Count > 0) cur_round = r;
		}
		if (cur_round < 0) return;
		foreach (ReplayCommand c in s_round_work[cur_round])
		{
			if (c.type == REPLAY_CMD_TYPE.BATTLE_START) start_frame = c.frame;
			if (c.type == REPLAY_CMD_TYPE.BATTLE_END) end_frame = c.frame;
		}
	}
}
