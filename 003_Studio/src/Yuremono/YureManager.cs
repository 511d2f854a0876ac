using UnityEngine;
using System.Collections.Generic;

namespace Yuremono
{
	/// <summary>
	/// The root of a model's swinging bones (YureBone): the sphere colliders under it that the
	/// bones are kept out of.
	/// </summary>
	public class YureManager : MonoBehaviour
	{
		List<SphereCollider> m_colliders;

		public List<SphereCollider> GetColliders()
		{
			if (m_colliders == null) m_colliders = new List<SphereCollider>(GetComponentsInChildren<SphereCollider>(true));
			return m_colliders;
		}
	}
}
