/// <summary>
/// One motion of a ship (part of a ShipMotionData row): the animation and the one that follows it.
/// </summary>
public class ShipMotionOneData
{
	public string name;							// アニメーション名
	public string next_motion;					// 空なら続かない
	public int ignore_time_scale;
}
