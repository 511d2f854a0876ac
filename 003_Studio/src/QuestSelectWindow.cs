/// <summary>
/// The quest/deck select window; the sortie window uses its deck modes (the attack deck and
/// the defence deck of the grand arena).
/// </summary>
public class QuestSelectWindow
{
	public enum Mode
	{
		ATTACK,
		DEFENCE,
	}
}
