/*
 * Drives PrintGadgetServer.ProcessFile end to end and checks what reaches the printing system:
 * PDFs written by the printer into the PDF folder, raw labels in the spool folder under the
 * printer's name, and messages in the Recorder. The constructor saves the printer setting, waits
 * until lpstat -o lists no jobs, then snapshots the PDF folder, so that PrintedPages counts only
 * what the current test caused. Each test gets its own temporary folder, which Dispose removes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using DorvaZo.Models;
using DorvaZo.PrintGadgetReplacement;
using PdfSharp.Pdf.IO;
using Xunit;

namespace DorvaZo.Tests
{
    /// <summary>
    /// Files handed to the program: PDFs and images go to the cups-pdf printer (PDF_DIR), raw
    /// labels to the spooler stand-in's folder.
    /// </summary>
    public class PrintFileTests : IDisposable
    {
        private readonly string printer = Environment.GetEnvironmentVariable("PRINTER") ?? "LabelPrinter";
        /// <summary>
        /// If HOME is also unset, null concatenates as an empty string, giving "/PDF".
        /// </summary>
        private readonly string pdfFolder = Environment.GetEnvironmentVariable("PDF_DIR") ?? Environment.GetEnvironmentVariable("HOME") + "/PDF";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "files-" + Guid.NewGuid().ToString("N"));
        private readonly string[] printedBefore;
        private readonly Recorder progress = new Recorder();
        private readonly PrintGadgetServer server;

        public PrintFileTests()
        {
            // The label paths below expect labels under this printer's name in the spool folder.
            new Settings() { PrinterName = printer }.Save();
            Directory.CreateDirectory(folder);
            Directory.CreateDirectory(pdfFolder);
            // Jobs still queued from an earlier test could write PDFs after the snapshot and be
            // counted as this test's.
            Assert.True(Recorder.WaitFor(() => Lpstat().Length == 0, 30)); // earlier jobs done
            printedBefore = Directory.GetFiles(pdfFolder);
            server = new PrintGadgetServer(progress);
        }

        private static string Lpstat()
        {
            // Redirecting output requires UseShellExecute to be false; reading to the end before
            // WaitForExit keeps a full pipe from blocking both processes.
            var lpstat = Process.Start(new ProcessStartInfo("lpstat", "-o") { UseShellExecute = false, RedirectStandardOutput = true });
            string jobs = lpstat.StandardOutput.ReadToEnd();
            lpstat.WaitForExit();
            return jobs;
        }

        public void Dispose() => Directory.Delete(folder, true);

        private string Pdf(string name, int pages)
        {
            string path = Path.Combine(folder, name);
            using (var doc = new PdfSharp.Pdf.PdfDocument())
            {
                for (int i = 0; i < pages; i++)
                    doc.AddPage();
                doc.Save(path);
            }
            return path;
        }

        /// <summary>
        /// The page counts of the PDFs the printer made since the test began, once there are as
        /// many as expected and all are written.
        /// </summary>
        private int[] PrintedPages(int documents)
        {
            int[] pages = null;
            Assert.True(Recorder.WaitFor(() =>
            {
                // Files present before the test are excluded, and ordering by last write time
                // lists the documents in the order they were last written.
                string[] printed = Directory.GetFiles(pdfFolder).Except(printedBefore).OrderBy(File.GetLastWriteTimeUtc).ToArray();
                try
                {
                    pages = printed.Select(f => PdfReader.Open(f, PdfDocumentOpenMode.Import).PageCount).ToArray();
                }
                catch (Exception)
                {
                    return false; // still being written
                }
                // The wait accepts at least the expected count; callers compare the exact page
                // list, so an extra document still fails the test.
                return pages.Length >= documents;
            }, 30));
            return pages;
        }

        [Fact]
        public void ArchiveHoldingPdfImageAndLabelPrintsAllThree()
        {
            string id = Guid.NewGuid().ToString("N");
            string pdf = Pdf("doc.pdf", 2);
            using (var image = new Bitmap(60, 30))
                image.Save(Path.Combine(folder, "picture.png"));
            string archive = Path.Combine(folder, id + ".evvito");
            using (ZipArchive zip = ZipFile.Open(archive, ZipArchiveMode.Create))
            {
                zip.CreateEntryFromFile(pdf, "doc.pdf");
                zip.CreateEntryFromFile(Path.Combine(folder, "picture.png"), "picture.png");
                // The label entry holds the three bytes ^XA, which the spool file must contain
                // unchanged.
                zip.CreateEntry("label.zpl").Open().Write(new byte[] { (byte)'^', (byte)'X', (byte)'A' }, 0, 3);
            }

            server.ProcessFile(archive);

            // The two-page PDF and the one-page image each become one printed PDF; sorting the
            // counts ignores which of them finished first.
            Assert.Equal(new[] { 1, 2 }, PrintedPages(2).OrderBy(p => p));
            // The spooled file is named after the full path the entry was extracted to, with '/'
            // turned into '_'; the archive unpacks into a temporary folder named after the
            // archive, so label.zpl comes from <temp>/<id>/label.zpl.
            string label = Path.Combine(Environment.GetEnvironmentVariable("WINSPOOL_DIR") ?? "/tmp/dorvazo/spool", printer, Path.Combine(Path.GetTempPath(), id, "label.zpl").Replace('/', '_'));
            Assert.Equal("^XA", File.ReadAllText(label));
            // The extraction folder must be gone once processing ends.
            Assert.False(Directory.Exists(Path.Combine(Path.GetTempPath(), id)));
            Assert.DoesNotContain(progress.Reports, r => r.StartsWith("Couldn't"));
        }

        [Fact]
        public void ArchiveWithAFolderPrintsTheLabelsInsideIt()
        {
            string id = Guid.NewGuid().ToString("N");
            string archive = Path.Combine(folder, id + ".evvito");
            using (ZipArchive zip = ZipFile.Open(archive, ZipArchiveMode.Create))
            {
                // The directory entry must not be treated as a file to print; the label inside it
                // keeps its subfolder in the spooled name.
                zip.CreateEntry("labels/");
                zip.CreateEntry("labels/label.zpl").Open().Write(new byte[] { (byte)'^', (byte)'X', (byte)'A' }, 0, 3);
            }

            server.ProcessFile(archive);

            string label = Path.Combine(Environment.GetEnvironmentVariable("WINSPOOL_DIR") ?? "/tmp/dorvazo/spool", printer, Path.Combine(Path.GetTempPath(), id, "labels", "label.zpl").Replace('/', '_'));
            Assert.Equal("^XA", File.ReadAllText(label));
            Assert.False(Directory.Exists(Path.Combine(Path.GetTempPath(), id)));
            Assert.Empty(progress.Reports.Where(r => r.StartsWith("Couldn't")));
        }

        [Fact]
        public void PdfIsPrintedInDocumentsOfAtMostTenPages()
        {
            server.ProcessFile(Pdf("ten.pdf", 10));
            Assert.Equal(new[] { 10 }, PrintedPages(1));
            server.ProcessFile(Pdf("eleven.pdf", 11));
            // Worked: ten pages print as one document of 10, and eleven split into 10 and 1. The
            // snapshot predates both calls, so three PDFs are awaited and the list is 10 from the
            // first file, then 10 and 1.
            Assert.Equal(new[] { 10, 10, 1 }, PrintedPages(3));
        }

        [Fact]
        public void ArchiveEntryOutsideItsFolderIsSkippedAndReported()
        {
            string name = Guid.NewGuid().ToString("N");
            string archive = Path.Combine(folder, name + ".evvito");
            // Unpacked into <temp>/<name>, this entry would land at <temp>/<name>.zpl, which must
            // not appear.
            using (ZipArchive zip = ZipFile.Open(archive, ZipArchiveMode.Create))
                zip.CreateEntry("../" + name + ".zpl");

            server.ProcessFile(archive);

            Assert.Contains(progress.Reports, r => r.StartsWith("Skipping entry ../" + name + ".zpl outside of"));
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), name + ".zpl")));
        }

        [Fact]
        public void FormatOtherThanZplOrEplIsReported()
        {
            string note = Path.Combine(folder, "note.txt");
            File.WriteAllText(note, "hello");

            server.ProcessFile(note);

            // A .txt file is neither ZPL nor EPL, so the last report names it as not loaded.
            Assert.Equal("Couldn't load file " + note, progress.Reports.Last());
        }
    }
}
