/*
 * Three compose selection kinds, valued zero to two by declaration order.
 */
namespace Studio
{
	public enum ComposeSelectType
	{
		Training,
		Evolve,
		JobChange
	}
}
