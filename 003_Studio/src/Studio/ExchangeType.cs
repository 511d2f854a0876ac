/*
 * Three exchangeable kinds, GOLD, FOOD and TIME, valued zero to two.
 */
namespace Studio
{
	public enum ExchangeType
	{
		GOLD,
		FOOD,
		TIME
	}
}
