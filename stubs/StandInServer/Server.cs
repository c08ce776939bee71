// Stand-in for the hosts DorvaZo talks to, on one HttpListener at 127.0.0.1:
//   api/    the web API: POST Authentication/GetToken issues bearer tokens for the configured users
//   print/  the print server: queues per account and queue number, built on PrintServer.Models
//   /       the website: token login that sets a cookie, and the SignalR 2 hub (Hub.cs)
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PacmanAPI.Models.Authentication;
using PacmanAPI.Models.Common;
using PrintServer.Models;

namespace StandInServer
{
    public partial class Server
    {
        public const int TokenLifetimeSeconds = 3600;

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> passwords;
        /// <summary>Issued access tokens and when each expires (UTC).</summary>
        private readonly ConcurrentDictionary<string, DateTime> tokens = new ConcurrentDictionary<string, DateTime>();
        private readonly List<User> users = new List<User>();

        public TextWriter Log { get; set; } = TextWriter.Null;
        public string BaseURL { get; }

        public Server(int port, Dictionary<string, string> _passwords)
        {
            passwords = _passwords;
            BaseURL = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(BaseURL + "/");
        }

        public void Start()
        {
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    _ = Task.Run(() => Serve(context));
                }
            });
        }

        public void Stop()
        {
            listener.Close();
        }

        private async Task Serve(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
            string route = request.HttpMethod + " " + string.Join("/", path.Take(2));
            try
            {
                if (route == "POST api/Authentication")
                    await GetToken(request, response);
                else if (path[0] == "print")
                    await PrintServer(request, response, path);
                else
                    await Website(request, response, path);
            }
            catch (Exception e)
            {
                Send(response, 500, e.Message);
            }
            lock (Log)
                Log.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + response.StatusCode);
        }

        private async Task GetToken(HttpListenerRequest request, HttpListenerResponse response)
        {
            var login = JsonConvert.DeserializeObject<GetTokenRequestModel>(await ReadBody(request));
            if (login == null || login.Username == null || !passwords.TryGetValue(login.Username, out string password) || password != login.Password)
            {
                SendJson(response, 401, new { Message = "The user name or password is incorrect." });
                return;
            }
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = DateTime.UtcNow.AddSeconds(TokenLifetimeSeconds);
            SendJson(response, 200, new TokenResponseModel()
            {
                ServiceResult = new ResponseResultModel() { Success = true },
                AccessToken = token,
                ExpiresIn = TokenLifetimeSeconds,
                RefreshToken = Guid.NewGuid().ToString("N"),
                TokenType = "bearer"
            });
        }

        public bool IsValidToken(string token)
        {
            return token != null && tokens.TryGetValue(token, out DateTime expiry) && expiry > DateTime.UtcNow;
        }

        private async Task PrintServer(HttpListenerRequest request, HttpListenerResponse response, string[] path)
        {
            string auth = request.Headers["Authorization"];
            if (auth == null || !auth.StartsWith("Bearer ") || !IsValidToken(auth.Substring(7)))
            {
                SendJson(response, 401, new { Message = "Authorization has been denied for this request." });
                return;
            }
            if (path.Length != 4 || !int.TryParse(path[3], out int queueId))
            {
                Send(response, 404, "Not found");
                return;
            }
            PrintQueue queue = GetQueue(path[2], queueId);
            switch (request.HttpMethod + " " + path[1])
            {
                case "GET NewJobPush":
                    // Streamed: one line now, then one line per new job from PrintQueue.Add.
                    response.SendChunked = true;
                    var subscriber = new PrintJobSubscriberStream(response.OutputStream);
                    subscriber.streamwriter.Write("Connected\n");
                    subscriber.streamwriter.Flush();
                    lock (queue.Subscribers)
                        queue.Subscribers.Add(subscriber);
                    break;
                case "GET PrintJob":
                    PrintJob job;
                    lock (queue)
                        job = queue.Get();
                    if (job == null)
                        Send(response, 204, null);
                    else
                        SendJson(response, 200, job);
                    break;
                case "POST PrintJob":
                    var posted = JsonConvert.DeserializeObject<PrintJob>(await ReadBody(request));
                    lock (queue)
                        queue.Add(posted);
                    Send(response, 200, "Queued " + posted.Name + "\n");
                    break;
                default:
                    Send(response, 404, "Not found");
                    break;
            }
        }

        /// <summary>
        /// The account's User and its queue with that number, each made on first use.
        /// </summary>
        private PrintQueue GetQueue(string account, int queueId)
        {
            lock (users)
            {
                User user = users.FirstOrDefault(u => u.AccountId == account);
                if (user == null)
                {
                    user = new User() { AccountId = account };
                    users.Add(user);
                }
                PrintQueue queue = user.PrintQueues.FirstOrDefault(q => q.Id == queueId);
                if (queue == null)
                {
                    queue = new PrintQueue() { Id = queueId, Owner = user };
                    user.PrintQueues.Add(queue);
                }
                return queue;
            }
        }

        private static async Task<string> ReadBody(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                return await reader.ReadToEndAsync();
        }

        private static void SendJson(HttpListenerResponse response, int status, object body)
        {
            Send(response, status, JsonConvert.SerializeObject(body), "application/json; charset=utf-8");
        }

        private static void Send(HttpListenerResponse response, int status, string body, string type = "text/plain; charset=utf-8")
        {
            response.StatusCode = status;
            if (body != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                response.ContentType = type;
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            response.Close();
        }
    }
}
