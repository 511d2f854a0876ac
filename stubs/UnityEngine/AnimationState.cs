// Stand-in for UnityEngine.AnimationState (Unity engine API): the play state of one clip of an
// Animation: its time, speed and length in seconds.
namespace UnityEngine
{
	public class AnimationState
	{
		internal readonly Animation owner;
		internal bool playing;

		internal AnimationState(Animation owner, AnimationClip clip, string name)
		{
			this.owner = owner;
			this.clip = clip;
			this.name = name;
			speed = 1f;
		}

		internal AnimationState CopyFor(Animation newOwner)
		{
			AnimationState copy = new AnimationState(newOwner, clip, name);
			copy.playing = playing;
			copy.time = time;
			copy.speed = speed;
			return copy;
		}

		public AnimationClip clip { get; private set; }
		public string name { get; private set; }
		public float time { get; set; }
		public float speed { get; set; }
		public float length { get { return clip.length; } }

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		// Moves the time on by dt seconds of play; a clip that runs past either end stops and
		// rewinds, as a clip played once does in Unity (also one held at speed 0 whose time was
		// set past its end).
		internal void Advance(float dt)
		{
			if (!playing) return;
			time += dt * speed;
			if ((speed > 0f && time >= length) || (speed == 0f && time > length) || (speed < 0f && time <= 0f))
			{
				playing = false;
				time = 0f;
			}
		}
	}
}
