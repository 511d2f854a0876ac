/*
 * Three selection modes, valued zero to two in declared order.
 */
namespace Studio
{
	public enum ComposeSelectMode
	{
		Base,
		Material,
		HeroInfo
	}
}
