// Stand-in for Facebook.Unity.ILoginResult (Facebook SDK for Unity): the result of a login, with the token on success.
namespace Facebook.Unity
{
	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}
}
