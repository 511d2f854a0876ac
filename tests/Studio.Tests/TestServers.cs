using System;
using System.Net;
using System.Net.Sockets;
using Servers;
using Xunit;

// The stand-in servers are shared by the whole run, and a test may stop them answering for a while.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Studio.Tests
{
	/// <summary>
	/// The stand-in servers for the whole test run: started once on a free port of 127.0.0.1, and
	/// the setting STUDIO_SERVER pointed at them before any client reads it.
	/// </summary>
	public static class TestServers
	{
		static readonly Lazy<StandInServer> server = new Lazy<StandInServer>(() =>
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			var started = new StandInServer(port);
			Environment.SetEnvironmentVariable("STUDIO_SERVER", started.BaseUrl);
			return started;
		});

		public static StandInServer Server => server.Value;
	}
}
