// Stand-in for UnityEngine.Rigidbody (Unity engine API): keeps its velocity and constraints; there is
// no physics engine to move it.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		Vector3 m_AngularVelocity;

		public Vector3 velocity;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += VelocityChange(force, mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			m_AngularVelocity += VelocityChange(torque, mode);
		}

		// Only the instant kinds (unit mass) change the velocity at once; a continuous force would
		// need a physics step, which this stand-in does not run.
		static Vector3 VelocityChange(Vector3 v, ForceMode mode)
		{
			return mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? v : Vector3.zero;
		}
	}
}
