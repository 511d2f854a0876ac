// Stand-in for UnityEngine.Animation (Unity engine API): keeps its clips and their play states; a
// played clip runs for its length in game time (Time.time), then stops. Nothing is animated.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_States = new List<AnimationState>();
		AnimationClip m_Clip;
		float m_LastTime = -1f;

		public bool playAutomatically = true;

		// The default clip; setting it also adds it under its own name.
		public AnimationClip clip
		{
			get { return m_Clip; }
			set
			{
				m_Clip = value;
				if (value != null && Find(value.name) == null) AddClip(value, value.name);
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				Sample();
				return Find(name);
			}
		}

		public bool isPlaying
		{
			get
			{
				Sample();
				return m_States.Exists(s => s.playing);
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.playing;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState state = Find(newName);
			if (state != null) m_States.Remove(state);
			m_States.Add(new AnimationState(this, clip, newName));
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState state = Find(name);
			return state != null ? state.clip : null;
		}

		public bool Play()
		{
			return m_Clip != null && Play(m_Clip.name);
		}

		// Plays the named clip from its current time and stops the others.
		public bool Play(string animation)
		{
			Sample();
			AnimationState state = Find(animation);
			if (state == null)
			{
				return false;
			}
			foreach (AnimationState s in m_States)
			{
				s.playing = s == state;
			}
			return true;
		}

		// There is no blending here: a cross fade plays the clip at once.
		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public void Stop()
		{
			OwnStates();
			foreach (AnimationState s in m_States)
			{
				s.playing = false;
				s.time = 0f;
			}
		}

		public IEnumerator GetEnumerator()
		{
			OwnStates();
			return m_States.ToArray().GetEnumerator();
		}

		AnimationState Find(string name)
		{
			OwnStates();
			return m_States.Find(s => s.name == name);
		}

		// A copy made by Instantiate starts out sharing the original's states: it takes its own.
		void OwnStates()
		{
			if (m_States.Count > 0 && !ReferenceEquals(m_States[0].owner, this))
			{
				m_States = m_States.ConvertAll(s => s.CopyFor(this));
			}
		}

		void Sample()
		{
			OwnStates();
			float now = Time.time;
			float dt = m_LastTime < 0f ? 0f : now - m_LastTime;
			m_LastTime = now;
			if (dt <= 0f) return;
			foreach (AnimationState s in m_States)
			{
				s.Advance(dt);
			}
		}
	}
}
