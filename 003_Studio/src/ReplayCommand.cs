/// <summary>
/// One recorded battle command: the frame it happened on, its kind and its parameters (the
/// random seed, the ship or unit it was given to...).
/// </summary>
public class ReplayCommand
{
	public const int TMP_IDX_MAX = 4;

	public int frame;
	public REPLAY_CMD_TYPE type;
	public int[] tmp_idx = new int[TMP_IDX_MAX];

	public void Init()
	{
		frame = -1;
		type = REPLAY_CMD_TYPE.NONE;
		tmp_idx = new int[TMP_IDX_MAX];
	}

	public ReplayCommand Clone()
	{
		ReplayCommand c = new ReplayCommand();
		c.frame = frame;
		c.type = type;
		c.tmp_idx = (int[])tmp_idx.Clone();
		return c;
	}

	/// <summary>"frame:type:idx0:idx1:idx2:idx3"</summary>
	public override string ToString()
	{
		return frame + ":" + (int)type + ":" + string.Join(":", System.Array.ConvertAll(tmp_idx, i => i.ToString()));
	}

	public static ReplayCommand Parse(string text)
	{
		string[] parts = text.Split(':');
		ReplayCommand c = new ReplayCommand();
		c.frame = int.Parse(parts[0]);
		c.type = (REPLAY_CMD_TYPE)int.Parse(parts[1]);
		for (int i = 0; i < TMP_IDX_MAX && i + 2 < parts.Length; i++)
		{
			c.tmp_idx[i] = int.Parse(parts[i + 2]);
		}
		return c;
	}
}
