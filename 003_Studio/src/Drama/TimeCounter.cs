using UnityEngine;

namespace Drama
{
	/// <summary>
	/// Waits a number of seconds from its creation; IsReached turns true once they have passed.
	/// With real_time the wait runs on real time, else on game time (Time.time).
	/// </summary>
	public class TimeCounter
	{
		private float m_end_time;
		private bool m_real_time;

		public TimeCounter(float seconds, bool real_time = false)
		{
			m_real_time = real_time;
			m_end_time = Now + seconds;
		}

		public bool IsReached
		{
			get { return Now >= m_end_time; }
		}

		private float Now
		{
			get { return m_real_time ? Time.realtimeSinceStartup : Time.time; }
		}
	}
}
