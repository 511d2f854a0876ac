using UnityEngine;

/// <summary>
/// The collision spheres of a sea monster (set on its model), in the monster's local space.
/// </summary>
public class MonsterCollisionData : MonoBehaviour
{
	[System.Serializable]
	public class Sphere
	{
		public Vector3 offset;
		public float radius = 2.0f;
	}

	public Sphere[] m_data;

	public Vector3 GetOffsetPosition(int idx)
	{
		return transform.TransformPoint(m_data[idx].offset);
	}
}
