using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using DorvaZo.Models;

namespace DorvaZo.Tests
{
    /// <summary>
    /// The stand-in server on a free port with one user, and the spooler stand-in's printer folder
    /// (WINSPOOL_DIR and PRINTER come from stubs/setup.sh).
    /// </summary>
    public class StandIn : IDisposable
    {
        public const string User = "alice", Password = "secret";
        public readonly StandInServer.Server Server;
        public readonly string Printer = Environment.GetEnvironmentVariable("PRINTER") ?? "LabelPrinter";
        public readonly string PrinterFolder;

        public StandIn()
        {
            Server = new StandInServer.Server(FreePort(), new Dictionary<string, string>() { [User] = Password });
            Server.Start();
            PrinterFolder = Path.Combine(Environment.GetEnvironmentVariable("WINSPOOL_DIR") ?? "/tmp/dorvazo/spool", Printer);
            Directory.CreateDirectory(PrinterFolder);
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public Settings Settings(string password = Password) => new Settings()
        {
            Username = User,
            Password = password,
            Account = User,
            PrinterName = Printer,
            PrinterQueueNumber = 1,
            APIURL = Server.BaseURL + "/api",
            PrintServerURL = Server.BaseURL + "/print",
            WebsiteURL = Server.BaseURL,
            SpreadsheetConfigNumber = 1,
            SpreadsheetOutputDirectory = "Output",
            SpreadsheetProcessedDirectory = "Processed",
            SpreadsheetErrorDirectory = "Error",
            SpreadsheetArchiveDirectory = "Archive"
        };

        public void Dispose() => Server.Stop();
    }
}
