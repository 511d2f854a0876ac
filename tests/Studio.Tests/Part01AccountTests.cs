/*
 * Tests the account-server client, DraritixServerRequest, against the shared server from
 * TestServers.Server, through both its blocking calls and its callback calls. Blocking calls
 * return a WebExceptionStatus and hand the raw reply back through an out string. Callback calls
 * pass a ServerResponse carrying status and response, and Wait turns them back into a blocking
 * result. Replies are JSON read with LitJson, and the tests check the ret_value codes and account
 * fields the server sends. The server keeps accounts between calls, so each test uses its own
 * device or open id. The one test that stops the server answering turns answering back on in a
 * finally block.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using LitJson;
using net.caldeZa.sellaLin;
using Xunit;

namespace Studio.Tests
{
	/// <summary>The account-server client (001) against the stand-in account server.</summary>
	public class Part01AccountTests
	{
		/// <summary>
		/// Every request uses this stage and this game code, so all of the tests' accounts go to
		/// the same place on the server and are told apart only by their device or open ids.
		/// </summary>
		const DraritixServerRequest.StageType Stage = DraritixServerRequest.StageType.Production;
		const string Game = "WP";

		public Part01AccountTests()
		{
			// The discard evaluates the property only for its side effect, and does so before any
			// test in the class sends a request.
			_ = TestServers.Server;
		}

		static string DeviceInfo(string deviceId) =>
			"{\"deviceId\":\"" + deviceId + "\",\"platform\":\"Android\",\"device\":\"TestPhone\"}";

		static JsonData Body(string response) => JsonMapper.ToObject(response);

		/// <summary>
		/// Turns a callback call into a blocking one. For example, a call that runs its callback
		/// once yields that ServerResponse, while a call that never runs it makes Task.Wait return
		/// false after 30 seconds, so the Assert.True fails the test.
		/// </summary>
		static ServerResponse Wait(Action<Action<ServerResponse>> call)
		{
			var done = new TaskCompletionSource<ServerResponse>();
			// TaskCompletionSource.SetResult throws if it is called a second time, so a callback
			// that runs twice fails inside the client's thread rather than passing unnoticed.
			call(r => done.SetResult(r));
			Assert.True(done.Task.Wait(TimeSpan.FromSeconds(30)));
			return done.Task.Result;
		}

		/// <summary>
		/// Registers a device through the blocking call and gives back its user_account. It asserts
		/// both the transport status and a ret_value of 0, so a device id that is already
		/// registered fails here with -5 instead of giving an account.
		/// </summary>
		static string Register(string deviceId)
		{
			var status = DraritixServerRequest.RequestRegisterDeviceId(Stage, deviceId, Game, "uuid-" + deviceId, "EN", 2, DeviceInfo(deviceId), out string response, out _);
			Assert.Equal(WebExceptionStatus.Success, status);
			Assert.Equal(0, (int)Body(response)["ret_value"]);
			return (string)Body(response)["user_account"];
		}

		[Fact]
		public void GetUrlPointsTheClientAtTheVerifyUrl()
		{
			var status = DraritixServerRequest.RequestGetUrl(Stage, "1.0", Game, out string response, out string url);
			Assert.Equal(WebExceptionStatus.Success, status);
			Assert.StartsWith(TestServers.Server.BaseUrl, url);
			var async = Wait(cb => DraritixServerRequest.RequestGetUrlAsync(Stage, "1.0", Game, cb));
			Assert.Equal(WebExceptionStatus.Success, async.status);
			Assert.Equal(TestServers.Server.BaseUrl, (string)Body(async.response)["verify_url"]);
		}

		// An async request's thread ends once its callback has run: a thread left waiting for itself
		// never ends, one more with each request, and keeps the program from exiting.
		[Fact]
		public void AnAsyncRequestsThreadEndsAfterItsCallback()
		{
			var thread = new TaskCompletionSource<System.Threading.Thread>();
			// The callback runs on the request's own thread, so Thread.CurrentThread captured
			// there is that thread. Join then waits on it from the test's thread.
			DraritixServerRequest.RequestCheckDeviceInfoAsync(Stage, "dev-thread", Game, r => thread.SetResult(System.Threading.Thread.CurrentThread));
			Assert.True(thread.Task.Wait(TimeSpan.FromSeconds(30)));
			// Join returns true only if the thread has ended within 10 seconds. A thread that is
			// still running after its callback makes this assert fail.
			Assert.True(thread.Task.Result.Join(TimeSpan.FromSeconds(10)));
		}

		[Fact]
		public void RegisterThenCheckAndLoginFindTheDevice()
		{
			string user = Register("dev-register");
			var check = Wait(cb => DraritixServerRequest.RequestCheckDeviceInfoAsync(Stage, "dev-register", Game, cb));
			// A registered device gives ret_value 3, whereas an unknown one gives 1 in the test
			// below.
			Assert.Equal(3, (int)Body(check.response)["ret_value"]);

			var login = Wait(cb => DraritixServerRequest.RequestLoginDeviceIdAsync(Stage, "dev-register", Game, DeviceInfo("dev-register"), cb));
			Assert.Equal(0, (int)Body(login.response)["ret_value"]);
			Assert.Equal(user, (string)Body(login.response)["user_account"]);

			var again = Wait(cb => DraritixServerRequest.RequestRegisterDeviceIdAsync(Stage, "dev-register", Game, "u", "EN", 2, DeviceInfo("dev-register"), cb));
			// Registering the same device a second time is refused with ret_value -5 and does not
			// create a new account.
			Assert.Equal(-5, (int)Body(again.response)["ret_value"]);
		}

		[Fact]
		public void UnknownDeviceIsNoUserAndCannotLogIn()
		{
			DraritixServerRequest.RequestCheckDeviceInfo(Stage, "dev-unknown", Game, out string check, out _);
			Assert.Equal(1, (int)Body(check)["ret_value"]);
			var status = DraritixServerRequest.RequestLoginDeviceId(Stage, "dev-unknown", Game, DeviceInfo("dev-unknown"), out string login, out _);
			Assert.Equal(WebExceptionStatus.Success, status);
			// The transport status is still Success: a refusal from the server comes only through
			// ret_value, here -2 for a device with no account.
			Assert.Equal(-2, (int)Body(login)["ret_value"]);
		}

		[Fact]
		public void LoginLogIsRecorded()
		{
			int before = TestServers.Server.LoginLogs.Count;
			DraritixServerRequest.RequestLoginLog(Stage, "dev-log", Game, "G-log", DeviceInfo("dev-log"), out string response, out _);
			Assert.Equal(0, (int)Body(response)["ret_value"]);
			var async = Wait(cb => DraritixServerRequest.RequestLoginLogAsync(Stage, "dev-log", Game, "G-log", DeviceInfo("dev-log"), cb));
			Assert.Equal(WebExceptionStatus.Success, async.status);
			// One blocking call and one callback call add two records. Reading index before
			// assumes that the blocking call's record is the first one appended after the count
			// was taken.
			Assert.Equal(before + 2, TestServers.Server.LoginLogs.Count);
			Assert.Equal("G-log", TestServers.Server.LoginLogs[before]["game_account"]);
		}

		[Fact]
		public void OpenIdLoginMakesAnAccountThatCheckFinds()
		{
			DraritixServerRequest.RequestCheckOpenId(Stage, "oid-login", "facebook", Game, out string before, out _);
			Assert.Equal(1, (int)Body(before)["ret_value"]);

			var first = Wait(cb => DraritixServerRequest.RequestLoginOpenIdAsync(Stage, "oid-login", "facebook", Game, "uuid", "EN", 2, DeviceInfo("dev-oid"), cb));
			// new_account arrives as the string "1" on the first login and "0" on later ones, and
			// both logins give the same game_account.
			Assert.Equal("1", (string)Body(first.response)["new_account"]);
			DraritixServerRequest.RequestLoginOpenId(Stage, "oid-login", "facebook", Game, "uuid", "EN", 2, DeviceInfo("dev-oid"), out string second, out _);
			Assert.Equal("0", (string)Body(second)["new_account"]);
			Assert.Equal((string)Body(first.response)["game_account"], (string)Body(second)["game_account"]);

			var after = Wait(cb => DraritixServerRequest.RequestCheckOpenIdAsync(Stage, "oid-login", "facebook", Game, cb));
			Assert.Equal(3, (int)Body(after.response)["ret_value"]);
		}

		[Fact]
		public void BindTiesAnOpenIdToTheDeviceAccount()
		{
			string user = Register("dev-bind");
			var bind = Wait(cb => DraritixServerRequest.RequestBindOpenIdAsync(Stage, "oid-bind", "google", Game, user, DeviceInfo("dev-bind"), cb));
			Assert.Equal(0, (int)Body(bind.response)["ret_value"]);
			// is_bind arrives as a string, not as a number.
			Assert.Equal("1", (string)Body(bind.response)["is_bind"]);

			DraritixServerRequest.RequestLoginOpenId(Stage, "oid-bind", "google", Game, "uuid", "EN", 2, DeviceInfo("dev-bind"), out string login, out _);
			Assert.Equal(user, (string)Body(login)["user_account"]);
			DraritixServerRequest.RequestBindOpenId(Stage, "oid-bind", "google", Game, user, DeviceInfo("dev-bind"), out string twice, out _);
			// Binding the same open id again is refused with -5, the same code that a duplicate
			// registration gives.
			Assert.Equal(-5, (int)Body(twice)["ret_value"]);
		}

		[Fact]
		public void ServerThatDoesNotAnswerGivesAFailedStatus()
		{
			// The server is shared by every test, so answering is restored in the finally block
			// even if an assert fails.
			TestServers.Server.Answering = false;
			try
			{
				var status = DraritixServerRequest.RequestCheckDeviceInfo(Stage, "dev-dead", Game, out string response, out _);
				Assert.NotEqual(WebExceptionStatus.Success, status);
				// On a failed request the out response is the empty string, not null.
				Assert.Equal("", response);
			}
			finally
			{
				TestServers.Server.Answering = true;
			}
		}
	}
}
