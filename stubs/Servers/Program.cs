// Stand-in servers: entry point. Serves the account server, the loading-log server and the game
// server on 127.0.0.1 at the port given on the command line.
namespace Servers;

public static class Program
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        using var server = new StandInServer(port);
        Console.WriteLine($"stand-in servers on {server.BaseUrl}");
        Thread.Sleep(Timeout.Infinite);
    }
}
