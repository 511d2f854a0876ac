/*
 * Tests the loading-log client, LoadingLogConnector, by sending boot and loading records through
 * its callback calls and then reading them back from the lists on the shared server. Each record's
 * fields arrive on the server as strings, so numbers are compared as text. The last test locks the
 * server's private stateLock through reflection, which holds a request mid-answer while answering
 * is turned off. It then restores answering in a finally block so later tests still get replies.
 */
using System;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using net.caldeZa.LoadingLog;
using Xunit;

namespace Studio.Tests
{
	/// <summary>The loading-log client (002) against the stand-in loading-log server.</summary>
	public class Part01LoadingLogTests
	{
		public Part01LoadingLogTests()
		{
			_ = TestServers.Server;
		}

		/// <summary>
		/// This blocking wrapper works like the one in the account tests: it fails the test if the
		/// callback does not run within 30 seconds.
		/// </summary>
		static LoadingLogConnector.ServerResponse Wait(Action<Action<LoadingLogConnector.ServerResponse>> call)
		{
			var done = new TaskCompletionSource<LoadingLogConnector.ServerResponse>();
			call(r => done.SetResult(r));
			Assert.True(done.Task.Wait(TimeSpan.FromSeconds(30)));
			return done.Task.Result;
		}

		[Fact]
		public void BootLogIsRecorded()
		{
			var response = Wait(cb => LoadingLogConnector.RequestAddBootLogAsync(LoadingLogConnector.StageType.Release, 1700000000, "dev-boot", "Android 14", "TestPhone", 4096, "wifi", "1.0", cb));
			Assert.Equal(WebExceptionStatus.Success, response.status);
			// A Release request goes to the server's base URL plus this path, and the response
			// reports the URL that was used.
			Assert.Equal(TestServers.Server.BaseUrl + "/api/common/wp/BootLog.php", response.url);
			var last = TestServers.Server.BootLogs[TestServers.Server.BootLogs.Count - 1];
			Assert.Equal("dev-boot", last["deviceId"]);
			// The integer 4096 is stored on the server as the string "4096".
			Assert.Equal("4096", last["memory"]);
		}

		[Fact]
		public void LoadingLogIsRecorded()
		{
			var response = Wait(cb => LoadingLogConnector.RequestAddLoadingLogAsync(LoadingLogConnector.StageType.Develop, 1700000000, "dev-load", "download", "bundles", 250, 1000, 1250, cb));
			Assert.Equal(WebExceptionStatus.Success, response.status);
			var last = TestServers.Server.LoadingLogs[TestServers.Server.LoadingLogs.Count - 1];
			Assert.Equal("download", last["eventName"]);
			// cost_time 250 is read back as "250"; the last entry in the list is taken to be this
			// test's record.
			Assert.Equal("250", last["cost_time"]);
		}

		[Fact]
		public void ServerThatDoesNotAnswerGivesAFailedStatus()
		{
			// A server that stops while it answers (its state held here meanwhile) gives that request no answer.
			var cut = new TaskCompletionSource<LoadingLogConnector.ServerResponse>();
			// stateLock is looked up by name, so if the field is renamed GetField gives null and
			// the call on it throws before any request is sent.
			lock (typeof(Servers.StandInServer).GetField("stateLock", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(TestServers.Server))
			{
				LoadingLogConnector.RequestAddBootLogAsync(LoadingLogConnector.StageType.Release, 1, "dev-cut", "os", "d", 1, "wifi", "1.0", r => cut.SetResult(r));
				// The pause gives the request time to reach the server and block on the lock that
				// is held here. Answering is then turned off before the lock is released.
				Thread.Sleep(300);
				TestServers.Server.Answering = false;
			}
			try
			{
				Assert.True(cut.Task.Wait(TimeSpan.FromSeconds(30)));
				// The request that was cut off still runs its callback, with an empty response. A
				// second request sent with answering off gets a failed status.
				Assert.Equal("", cut.Task.Result.response);
				var response = Wait(cb => LoadingLogConnector.RequestAddBootLogAsync(LoadingLogConnector.StageType.Release, 1, "dev-dead", "os", "d", 1, "wifi", "1.0", cb));
				Assert.NotEqual(WebExceptionStatus.Success, response.status);
				Assert.Equal("", response.response);
			}
			finally
			{
				TestServers.Server.Answering = true;
			}
		}
	}
}
