// Stand-in servers: one HTTP listener on 127.0.0.1 that hands each path to the route that serves it.
// The account server and the loading-log server register their routes here; the game server adds its
// own through AddGameRoutes. State is kept in memory for the life of the process.
using System.Net;
using System.Text;

namespace Servers;

public sealed partial class StandInServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, Func<Dictionary<string, string>, string>> routes = new Dictionary<string, Func<Dictionary<string, string>, string>>();
    readonly object stateLock = new object();

    public string BaseUrl { get; }

    /// <summary>While false the listener is stopped and connections are refused, as by a server that is down.</summary>
    public bool Answering
    {
        get => listener.IsListening;
        set
        {
            if (value == listener.IsListening) return;
            if (value) listener.Start(); else listener.Stop();
        }
    }

    public StandInServer(int port)
    {
        BaseUrl = $"http://127.0.0.1:{port}";
        AddAccountRoutes();
        AddLoadingLogRoutes();
        AddPatchRoutes();
        AddBaseDataRoutes();
        AddGameRoutes();
        AddArenaRoutes();
        AddShopRoutes();
        AddGuildRoutes();
        AddBattleRoutes();
        AddHomeRoutes();
        AddUnitRoutes();
        AddMiscRoutes();
        listener.Prefixes.Add(BaseUrl + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    partial void AddGameRoutes();
    partial void AddArenaRoutes();
    partial void AddMiscRoutes();

    void Serve()
    {
        while (!disposed)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { Thread.Sleep(10); continue; }
            ThreadPool.QueueUserWorkItem(_ =>
            {
                // A connection lost mid-answer (the listener stopped, the client gone) ends that answer only.
                try { Answer(context); }
                catch (Exception e) when (e is HttpListenerException || e is IOException || e is ObjectDisposedException) { }
            });
        }
    }

    void Answer(HttpListenerContext context)
    {
        string body;
        using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            body = reader.ReadToEnd();
        var form = ParseForm(context.Request.Url.Query.TrimStart('?'));
        foreach (var pair in ParseForm(body))
            form[pair.Key] = pair.Value;
        if (context.Request.Headers["Cookie"] is string cookie) form[CookieField] = cookie;
        string answer = null;
        if (routes.TryGetValue(context.Request.Url.AbsolutePath, out var route))
        {
            lock (stateLock)
                answer = route(form);
        }
        if (form.TryGetValue(SetCookieField, out string setCookie)) context.Response.AppendHeader("Set-Cookie", setCookie);
        byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "");
        try
        {
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
        // A client gone before its answer (its request given up) leaves the response submitted already.
        catch (InvalidOperationException) { }
    }

    /// <summary>Reads "a=1&amp;b=2" form text; the values of a repeated key are joined by ",".</summary>
    public static Dictionary<string, string> ParseForm(string text)
    {
        var form = new Dictionary<string, string>();
        foreach (string part in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = part.IndexOf('=');
            string key = eq < 0 ? part : part.Substring(0, eq);
            string value = eq < 0 ? "" : part.Substring(eq + 1);
            key = WebUtility.UrlDecode(key);
            value = WebUtility.UrlDecode(value);
            form[key] = form.TryGetValue(key, out string earlier) ? earlier + "," + value : value;
        }
        return form;
    }

    bool disposed;

    public void Dispose()
    {
        disposed = true;
        listener.Close();
    }
}
