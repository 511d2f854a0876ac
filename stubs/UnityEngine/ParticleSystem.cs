// Stand-in for UnityEngine.ParticleSystem (Unity engine API): keeps its play, pause and emission state;
// no particle is ever emitted or drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool m_Playing;
		bool m_Paused;

		public bool enableEmission = true;

		public bool isPlaying { get { return m_Playing; } }
		public bool isPaused { get { return m_Paused; } }
		public int particleCount { get { return 0; } }

		public void Play()
		{
			m_Playing = true;
			m_Paused = false;
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
		}

		public void Clear()
		{
		}

		// As in Unity, simulating leaves the system paused.
		public void Simulate(float t, bool withChildren, bool restart)
		{
			m_Playing = false;
			m_Paused = true;
		}
	}
}
