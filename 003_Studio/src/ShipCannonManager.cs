/// <summary>
/// The shots a ship's cannons have left; the ammo recovery object adds bullets back.
/// </summary>
public class ShipCannonManager
{
	public const int SHOT_PER_CANNON = 10;

	int m_shot_max;
	int m_shot_remain;

	public ShipCannonManager(int shot_max)
	{
		m_shot_max = shot_max;
		m_shot_remain = shot_max;
	}

	public int GetShotRemain()
	{
		return m_shot_remain;
	}

	public void AddBullet(int bullet)
	{
		m_shot_remain = System.Math.Min(m_shot_max, m_shot_remain + bullet);
	}
}
