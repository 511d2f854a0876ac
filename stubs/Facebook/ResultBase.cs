// Stand-in for the result classes of the Facebook SDK for Unity (LoginResult, PayResult): what an SDK call reports.
namespace Facebook.Unity
{
	internal class ResultBase : ILoginResult, IPayResult
	{
		public ResultBase(string error, bool cancelled, AccessToken accessToken)
		{
			this.Error = error;
			this.Cancelled = cancelled;
			this.AccessToken = accessToken;
			// Unlike the SDK, RawResult is composed from the arguments, not received.
			if (error != null)
			{
				this.RawResult = "{\"error\":\"" + error + "\"}";
			}
			else if (cancelled)
			{
				this.RawResult = "{\"cancelled\":true}";
			}
			else
			{
				this.RawResult = accessToken != null ? accessToken.ToJson() : "{}";
			}
		}

		public string Error { get; private set; }

		public bool Cancelled { get; private set; }

		public string RawResult { get; private set; }

		public AccessToken AccessToken { get; private set; }

		public override string ToString()
		{
			return string.Format("{0}: Error = {1}, Cancelled = {2}, RawResult = {3}", this.GetType().Name, this.Error, this.Cancelled, this.RawResult);
		}
	}
}
