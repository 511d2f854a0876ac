/// <summary>
/// What a battle got, as GameParam.GetResult hands it to the result screen and the end request.
/// </summary>
public class GameResultData
{
	public int m_got_star_count;
	public int[] m_got_resouce = new int[2];		// [0] gold, [1] food
	public int m_got_item_count;
	public int m_sp_item_count;
	public long[] m_user_ship_id = new long[0];		// the player's sortied ships
	public float[] m_atk_pos_x = new float[0];
	public float[] m_atk_pos_y = new float[0];
}
