/*
 * Four chat categories valued zero to three; Max, at four, equals their count.
 */
namespace Studio
{
	public enum ChatCategory
	{
		System,
		Channel,
		All,
		Alliance,
		Max
	}
}
