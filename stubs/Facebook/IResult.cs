// Stand-in for Facebook.Unity.IResult (Facebook SDK for Unity): the result of an SDK call.
namespace Facebook.Unity
{
	public interface IResult
	{
		string Error { get; }

		bool Cancelled { get; }

		string RawResult { get; }
	}
}
