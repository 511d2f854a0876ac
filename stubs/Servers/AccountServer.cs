// Stand-in for the account server (the paths of DraritixServerConfig): accounts made by device id or
// open id, kept in memory. Answers carry ret_value as the login screen reads it: 0 done, 1 no user,
// 2 bound to an open id, 3 not bound (the open id check: 1 free, 3 bound), negative an error with its msg.
using System.Text.Json;

namespace Servers;

public sealed partial class StandInServer
{
    sealed class Account
    {
        public string UserAccount;
        public string GameAccount;
        public string OpenId;
    }

    readonly Dictionary<string, Account> accountsByDevice = new Dictionary<string, Account>();
    readonly Dictionary<string, Account> accountsByOpenId = new Dictionary<string, Account>();
    readonly Dictionary<string, Account> accountsByUser = new Dictionary<string, Account>();
    public readonly List<Dictionary<string, string>> LoginLogs = new List<Dictionary<string, string>>();
    int nextAccount = 1;

    const string Api = "/api/v2/SGN/";

    void AddAccountRoutes()
    {
        routes[Api + "GetUrl.php"] = form => Json(new Dictionary<string, object> { ["ret_value"] = 1, ["verify_url"] = BaseUrl });
        routes[Api + "GSSystemCheckDeviceInfo.php"] = form =>
        {
            if (!Has(form, "deviceId")) return Error(-1, "deviceId is empty");
            if (!accountsByDevice.TryGetValue(form["deviceId"], out var account)) return Result(1, null, "0");
            return Result(account.OpenId == null ? 3 : 2, account, "0");
        };
        routes[Api + "GSSystemGameAccountRegister.php"] = form =>
        {
            if (!Has(form, "deviceId")) return Error(-1, "deviceId is empty");
            if (accountsByDevice.ContainsKey(form["deviceId"])) return Error(-5, "device already registered");
            var account = NewAccount();
            accountsByDevice[form["deviceId"]] = account;
            return Result(0, account, "1");
        };
        routes[Api + "GSSystemGameAccountLogin.php"] = form =>
        {
            if (!Has(form, "deviceId")) return Error(-1, "deviceId is empty");
            if (!accountsByDevice.TryGetValue(form["deviceId"], out var account)) return Error(-2, "unknown device");
            return Result(0, account, "0");
        };
        routes[Api + "GSSystemGameAccountLoginLog.php"] = form =>
        {
            if (!Has(form, "deviceId") || !Has(form, "game_account")) return Error(-1, "deviceId or game_account is empty");
            LoginLogs.Add(form);
            return Result(0, null, "0");
        };
        routes[Api + "GSSystemCheckOpenIdInfo.php"] = form =>
        {
            if (!Has(form, "openId")) return Error(-1, "openId is empty");
            // The open id check's own codes (OptionSNSLogin): 1 free to bind, 3 already bound.
            return accountsByOpenId.TryGetValue(Key(form), out var account) ? Result(3, account, "0") : Result(1, null, "0");
        };
        routes[Api + "GSSystemGameAccountOpenIdLogin.php"] = form =>
        {
            if (!Has(form, "openId")) return Error(-1, "openId is empty");
            string isNew = "0";
            if (!accountsByOpenId.TryGetValue(Key(form), out var account))
            {
                account = NewAccount();
                account.OpenId = Key(form);
                accountsByOpenId[account.OpenId] = account;
                isNew = "1";
            }
            return Result(0, account, isNew);
        };
        routes[Api + "GSSystemGameAccountOpenIdBind.php"] = form =>
        {
            if (!Has(form, "openId")) return Error(-1, "openId is empty");
            if (!Has(form, "accountId") || !accountsByUser.TryGetValue(form["accountId"], out var account)) return Error(-2, "unknown account");
            if (accountsByOpenId.ContainsKey(Key(form))) return Error(-5, "open id already bound");
            account.OpenId = Key(form);
            accountsByOpenId[account.OpenId] = account;
            return Result(0, account, "0");
        };
    }

    Account NewAccount()
    {
        int n = nextAccount++;
        var account = new Account { UserAccount = "U" + n.ToString("D8"), GameAccount = "G" + n.ToString("D8") };
        accountsByUser[account.UserAccount] = account;
        return account;
    }

    static string Key(Dictionary<string, string> form) => form.GetValueOrDefault("third_platform", "") + ":" + form["openId"];

    static bool Has(Dictionary<string, string> form, string key) => form.TryGetValue(key, out var value) && value != "";

    static string Result(int retValue, Account account, string newAccount) => Json(new Dictionary<string, object>
    {
        ["ret_value"] = retValue,
        ["msg"] = "",
        ["user_account"] = account?.UserAccount ?? "",
        ["game_account"] = account?.GameAccount ?? "",
        ["is_bind"] = account?.OpenId == null ? "0" : "1",
        ["new_account"] = newAccount,
    });

    static string Error(int retValue, string msg) => Json(new Dictionary<string, object> { ["ret_value"] = retValue, ["msg"] = msg });

    public static string Json(object value) => JsonSerializer.Serialize(value);
}
