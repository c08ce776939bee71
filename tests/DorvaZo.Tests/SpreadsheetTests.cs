using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DorvaZo.Models;
using DorvaZo.PrintClient;
using DorvaZo.SpreadsheetTask;
using Xunit;

namespace DorvaZo.Tests
{
    public class SpreadsheetTests : IClassFixture<StandIn>
    {
        private readonly StandIn standIn;

        public SpreadsheetTests(StandIn _standIn)
        {
            standIn = _standIn;
        }

        private Settings Watching(string folder)
        {
            Settings sett = standIn.Settings();
            sett.SpreadsheetDirectory = folder;
            Directory.CreateDirectory(folder);
            return sett;
        }

        /// <summary>
        /// Runs the watcher until the condition holds, then cancels it; it must stop at once, even
        /// in its sleep.
        /// </summary>
        private static void Watch(Settings sett, Recorder progress, Func<bool> until)
        {
            var cancel = new CancellationTokenSource();
            Task watcher = Task.Run(() => new SpreadsheetDirWatcherTask(sett, progress).Start(cancel.Token));
            Assert.True(Recorder.WaitFor(until, 40), string.Join("\n", progress.Reports));
            cancel.Cancel();
            Assert.True(watcher.Wait(3000), "The watcher did not stop when cancelled");
        }

        [Fact]
        public void UploadedSpreadsheetGivesOutputArchiveErrorFilesAndLabels()
        {
            string id = Guid.NewGuid().ToString("N");
            string folder = Path.Combine(Path.GetTempPath(), "sheets-" + id);
            Settings sett = Watching(folder);
            File.WriteAllText(Path.Combine(folder, id + ".csv"),
                "REF1,Ann Smith,Acme,1 High Street,London,SW1A 1AA,GB,1.5\r\n" +
                "REF2,Bob Jones,Widgets,2 Low Road,Leeds,LS1 4AP,GB,2.25\r\n" +
                "REF3,Carl Bad,Nowhere,3 Lane,Town,NOTAPOSTCODE,GB,1\r\n");
            var progress = new Recorder();

            Watch(sett, progress, () => progress.Reports.Any(r => r.StartsWith("File processed")));

            Assert.Single(Directory.GetFiles(Path.Combine(folder, "Processed"), "*_" + id + ".csv"));
            string[] output = File.ReadAllLines(Directory.GetFiles(Path.Combine(folder, "Output"), "PHO-*.csv").Single());
            Assert.Equal(2, output.Length);
            Assert.StartsWith("PH,1,REF1,TRUE,", output[0]);
            Assert.Contains(",Bob Jones,Widgets,2 Low Road,,Leeds,,LS1 4AP,GB,", output[1]);
            string[] archive = File.ReadAllLines(Directory.GetFiles(Path.Combine(folder, "Archive"), "*_" + id + ".csv").Single());
            Assert.Equal(new[] { "REF1,Ann Smith,Acme,1 High Street,London,SW1A 1AA,GB,1.5", "REF2,Bob Jones,Widgets,2 Low Road,Leeds,LS1 4AP,GB,2.25" }, archive);
            string[] errors = File.ReadAllLines(Directory.GetFiles(Path.Combine(folder, "Error"), "PHO-Errors-*.csv").Single());
            Assert.StartsWith("PH,3,REF3,FALSE,Invalid postcode", Assert.Single(errors));
            string[] labels = Directory.GetFiles(standIn.PrinterFolder, "*" + id + "*");
            Assert.Equal(2, labels.Length);
            Assert.Contains(labels, l => File.ReadAllText(l).Contains("^FDREF2^FS"));
        }

        [Fact]
        public void FileTheServerIgnoresIsOnlyMovedToProcessedAndAnEmptyFileWaits()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sheets-" + Guid.NewGuid().ToString("N"));
            Settings sett = Watching(folder);
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a spreadsheet\r\n");
            File.WriteAllText(Path.Combine(folder, "empty.csv"), "");
            var progress = new Recorder();
            var since = new Stopwatch();

            Watch(sett, progress, () =>
            {
                if (!since.IsRunning && Directory.Exists(Path.Combine(folder, "Processed")) && !File.Exists(Path.Combine(folder, "notes.txt")))
                    since.Start();
                return since.Elapsed.TotalSeconds > 1;
            });

            Assert.Single(Directory.GetFiles(Path.Combine(folder, "Processed"), "*_notes.txt"));
            Assert.Equal(new[] { Path.Combine(folder, "empty.csv") }, Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Where(f => !f.Contains("Processed")));
            Assert.Single(progress.Reports.Where(r => r.StartsWith("File found")));
            Assert.DoesNotContain(progress.Reports, r => r.StartsWith("File processed"));
        }

        [Fact]
        public void FileTheServerRefusesWaitsForTheBackOff()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sheets-" + Guid.NewGuid().ToString("N"));
            Settings sett = Watching(folder);
            sett.SpreadsheetConfigNumber = 2;
            File.WriteAllText(Path.Combine(folder, "orders.csv"), "REF1,Ann Smith,Acme,1 High Street,London,SW1A 1AA,GB,1.5\r\n");
            var progress = new Recorder();
            var since = new Stopwatch();

            Watch(sett, progress, () =>
            {
                if (!since.IsRunning && progress.Reports.Any(r => r.StartsWith("Problem: ")))
                    since.Start();
                return since.Elapsed.TotalSeconds > 2;
            });

            Assert.Equal("Problem: Couldn't start spreadsheet upload, reason:Unknown spreadsheet configuration 2", Assert.Single(progress.Reports.Where(r => r.StartsWith("Problem"))));
            Assert.True(File.Exists(Path.Combine(folder, "orders.csv")));
        }

        [Fact]
        public void FileWhoseUploadBreaksOffGoesToTheErrorFolder()
        {
            string id = Guid.NewGuid().ToString("N");
            string folder = Path.Combine(Path.GetTempPath(), "sheets-" + id);
            using (var server = new StandIn())
            {
                Settings sett = server.Settings();
                sett.SpreadsheetDirectory = folder;
                Directory.CreateDirectory(folder);
                File.WriteAllLines(Path.Combine(folder, id + ".csv"), Enumerable.Repeat("REF,too,few,fields", 5000));
                var progress = new Recorder();

                Watch(sett, progress, () =>
                {
                    if (Directory.Exists(Path.Combine(folder, "Processed")) && Directory.GetFiles(Path.Combine(folder, "Processed")).Length > 0)
                        server.Server.Stop();
                    return progress.Reports.Any(r => r.StartsWith("Problem sending file"));
                });

                Assert.Single(Directory.GetFiles(Path.Combine(folder, "Error"), "*_" + id + ".csv"));
                Assert.Empty(Directory.GetFiles(Path.Combine(folder, "Processed")));
            }
        }

        [Fact]
        public async Task WatcherRefusesIncompleteSettingsAndARelativeFolder()
        {
            Settings incomplete = standIn.Settings();
            incomplete.SpreadsheetConfigNumber = 0;
            incomplete.SpreadsheetDirectory = "/tmp";
            Assert.Throws<ArgumentException>(() => new SpreadsheetDirWatcherTask(incomplete, new Recorder()));

            Settings relative = standIn.Settings();
            relative.SpreadsheetDirectory = "spreadsheets";
            var e = await Assert.ThrowsAsync<Exception>(() => Task.Run(() => new SpreadsheetDirWatcherTask(relative, new Recorder()).Start(CancellationToken.None)));
            Assert.Equal("Spreadsheet Directory must be a fully qualified path", e.Message);
        }

        [Fact]
        public async Task WebsiteRefusesATokenTheApiDidNotIssue()
        {
            var uploader = new SpreadsheetUploader.SpreadsheetUploader("not-a-token", StandIn.User, standIn.Server.BaseURL, 1,
                new WindowsPrint(), standIn.Printer, new Recorder(), false, null, null, null);
            var e = await Assert.ThrowsAsync<Exception>(() => uploader.PreSendFile("orders.csv"));
            Assert.StartsWith("Couldn't log in- reason", e.Message);
            Assert.Contains("401", e.Message);
        }
    }
}
