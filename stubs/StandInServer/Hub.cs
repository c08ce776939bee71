// Stand-in website: POST Account/LoginUsingAPIToken, the SignalR 2 endpoints under signalr/ that
// the .NET client uses (negotiate, connect and poll, start, send, abort), and the hub
// SignalRSpreadsheetHub working on the rows it is sent (see shared/signalr2-wire.md).
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using DorvaZo.SpreadsheetUploader;
using Evvito.API.Interface.CSV;
using Evvito.API.Interface.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    public partial class Server
    {
        private const string SessionCookie = "StandInSession";
        private static readonly Regex Postcode = new Regex(@"^[A-Z]{1,2}[0-9][A-Z0-9]? ?[0-9][A-Z]{2}$", RegexOptions.IgnoreCase);

        private readonly ConcurrentDictionary<string, bool> sessions = new ConcurrentDictionary<string, bool>();
        private readonly ConcurrentDictionary<string, HubClient> clients = new ConcurrentDictionary<string, HubClient>();
        private readonly ConcurrentDictionary<Guid, Upload> uploads = new ConcurrentDictionary<Guid, Upload>();
        private long lastShipmentId;

        private class HubClient
        {
            public readonly BlockingCollection<JObject> Messages = new BlockingCollection<JObject>();
            public int MessageId;
        }

        private class Upload
        {
            public HubClient Client;
            public string Filename;
            public int Rows;
            public int Errors;
        }

        private async Task Website(HttpListenerRequest request, HttpListenerResponse response, string[] path)
        {
            if (request.HttpMethod == "POST" && string.Join("/", path) == "Account/LoginUsingAPIToken")
            {
                string token = ParseForm(await ReadBody(request), "token");
                if (!IsValidToken(token))
                {
                    Send(response, 401, "Login refused");
                    return;
                }
                string session = Guid.NewGuid().ToString("N");
                sessions[session] = true;
                response.Headers.Add("Set-Cookie", SessionCookie + "=" + session + "; path=/");
                Send(response, 200, "Logged in");
                return;
            }
            if (request.HttpMethod == "GET" && path.Length == 2 && path[0] == "uploads" && Guid.TryParse(path[1], out Guid id) && uploads.TryGetValue(id, out Upload page))
            {
                Send(response, 200, "<html><body><h1>Upload of " + WebUtility.HtmlEncode(page.Filename) + "</h1><p>Rows: " + page.Rows
                    + "</p><p>Errors: " + page.Errors + "</p></body></html>", "text/html; charset=utf-8");
                return;
            }
            if (path[0] != "signalr")
            {
                Send(response, 404, "Not found");
                return;
            }
            Cookie cookie = request.Cookies[SessionCookie];
            if (cookie == null || !sessions.ContainsKey(cookie.Value))
            {
                Send(response, 401, "Not logged in");
                return;
            }
            string connectionToken = request.QueryString["connectionToken"];
            HubClient client = null;
            if (path.Length > 1 && path[1] != "negotiate" && (connectionToken == null || !clients.TryGetValue(connectionToken, out client)))
            {
                Send(response, 400, "Unknown connection");
                return;
            }
            switch (path.Length > 1 ? path[1] : "")
            {
                case "negotiate":
                    string token = Guid.NewGuid().ToString("N");
                    clients[token] = new HubClient();
                    SendJson(response, 200, new
                    {
                        Url = "/signalr",
                        ConnectionToken = token,
                        ConnectionId = token,
                        ProtocolVersion = request.QueryString["clientProtocol"],
                        KeepAliveTimeout = (double?)null,
                        DisconnectTimeout = 30.0,
                        ConnectionTimeout = 110.0,
                        TryWebSockets = false,
                        TransportConnectTimeout = 5.0,
                        LongPollDelay = 0.0
                    });
                    break;
                case "connect":
                    if (request.QueryString["transport"] == "serverSentEvents")
                        ServerSentEvents(response, client);
                    else
                        SendJson(response, 200, new { C = "s-0,0", S = 1, M = new object[0] });
                    break;
                case "poll":
                    Poll(response, client);
                    break;
                case "start":
                    SendJson(response, 200, new { Response = "started" });
                    break;
                case "send":
                    var call = JObject.Parse(ParseForm(await ReadBody(request), "data"));
                    var answer = new JObject() { ["I"] = call["I"].ToString() };
                    try
                    {
                        JToken result = Invoke(client, (string)call["M"], (JArray)call["A"]);
                        if (result != null)
                            answer["R"] = result;
                    }
                    catch (Exception e)
                    {
                        // The exception message always goes back to the caller. SignalR 2 replaces
                        // it with a generic message unless detailed errors are enabled.
                        answer["E"] = e.Message;
                    }
                    Send(response, 200, answer.ToString(Formatting.None), "application/json; charset=utf-8");
                    break;
                case "abort":
                    clients.TryRemove(connectionToken, out _);
                    client.Messages.CompleteAdding();
                    Send(response, 200, null);
                    break;
                default:
                    Send(response, 404, "Not found");
                    break;
            }
        }

        /// <summary>
        /// Keeps the connect request open and writes each hub message as an event.
        /// </summary>
        private static void ServerSentEvents(HttpListenerResponse response, HubClient client)
        {
            response.ContentType = "text/event-stream";
            response.SendChunked = true;
            var writer = new StreamWriter(response.OutputStream, new UTF8Encoding(false));
            writer.Write("data: initialized\n\ndata: {\"C\":\"s-0,0\",\"S\":1,\"M\":[]}\n\n");
            writer.Flush();
            try
            {
                foreach (JObject message in client.Messages.GetConsumingEnumerable())
                {
                    writer.Write("data: " + Envelope(client, message) + "\n\n");
                    writer.Flush();
                }
            }
            catch (IOException)
            {
            }
            response.Close();
        }

        /// <summary>
        /// Holds a long-polling request until there are messages, or for at most 20 seconds.
        /// </summary>
        private static void Poll(HttpListenerResponse response, HubClient client)
        {
            var messages = new JArray();
            // A poll is held for at most 20 seconds, although negotiate reports ConnectionTimeout
            // 110, which is how long a SignalR 2 server holds one.
            if (client.Messages.TryTake(out JObject first, 20000))
            {
                messages.Add(first);
                while (client.Messages.TryTake(out JObject next))
                    messages.Add(next);
            }
            Send(response, 200, Envelope(client, messages.ToArray()), "application/json; charset=utf-8");
        }

        private static string Envelope(HubClient client, params JToken[] messages)
        {
            // The cursor is a bare counter, and the messageId that a reconnecting client sends is
            // ignored. So, unlike SignalR 2, messages already taken before a reconnect are not
            // replayed.
            return new JObject() { ["C"] = "d-" + Interlocked.Increment(ref client.MessageId), ["M"] = new JArray(messages) }.ToString(Formatting.None);
        }

        private static void Push(HubClient client, string method, params object[] args)
        {
            client.Messages.Add(new JObject() { ["H"] = "SignalRSpreadsheetHub", ["M"] = method, ["A"] = JArray.FromObject(args) });
        }

        /// <summary>
        /// The hub's methods; the result is null for a void method.
        /// </summary>
        private JToken Invoke(HubClient client, string method, JArray args)
        {
            switch (method.ToLowerInvariant())
            {
                case "startspreadsheetupload":
                    int configuration = (int)args[0];
                    if (configuration != 1)
                        throw new Exception("Unknown spreadsheet configuration " + configuration);
                    string filename = (string)args[1];
                    if (!filename.EndsWith(".csv", StringComparison.OrdinalIgnoreCase))
                        return JToken.FromObject(Guid.Empty);
                    Guid handle = Guid.NewGuid();
                    uploads[handle] = new Upload() { Client = client, Filename = filename };
                    return JToken.FromObject(handle);
                case "getclientconfig":
                    GetUpload(args);
                    return JToken.FromObject(new DeskSpreadClientConfig() { InFileEncoding = "utf-8", OutFileEncoding = "utf-8", ProtocolVersion = 2.0m });
                case "uploadrow":
                    UploadRow(GetUpload(args), (string)args[1]);
                    return null;
                case "endspreadsheetupload":
                    GetUpload(args);
                    Push(client, "OpenWebpage", BaseURL + "/uploads/" + (string)args[0]);
                    Push(client, "EndUpload");
                    return null;
                default:
                    throw new Exception("Unknown hub method " + method);
            }
        }

        private Upload GetUpload(JArray args)
        {
            if (!Guid.TryParse((string)args[0], out Guid handle) || !uploads.TryGetValue(handle, out Upload upload))
                throw new Exception("Unknown upload");
            return upload;
        }

        /// <summary>
        /// Configuration 1: Reference1, Name, Company, Address1, Town, Postcode, CountryCode, Weight.
        /// </summary>
        private void UploadRow(Upload upload, string line)
        {
            int row = Interlocked.Increment(ref upload.Rows);
            string[] fields = line.Split(',');
            string problem = null;
            if (fields.Length != 8)
                problem = "Expected 8 fields but found " + fields.Length;
            else if (!Postcode.IsMatch(fields[5].Trim()))
                problem = "Invalid postcode " + fields[5];
            else if (!decimal.TryParse(fields[7], NumberStyles.Number, CultureInfo.InvariantCulture, out decimal _))
                problem = "Invalid weight " + fields[7];
            if (problem != null)
            {
                Interlocked.Increment(ref upload.Errors);
                Push(upload.Client, "errorRow", CsvLine(new EvvitoErrorFile() { RowNumber = row.ToString(), Reference1 = fields[0], Error = problem }));
                return;
            }
            var shipment = new EvvitoOutputFileRow()
            {
                RowNumber = row,
                Reference1 = fields[0],
                Name = fields[1],
                Company = fields[2],
                Address1 = fields[3],
                Town = fields[4],
                Postcode = fields[5],
                CountryCode = fields[6],
                Weight = decimal.Parse(fields[7], CultureInfo.InvariantCulture),
                NoOfLabels = 1,
                CourierTrackingNumber = "TRK" + DateTime.UtcNow.ToString("yyMMddHHmmss") + row.ToString("D4"),
                EvvitoShipmentId = EvvitoIdTranslator.MakeAPIEvvitoShipmentId(Interlocked.Increment(ref lastShipmentId), 1),
                Date = DateTime.Today
            };
            Push(upload.Client, "ArchiveRow", line + "\r\n");
            Push(upload.Client, "SuccessRow", CsvLine(shipment));
            string zpl = "^XA^FO50,50^A0N,50,50^FD" + shipment.Reference1 + "^FS^FO50,120^A0N,50,50^FD" + shipment.Postcode + "^FS^XZ";
            Push(upload.Client, "Label", new DesktopLabel() { LabelData = Convert.ToBase64String(Encoding.ASCII.GetBytes(zpl)), LabelFormat = "ZPL", LabelSize = "4x6" });
        }

        /// <summary>
        /// Every property in declaration order, comma-separated, ending in CRLF.
        /// </summary>
        private static string CsvLine(object row)
        {
            return string.Join(",", row.GetType().GetProperties().Select(p =>
            {
                object value = p.GetValue(row);
                return value is DateTime date ? date.ToString("yyyy-MM-dd") : Convert.ToString(value, CultureInfo.InvariantCulture);
            })) + "\r\n";
        }

        private static string ParseForm(string body, string name)
        {
            return body.Split('&').Select(pair => pair.Split(new[] { '=' }, 2))
                .Where(pair => pair.Length == 2 && WebUtility.UrlDecode(pair[0]) == name)
                .Select(pair => WebUtility.UrlDecode(pair[1])).FirstOrDefault();
        }
    }
}
