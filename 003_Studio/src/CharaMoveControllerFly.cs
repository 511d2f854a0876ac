/// <summary>
/// Movement of a flying unit: knocked up it floats back down at half gravity, and over the sea
/// it stays in the air instead of swimming.
/// </summary>
public class CharaMoveControllerFly : CharaMoveController
{
	public override float GetGravity()
	{
		return GRAVITY * 0.5f;
	}

	public override void HitOcean()
	{
		m_speed = UnityEngine.Vector3.zero;
		m_air = false;
	}
}
