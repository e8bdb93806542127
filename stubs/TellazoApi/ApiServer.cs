// Stands in for the add-in API server, which can't be had here: an HttpListener on 127.0.0.1
// that answers the add-in's calls from the accounts and reports in data.json beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace TellazoApi
{
    public class Report
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Name { get; set; }
        public string[] Columns { get; set; }
        public object[][] Rows { get; set; }
    }

    public class Account
    {
        public int Id { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public List<Report> Reports { get; set; } = new List<Report>();

        // Billing: never read from the data file; only ApiServer.Grant sets these.
        [JsonIgnore] public int Prn { get; set; }
        [JsonIgnore] public DateTime? PrmEnd { get; set; }
        [JsonIgnore] public DateTime? TrlEnd { get; set; }

        public bool IsAdmin => (Prn & 2) != 0;

        public bool IsPaid => IsAdmin || (Prn & 1) != 0 && PrmEnd > DateTime.UtcNow || TrlEnd > DateTime.UtcNow;
    }

    public class ApiServer : IDisposable
    {
        private const string Root = "/excel-addin/";
        private static readonly JsonSerializerSettings Json = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        private readonly HttpListener _listener = new HttpListener();
        private readonly List<Account> _accounts;
        private readonly string _latestVersion;
        private readonly Dictionary<string, KeyValuePair<int, DateTime>> _tokens = new Dictionary<string, KeyValuePair<int, DateTime>>();
        private readonly Dictionary<string, int> _refreshTokens = new Dictionary<string, int>();

        public TextWriter Log { get; set; } = Console.Out;

        public ApiServer(int port)
        {
            var data = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json")));
            _accounts = data["accounts"].ToObject<List<Account>>();
            _latestVersion = (string)data["latestVersion"];
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    try
                    {
                        var context = _listener.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => Handle(context));
                    }
                    catch (HttpListenerException)
                    {
                        // the listener was stopped
                    }
                    catch (ObjectDisposedException)
                    {
                        // the listener was stopped
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        /// <summary>For tests only: gives an account permissions (1 AddIn, 2 admin) and their end dates.</summary>
        public void Grant(string email, int prn, DateTime? prmEnd = null, DateTime? trlEnd = null)
        {
            lock (_tokens)
            {
                var account = _accounts.Single(a => a.Email == email);
                account.Prn = prn;
                account.PrmEnd = prmEnd;
                account.TrlEnd = trlEnd;
            }
        }

        /// <summary>For tests only: every token issued so far expires; refresh tokens stay valid.</summary>
        public void ExpireTokens()
        {
            lock (_tokens)
            {
                foreach (var token in _tokens.Keys.ToList())
                {
                    _tokens[token] = new KeyValuePair<int, DateTime>(_tokens[token].Key, DateTime.MinValue);
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var status = 200;
            object answer = null;
            try
            {
                var request = context.Request;
                var body = request.HasEntityBody ? JObject.Parse(new StreamReader(request.InputStream).ReadToEnd()) : new JObject();
                var path = request.Url.AbsolutePath.StartsWith(Root) ? request.Url.AbsolutePath.Substring(Root.Length) : string.Empty;
                lock (_tokens)
                {
                    status = Route(request.HttpMethod + " " + path, request, body, out answer);
                }
            }
            catch (Exception e)
            {
                status = 400;
                answer = e.Message;
            }

            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { data = answer }, Json));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private int Route(string route, HttpListenerRequest request, JObject body, out object answer)
        {
            answer = null;
            switch (route)
            {
                case "POST login":
                    var found = _accounts.FirstOrDefault(a => a.Email == (string)body["email"] && a.Password == (string)body["password"]);
                    if (found == null) return 401;
                    answer = Issue(found, "refreshToken");
                    return 200;
                case "POST refresh-token":
                    if (!_refreshTokens.TryGetValue((string)body["refreshToken"] ?? string.Empty, out var accountId)) return 401;
                    _refreshTokens.Remove((string)body["refreshToken"]);
                    answer = Issue(_accounts.Single(a => a.Id == accountId), "refresh");
                    return 200;
                case "POST email-support":
                    Log.WriteLine($"email-support from {body["name"]} <{body["email"]}>: {body["message"]}");
                    answer = true;
                    return 200;
                case "GET check-new-version":
                    answer = Version.Parse(request.QueryString["version"]) < Version.Parse(_latestVersion);
                    return 200;
            }

            var caller = Caller(request);
            if (caller == null) return 401;
            if (!caller.IsPaid) return 403;
            if (route == "GET report/list")
            {
                answer = caller.Reports.Select(r => new { r.Id, r.Title });
                return 200;
            }

            if (route.StartsWith("GET report/") && route.EndsWith("/view"))
            {
                var id = int.Parse(route.Split('/')[1]);
                var report = (caller.IsAdmin ? _accounts : new List<Account> { caller }).SelectMany(a => a.Reports).FirstOrDefault(r => r.Id == id);
                if (report == null) return 404;
                answer = new { report.Name, report.Columns, report.Rows };
                return 200;
            }

            if (route == "POST login-as" && (caller.IsAdmin || (int)body["accountId"] == caller.Id))
            {
                answer = Issue(_accounts.Single(a => a.Id == (int)body["accountId"]), "refreshToken");
                return 200;
            }

            if (!caller.IsAdmin) return 403;
            switch (route)
            {
                case "GET account-list":
                    answer = _accounts.Select(a => new { a.Id, a.FullName, a.Email });
                    return 200;
                case "GET report/list/admin":
                    answer = _accounts.Single(a => a.Id == int.Parse(request.QueryString["accountId"])).Reports.Select(r => new { r.Id, r.Title });
                    return 200;
            }

            return 404;
        }

        private Account Caller(HttpListenerRequest request)
        {
            var header = request.Headers["Authorization"] ?? string.Empty;
            var token = header.StartsWith("Bearer ") ? header.Substring(7) : header;
            return _tokens.TryGetValue(token, out var issued) && issued.Value > DateTime.UtcNow
                ? _accounts.Single(a => a.Id == issued.Key)
                : null;
        }

        /// <summary>A new unsigned JWT and refresh token; the refresh token goes under refreshName.</summary>
        private Dictionary<string, string> Issue(Account account, string refreshName)
        {
            var expires = DateTime.UtcNow.AddMinutes(30);
            var payload = JsonConvert.SerializeObject(new
            {
                id = account.Id,
                eml = account.Email,
                prn = account.Prn,
                prmEnd = account.PrmEnd,
                trlEnd = account.TrlEnd,
                exp = (long)(expires - new DateTime(1970, 1, 1)).TotalSeconds,
                jti = Guid.NewGuid()
            });
            var jwt = $"{Base64Url("{\"alg\":\"none\",\"typ\":\"JWT\"}")}.{Base64Url(payload)}.";
            var refresh = Guid.NewGuid().ToString("N");
            _tokens[jwt] = new KeyValuePair<int, DateTime>(account.Id, expires);
            _refreshTokens[refresh] = account.Id;
            return new Dictionary<string, string> { ["jwt"] = jwt, [refreshName] = refresh };
        }

        private static string Base64Url(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
