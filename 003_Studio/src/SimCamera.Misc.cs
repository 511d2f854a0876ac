using UnityEngine;

/// <summary>
/// The tutorials frame a building by where the camera looks at the ground.
/// </summary>
public partial class SimCamera
{
	/// <summary>
	/// How far the camera stands from the point of the ground (y = 0) that it looks at; 0 when it
	/// does not look down.
	/// </summary>
	public float m_camera_distanse
	{
		get
		{
			Vector3 forward = transform.forward;
			if (forward.y >= 0f)
			{
				return 0f;
			}
			return transform.position.y / -forward.y;
		}
	}
}
