/*
 * Tests the game-server layer by sending requests through ConnectBase against the shared server
 * and pumping Host.Frame until each callback has run. Login first registers a device on the
 * account server, then logs its game account in, and later requests rely on the session that this
 * opens. The tests cover the order in which requests that were started together complete, how
 * server error codes and dead-server retries reach the error and fatal handlers, a session that
 * ends on the server, and aborting a request. The constructor points the static NetworkContext
 * URLs at GameBase, so every test sends to the same base address.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LitJson;
using net.caldeZa.sellaLin;
using Servers;
using UnityEngine;
using Xunit;

namespace Studio.Tests
{
	/// <summary>The server layer: requests through ConnectBase against the stand-in game server.</summary>
	public class Part02ServerTests
	{
		/// <summary>
		/// Game requests are built from this base address and sent to the shared server.
		/// </summary>
		const string GameBase = "https://sim-server.example/socialsv/";

		public Part02ServerTests()
		{
			_ = TestServers.Server;
			// These URLs are static and are set again for every test instance, so they always hold
			// GameBase when a test starts.
			NetworkContext.rootURL = GameBase;
			NetworkContext.commonURL = GameBase;
		}

		/// <summary>
		/// Sends one request and pumps frames until its callback has run. It returns the success
		/// flag and the response, and passes the two optional handlers on to ConnectBase.Request.
		/// </summary>
		static (bool success, ServerWebResponse response) Run(ServerWebRequestFunctions funcs,
			ServerWebAccessManager.ErrorMessageHandler errmsgHandler = null, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal = null)
		{
			// Null means the callback has not run yet. This lets Frames tell "not answered" apart
			// from "answered with failure".
			bool? success = null;
			ServerWebResponse response = null;
			new ConnectBase().Request(funcs, (ok, r) => { success = ok; response = r; }, false, true, errmsgHandler, errmsgHandlerFatal);
			Frames(() => success != null);
			return (success.Value, response);
		}

		/// <summary>
		/// Runs host frames, with a 1 ms sleep between them, until the condition holds. After 30
		/// seconds it fails with "no answer", so a callback that never runs cannot hang the test
		/// run.
		/// </summary>
		static void Frames(Func<bool> until)
		{
			var clock = Stopwatch.StartNew();
			while (!until())
			{
				Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), "no answer");
				Host.Frame();
				Thread.Sleep(1);
			}
		}

		/// <summary>A game account from the account server, logged in on the game server.</summary>
		static string Login(string deviceId)
		{
			DraritixServerRequest.RequestRegisterDeviceId(DraritixServerRequest.StageType.Production, deviceId, "WP", "uuid-" + deviceId, "EN", 2,
				"{\"deviceId\":\"" + deviceId + "\",\"platform\":\"Android\",\"device\":\"TestPhone\"}", out string answer, out _);
			// The game account comes from the register reply. The blocking call's status is not
			// checked here, so a failed registration shows up as a failed login below.
			string account = (string)JsonMapper.ToObject(answer)["game_account"];
			var login = Run(GameLoginGameAccountRequest.Create(account, "uuid-" + deviceId, "", "EN", "Android", "TestPhone", "", 2, "", "", 0, ""));
			Assert.True(login.success);
			// A server_time above zero shows that the reply was parsed into the response type
			// rather than being left at its default.
			Assert.True(((GameLoginGameAccountResponse)login.response).server_time > 0);
			return account;
		}

		[Fact]
		public void GameLoginOpensTheSessionThatLaterRequestsCarry()
		{
			// Two logins in turn: after each one, user data must belong to the account that has
			// just logged in, so every request carries the latest session.
			foreach (string device in new[] { "dev-part02-login-a", "dev-part02-login-b" })
			{
				string account = Login(device);
				var userData = Run(GameGetUserDataRequest.Create());
				Assert.True(userData.success);
				Assert.Equal(TestServers.Server.PlayersByAccount[account].UserId, ((GameGetUserDataResponse)userData.response).user_id);
			}
		}

		[Fact]
		public void RequestsAreSentInTurnAndTheirRepliesParsedIntoServerData()
		{
			Login("dev-part02-presents");
			var presents = (GameGetUserPresentResponse)Run(GameGetUserPresentRequest.Create()).response;
			SvPresent present = presents.presents.Single();
			SvItemData reward = present.reward_list.Single();

			// Both sent at once: the item list is asked for only after the present was received.
			GameGetUserItemResponse items = null;
			ServerWebResponse opened = null;
			// Neither request is waited on before the next one is started. The receive callback
			// keeps the response only on success and leaves null otherwise.
			new ConnectBase().Request(GameReceivePresentRequest.Create(present.user_present_id, 0), (ok, r) => opened = ok ? r : null);
			new ConnectBase().Request(GameGetUserItemRequest.Create(), (ok, r) => items = (GameGetUserItemResponse)r);
			// Only the item request is waited for, so the NotNull check below holds only if the
			// receive request completed before it.
			Frames(() => items != null);

			Assert.NotNull(opened);
			Assert.Contains(items.items, i => i.category == reward.category && i.id == reward.id && i.num == reward.num);
			Assert.Contains(opened.user_data.items, i => i.category == reward.category && i.id == reward.id && i.num == reward.num);
			// After the present has been received, the present list is empty.
			Assert.Empty(((GameGetUserPresentResponse)Run(GameGetUserPresentRequest.Create()).response).presents);
		}

		[Fact]
		public void ServerErrorCodeReachesTheErrorHandlerWithItsMessage()
		{
			Login("dev-part02-error");
			ServerWebResponse handled = null;
			bool fatal = false;
			// The error handler records the response and returns true. The fatal handler only sets
			// a flag and must not run for an error code from the server.
			var result = Run(GameAcceptUserQuestRequest.Create("999"), r => { handled = r; return true; }, r => fatal = true);

			Assert.False(result.success);
			Assert.Same(result.response, handled);
			// Quest "999" makes the server answer with DataNotExist, and its message reaches the
			// handler through response.exception.
			Assert.Equal(StandInServer.DataNotExist, handled.res_code);
			Assert.Equal("no such quest", handled.exception.Message);
			Assert.False(fatal);
		}

		// Two calls queued when the session has ended (the server restarted): both fail, and one
		// dialog offers the reboot to the login, not one a call (a second would reboot again after it).
		[Fact]
		public void CallsOfAnEndedSessionShowOneRebootDialog()
		{
			// Reset and SetUp give a fresh host with the program's objects. SceneManager is
			// disabled so that it does not act while the test is running.
			Host.Reset();
			Assert.NotNull(Program.SetUp(typeof(SystemDialog).Assembly));
			Array.Find(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(), m => m is SceneManager).enabled = false;
			string account = Login("dev-part02-ended");
			// The test's own call on the stand-in server: this player's sessions end.
			foreach (var session in TestServers.Server.Sessions.Where(s => s.Value.Account == account).ToList()) TestServers.Server.Sessions.Remove(session.Key);
			int failed = 0;
			new ConnectBase().Request(GameGetUserItemRequest.Create(), (ok, r) => failed += ok ? 0 : 1);
			new ConnectBase().Request(GameGetUserDataRequest.Create(), (ok, r) => failed += ok ? 0 : 1);
			// Both callbacks report failure before the dialog count is checked.
			Frames(() => failed == 2);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<SystemDialog>());
			Host.Reset();
		}

		[Fact]
		public void DeadServerIsRetriedThenReachesTheFatalHandler()
		{
			ServerWebResponse fatal = null;
			bool error = false;
			var clock = Stopwatch.StartNew();
			TestServers.Server.Answering = false;
			try
			{
				// With answering off, the fatal handler records the response and returns true. The
				// error handler must not be reached.
				var result = Run(GameGetUserDataRequest.Create(), r => error = true, r => { fatal = r; return true; });
				Assert.False(result.success);
				Assert.Same(result.response, fatal);
			}
			finally
			{
				TestServers.Server.Answering = true;
			}
			Assert.NotNull(fatal.exception);
			Assert.False(error);
			// The elapsed time must cover at least RETRY_MAX waits of RETRY_WAIT_MSEC each, which
			// shows that the retries actually waited between attempts.
			Assert.True(clock.ElapsedMilliseconds >= ServerWebAccessManager.RETRY_MAX * ServerWebAccessManager.RETRY_WAIT_MSEC);
		}

		[Fact]
		public void AbortedRequestIsNoLongerConnectingAndNeverAnswers()
		{
			Login("dev-part02-abort");
			var connect = new ConnectBase();
			bool answered = false;
			connect.Request(GameGetUserDataRequest.Create(), (ok, r) => answered = true);
			// IsConnecting is already true straight after Request, before any frame has run.
			Assert.True(connect.IsConnecting);
			connect.Abort();
			Assert.False(connect.IsConnecting);

			// Run pumps frames until this second request is answered. The aborted request's
			// callback would have had those same frames to run in, so answered staying false shows
			// that it never ran.
			Assert.True(Run(GameGetUserItemRequest.Create()).success);
			Assert.False(answered);
		}
	}
}
