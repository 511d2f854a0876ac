// Stand-in for Facebook.Unity.IPayResult (Facebook SDK for Unity): the result of a canvas payment.
namespace Facebook.Unity
{
	public interface IPayResult : IResult
	{
	}
}
