// Stand-in for UnityEngine.AudioSource (Unity engine API): keeps its clip, volume and loop flag; a
// played clip counts as playing until stopped or, unless looped, until its length has passed in real
// time (Time.realtimeSinceStartup). No sound is made.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		float m_Volume = 1f;
		bool m_Playing;
		float m_StartTime;

		public AudioClip clip;
		public bool loop;

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01(value); }
		}

		public bool isPlaying
		{
			get
			{
				if (m_Playing && !loop && (clip == null || Time.realtimeSinceStartup - m_StartTime >= clip.length))
				{
					m_Playing = false;
				}
				return m_Playing;
			}
		}

		public void Play()
		{
			m_Playing = clip != null;
			m_StartTime = Time.realtimeSinceStartup;
		}

		public void Stop()
		{
			m_Playing = false;
		}
	}
}
