using UnityEngine;

/// <summary>
/// A sea monster fought as a ship: units collide with the spheres of its collision data.
/// </summary>
public class Monster : Ship
{
	public MonsterCollisionData m_collision_data;

	public override void Load(BtlPlayer my_player, BtlPlayer en_player, int pl_idx, int ship_idx, BtlStartShipData ship_data)
	{
		base.Load(my_player, en_player, pl_idx, ship_idx, ship_data);
		m_collision_data = GetComponent<MonsterCollisionData>();
		if (m_collision_data == null)
		{
			m_collision_data = gameObject.AddComponent<MonsterCollisionData>();
			m_collision_data.m_data = new MonsterCollisionData.Sphere[] { new MonsterCollisionData.Sphere() };
		}
	}
}
