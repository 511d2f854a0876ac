/// <summary>
/// A hero's awakening progress as its unlock record keeps it (param_0): the awakening quest taken,
/// then the quest done (the hero is awoken from STOP_AWAKENING_QUEST on).
/// </summary>
public enum AwakeningState
{
	START_AWAKENING_QUEST = 1,
	STOP_AWAKENING_QUEST = 2,
}
