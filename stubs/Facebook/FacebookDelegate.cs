// Stand-in for Facebook.Unity.FacebookDelegate<T> (Facebook SDK for Unity): the callback of an SDK call, given its result.
namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
