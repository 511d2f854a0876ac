// Stand-in for UnityEngine.Physics (Unity engine API): there is no physics engine. Raycast meets the
// box colliders of the active objects on the mask's layers, as boxes lined up with the world axes
// (their rotation is left out); other colliders are not met, and RaycastAll meets nothing.
namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
				Vector3 centre = box.transform.TransformPoint(box.center), half = Vector3.Scale(box.transform.lossyScale, box.size) * 0.5f;
				float[] from = { ray.origin.x - centre.x, ray.origin.y - centre.y, ray.origin.z - centre.z };
				float[] way = { ray.direction.x, ray.direction.y, ray.direction.z }, size = { half.x, half.y, half.z };
				// The stretch of the ray inside the box: inside each pair of its faces at once.
				float near = 0f, far = nearest;
				for (int axis = 0; axis < 3 && near <= far; axis++)
				{
					float h = Mathf.Abs(size[axis]);
					if (way[axis] == 0f) { if (Mathf.Abs(from[axis]) > h) far = -1f; continue; }
					float a = (-h - from[axis]) / way[axis], b = (h - from[axis]) / way[axis];
					near = Mathf.Max(near, Mathf.Min(a, b));
					far = Mathf.Min(far, Mathf.Max(a, b));
				}
				if (near > far) continue;
				nearest = near;
				hitInfo = new RaycastHit { point = ray.GetPoint(near), collider = box };
			}
			return hitInfo.collider != null;
		}

		public static RaycastHit[] RaycastAll(Ray ray)
		{
			return new RaycastHit[0];
		}
	}
}
