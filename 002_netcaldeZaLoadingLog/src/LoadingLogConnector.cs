/*
 * Sends boot and loading log records to a stage-chosen HTTP server as form-encoded POST bodies,
 * each on its own new thread. Each public Async method copies its arguments into a request object
 * and starts a thread. That thread builds a parameter dictionary, joins the host from
 * GetDomainName with a path from DatabaseConfig, and calls Request. Request retries SendRequest up
 * to ReconnectMax times until one succeeds. The final status, URL and response text are then
 * handed to the caller's callback on that worker thread.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;

namespace net.caldeZa.LoadingLog
{
    public class LoadingLogConnector
    {
        public enum StageType
        {
            Develop     = 0,        // 开发
            Staging     = 1,        // 阶段
            Release     = 2,        // 发布
        }

        /// <summary>
        /// Holds what a worker thread needs: the stage, the callback to run when done and the
        /// thread itself; each subclass adds the fields of one log kind.
        /// </summary>
        class ServerRequest
        {
            public StageType type;
            public Action<ServerResponse> responseCallback;
            public System.Threading.Thread thread;
        }

        private class ServerRequestAddBootLog : ServerRequest
        {
            public long bootTime;
            public string deviceId;
            public string os;
            public string device;
            public int memory;
            public string networkType;
            public string appVersion;
        }

        private class ServerRequestAddLoadingLog : ServerRequest
        {
            public long bootTime;
            public string deviceId;
            public string eventName;
            public string parameter1;
            public long cost_time;
            public long start_time;
            public long end_time;
        }

        /// <summary>
        /// Delivered to the callback; response is empty unless the final send succeeded, because
        /// every SendRequest call resets it to "" before trying.
        /// </summary>
        public struct ServerResponse
        {
            public WebExceptionStatus status;
            public string url;
            public string response;
        }

        static string GetDomainName(StageType type)
        {
            // A non-empty draritixDomainName takes precedence over the stage, so every request goes
            // to that host whatever type is passed.
            if (draritixDomainName != "")
                return draritixDomainName;


            string domainName = "";
            // A value outside the three members leaves domainName empty, so the URL becomes only
            // the path.
            switch (type)
            {
                case StageType.Develop:     domainName = DatabaseConfig.DomainNameDevelop;      break;
                case StageType.Staging:     domainName = DatabaseConfig.DomainNameStaging;      break;
                case StageType.Release:     domainName = DatabaseConfig.DomainNameProduction;   break;
            }

            return domainName;
        }

        /// <summary>
        /// Joins the pairs as form text using each value's ToString, URL-escaped, with a null value
        /// giving empty text. For example, bootTime=5 and os=x give "bootTime=5&amp;os=x".
        /// </summary>
        static string CombineParameters(Dictionary<string, object> parameters)
        {
            if (parameters == null || parameters.Count == 0)
                return "";

            string result = "";

            foreach (KeyValuePair<string, object> pair in parameters)
            {
                // Puts the ampersand before every pair but the first, so the text has no leading
                // or trailing separator.
                if (result.Length > 0) result += "&";
                // Only the value is escaped; keys go in as given, which holds here because every
                // key is a fixed ASCII field name.
                result += pair.Key + "=" + Uri.EscapeDataString(Convert.ToString(pair.Value));
            }

            return result;
        }

        /// <summary>
        /// Only WebException, UriFormatException and IOException are turned into a status. Any
        /// other exception leaves this method.
        /// </summary>
        static WebExceptionStatus SendRequest(string uri, string parameter, out string response)
        {
            WebExceptionStatus status = WebExceptionStatus.UnknownError;
            response = "";

            try
            {
                var request = WebRequest.Create(uri) as HttpWebRequest;

                // Timeout is in milliseconds, so with TimeOut at 5000 each attempt waits at most
                // five seconds before a WebException with status Timeout.
                request.Method = DatabaseConfig.Method;
                request.ContentType = DatabaseConfig.ContentType;
                request.KeepAlive = DatabaseConfig.KeepAlive;
                request.Timeout = DatabaseConfig.TimeOut;

                // An empty body opens no request stream, so the POST goes out with no content.
                if (parameter.Length > 0)
                {
                    // ASCII is enough because CombineParameters escapes every value into ASCII and
                    // the keys are ASCII literals.
                    byte[] byteParameter = System.Text.Encoding.ASCII.GetBytes(parameter);

                    Stream stream = request.GetRequestStream();              
                    {
                        stream.Write(byteParameter, 0, byteParameter.Length);
                        stream.Close();
                    }
                }


                // For an HTTP error status, HttpWebRequest.GetResponse throws a WebException with
                // status ProtocolError, so such replies are reported as failures and their body is
                // not read.
                using (WebResponse webRespone = request.GetResponse())
                {
                    StreamReader reader = new StreamReader(webRespone.GetResponseStream());
                    response = reader.ReadToEnd();
                    reader.Close();

                    status = WebExceptionStatus.Success;
                }
            }
            catch (WebException e)
            {
                status = e.Status;
            }
            catch (IOException)
            {
                status = WebExceptionStatus.ReceiveFailure;
            }
            catch (UriFormatException)
            {
                // A malformed URL is reported as NameResolutionFailure rather than as a separate
                // status.
                status = WebExceptionStatus.NameResolutionFailure;
            }

            return status;
        }


        static WebExceptionStatus Request(string uri, Dictionary<string, object> parameters, out string response)
        {
            WebExceptionStatus status = WebExceptionStatus.UnknownError;
            response = "";

            // The body is built once and reused unchanged by every attempt.
            string body = CombineParameters(parameters);
            // With ReconnectMax at 3 and no wait between tries, the sequence Timeout, Timeout,
            // Success returns Success after the third send, while three failures return the last
            // failure's status.
            for (int reconnect = 0; reconnect < DatabaseConfig.ReconnectMax; ++reconnect)
            {

                status = SendRequest(uri, body, out response);
                if (status == WebExceptionStatus.Success)
                    break;
            }


            return status;
        }

        static WebExceptionStatus RequestAddBootLog(StageType type, long bootTime, string deviceId, string os, string device, int memory, string networkType, string appVersion, out string response, out string url)
        {
            // These keys are the form field names the server receives.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            {
                parameters.Add("bootTime", bootTime);
                parameters.Add("deviceId", deviceId);
                parameters.Add("os", os);
                parameters.Add("device", device);
                parameters.Add("memory", memory);
                parameters.Add("networkType", networkType);
                parameters.Add("appVersion", appVersion);
            }

            // url is set before sending, so the callback sees the target address even when every
            // attempt fails.
            url = GetDomainName(type) + DatabaseConfig.PathAddBootLog;

            return Request(url, parameters, out response);
        }


        /// <summary>
        /// Returns at once without waiting for the send. The callback runs later on the new thread
        /// rather than the caller's, and is skipped when null.
        /// </summary>
        public static void RequestAddBootLogAsync(StageType type, long bootTime, string deviceId, string os, string device, int memory, string networkType, string appVersion, Action<ServerResponse> responseCallback)
        {
            ServerRequestAddBootLog param = new ServerRequestAddBootLog();
            param.type = type;
            param.bootTime = bootTime;
            param.deviceId = deviceId;
            param.responseCallback = responseCallback;
            param.os = os;
            param.device = device;
            param.memory = memory;
            param.networkType = networkType;
            param.appVersion = appVersion;

            // A new thread is made for every call. Since IsBackground is left at its default of
            // false, a pending send keeps the process alive until it finishes.
            System.Threading.Thread thread = new System.Threading.Thread(ThreadAddBootLog);
            param.thread = thread;
            thread.Start(param);
        }

        static void ThreadAddBootLog(object obj)
        {
            // obj is the object passed to thread.Start in RequestAddBootLogAsync, so the cast
            // yields that request.
            ServerRequestAddBootLog param = (obj as ServerRequestAddBootLog);

            ServerResponse response = new ServerResponse();

            // The out arguments write straight into the fields of the local struct, and the status
            // is stored after Request returns.
            response.status = RequestAddBootLog(param.type, param.bootTime, param.deviceId, param.os, param.device, param.memory, param.networkType, param.appVersion, out response.response, out response.url);
            if (param.responseCallback != null) param.responseCallback(response);
        }



        /// <summary>
        /// Works like RequestAddBootLog with the loading event fields. The three times are sent as
        /// given, and nothing checks that cost_time equals end_time minus start_time.
        /// </summary>
        static WebExceptionStatus RequestAddLoadingLog(StageType type, long bootTime, string deviceId, string eventName, string parameter1, long cost_time, long start_time, long end_time, out string response, out string url)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            {
                parameters.Add("bootTime", bootTime);
                parameters.Add("deviceId", deviceId);
                parameters.Add("eventName", eventName);
                parameters.Add("parameter1", parameter1);
                parameters.Add("cost_time", cost_time);
                parameters.Add("start_time", start_time);
                parameters.Add("end_time", end_time);
            }

            url = GetDomainName(type) + DatabaseConfig.PathAddLoadingLog;

            return Request(url, parameters, out response);
        }


        /// <summary>
        /// Mirrors RequestAddBootLogAsync: copies the arguments, starts one new thread per call and
        /// returns at once.
        /// </summary>
        public static void RequestAddLoadingLogAsync(StageType type, long bootTime, string deviceId, string eventName, string parameter1, long cost_time, long start_time, long end_time, Action<ServerResponse> responseCallback)
        {
            ServerRequestAddLoadingLog param = new ServerRequestAddLoadingLog();
            param.type = type;
            param.bootTime = bootTime;
            param.deviceId = deviceId;
            param.responseCallback = responseCallback;
            param.eventName = eventName;
            param.parameter1 = parameter1;
            param.cost_time = cost_time;
            param.start_time = start_time;
            param.end_time = end_time;

            System.Threading.Thread thread = new System.Threading.Thread(ThreadAddLoadingLog);
            param.thread = thread;
            thread.Start(param);
        }

        static void ThreadAddLoadingLog(object obj)
        {
            ServerRequestAddLoadingLog param = (obj as ServerRequestAddLoadingLog);

            ServerResponse response = new ServerResponse();

            // The same flow as ThreadAddBootLog, ending in the callback on this worker thread when
            // one was given.
            response.status = RequestAddLoadingLog(param.type, param.bootTime, param.deviceId, param.eventName, param.parameter1, param.cost_time, param.start_time, param.end_time, out response.response, out response.url);
            if (param.responseCallback != null) param.responseCallback(response);
        }


        /// <summary>
        /// Only this class can assign it; while it stays empty, GetDomainName picks the host by
        /// stage.
        /// </summary>
        private static string draritixDomainName = "";
    }

    // 数据库连接参数
    class DatabaseConfig
    {
        /// <summary>
        /// SendRequest reads these settings for every attempt, and Request reads ReconnectMax.
        /// </summary>
        public static readonly string Method = "POST";
        public static readonly string ContentType = "application/x-www-form-urlencoded";

        public const bool KeepAlive = false;    // 长连接标记
        public const int ReconnectMax = 3;      // 重新连接
        public const int TimeOut = 5000;        // 超时

        // The setting STUDIO_SERVER, where it is set, points every stage at that server.
        public static readonly string DomainNameSetting = System.Environment.GetEnvironmentVariable("STUDIO_SERVER");
        /// <summary>
        /// The ?? operator replaces only a missing variable, so a variable set to an empty string
        /// gives an empty host for every stage.
        /// </summary>
        public static readonly string DomainNameDevelop = DomainNameSetting ?? "http://172.31.40.53:1234";
        public static readonly string DomainNameStaging = DomainNameSetting ?? "http://api-gateway-staging.example";
        public static readonly string DomainNameProduction = DomainNameSetting ?? "https://api-gateway.example";

        /// <summary>
        /// Appended directly to the host, so a host must not end with a slash or the URL gets a
        /// double slash.
        /// </summary>
        public static readonly string PathAddBootLog = "/api/common/wp/BootLog.php";
        public static readonly string PathAddLoadingLog = "/api/common/wp/AddLoadingLog.php";

        public static readonly string[] StageTypeName = { "_Developer_", "_Staging_", "_Production_" };
        public static readonly string ServerCodes = "<SERVER_CODE>";
    }

}
