// Stand-in for the hosts DorvaZo talks to (the web API, the print server and the website with
// its SignalR 2 hub), on 127.0.0.1. Usage: StandInServer.exe PORT USER:PASSWORD [USER:PASSWORD ...]
using System;
using System.Linq;
using System.Threading;

namespace StandInServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = new Server(int.Parse(args[0]), args.Skip(1).Select(a => a.Split(new[] { ':' }, 2)).ToDictionary(a => a[0], a => a[1]));
            server.Log = Console.Out;
            server.Start();
            Console.WriteLine("Stand-in server listening on " + server.BaseURL);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
