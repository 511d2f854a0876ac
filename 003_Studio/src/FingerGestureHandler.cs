/// <summary>
/// The scene's finger gesture input. Each kind of gesture has an event that can be switched off;
/// index 1 is the flick, which windows switch off while they are shown.
/// </summary>
public class FingerGestureHandler : SingletonBase<FingerGestureHandler>
{
	public class GestureEvent
	{
		public bool Enabled = true;
	}

	public static GestureEvent[] Events = new GestureEvent[] { new GestureEvent(), new GestureEvent() };
}
