// Stand-in for the loading-log server (the paths that LoadingLogConnector builds): each log call is
// recorded in memory and answered with a result code.
namespace Servers;

public sealed partial class StandInServer
{
    public readonly List<Dictionary<string, string>> BootLogs = new List<Dictionary<string, string>>();
    public readonly List<Dictionary<string, string>> LoadingLogs = new List<Dictionary<string, string>>();

    void AddLoadingLogRoutes()
    {
        routes["/api/common/wp/BootLog.php"] = form => Record(BootLogs, form, "bootTime", "deviceId");
        routes["/api/common/wp/AddLoadingLog.php"] = form => Record(LoadingLogs, form, "deviceId", "eventName");
    }

    static string Record(List<Dictionary<string, string>> log, Dictionary<string, string> form, params string[] needed)
    {
        foreach (string key in needed)
            if (!Has(form, key)) return Error(-1, key + " is empty");
        log.Add(form);
        return Json(new Dictionary<string, object> { ["ret_value"] = 0, ["count"] = log.Count });
    }
}
