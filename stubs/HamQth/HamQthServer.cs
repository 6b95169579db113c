/*
 * Stand-in for the HamQTH XML callbook service (xml.php), which can't be reached here. It serves
 * GET /xml.php on 127.0.0.1 and answers what QSO Memory Book reads:
 *   ?u=USER&p=PASS            - login against the one account given at start: a new session_id,
 *                               or an error.
 *   ?id=SESSION&callsign=CALL - a lookup in the callbook file for a known session: callsign, nick,
 *                               qth and country, or an error.
 * The callbook file holds one station a line: CALLSIGN|NAME|QTH|COUNTRY.
 * Usage: HamQth.exe PORT USER PASSWORD CALLBOOK_FILE
 */
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace HamQth;

public sealed class HamQthServer : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly string _user;
    private readonly string _password;
    private readonly string _callbookPath;
    private readonly ConcurrentDictionary<string, bool> _sessions = new();

    public HamQthServer(int port, string user, string password, string callbookPath)
    {
        _user = user;
        _password = password;
        _callbookPath = callbookPath;
        _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
    }

    public static void Main(string[] args)
    {
        if (args.Length != 4)
        {
            Console.Error.WriteLine("Usage: HamQth.exe PORT USER PASSWORD CALLBOOK_FILE");
            Environment.Exit(2);
        }

        using var server = new HamQthServer(int.Parse(args[0]), args[1], args[2], args[3]);
        server.Start();
        Console.WriteLine($"HamQTH stand-in at http://127.0.0.1:{args[0]}/xml.php");
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start()
    {
        _listener.Start();
        Task.Run(Serve);
    }

    public void Dispose() => _listener.Close();

    private async Task Serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await _listener.GetContextAsync();
            }
            catch (Exception) when (!_listener.IsListening)
            {
                return;
            }

            var body = Encoding.UTF8.GetBytes(Answer(context.Request.QueryString).ToString());
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    private XDocument Answer(System.Collections.Specialized.NameValueCollection query)
    {
        if (query["u"] != null || query["p"] != null)
        {
            if (query["u"] != _user || query["p"] != _password)
                return Reply(new XElement("error", "Wrong user name or password"));

            var session = Guid.NewGuid().ToString("N");
            _sessions[session] = true;
            return Reply(new XElement("session_id", session));
        }

        if (query["id"] == null || !_sessions.ContainsKey(query["id"]))
            return Reply(new XElement("error", "Session does not exist or expired"));

        var callsign = (query["callsign"] ?? "").Trim();
        var station = File.ReadLines(_callbookPath)
            .Select(line => line.Split('|'))
            .FirstOrDefault(fields => fields.Length == 4 &&
                string.Equals(fields[0].Trim(), callsign, StringComparison.OrdinalIgnoreCase));

        if (station == null)
            return Reply(new XElement("error", "Callsign not found"));

        return new XDocument(new XElement("HamQTH",
            new XElement("search",
                new XElement("callsign", station[0].Trim()),
                new XElement("nick", station[1].Trim()),
                new XElement("qth", station[2].Trim()),
                new XElement("country", station[3].Trim()))));
    }

    private static XDocument Reply(XElement content) =>
        new(new XElement("HamQTH", new XElement("session", content)));
}
