/*
 * Lets other processes of the same Windows user hand files over for printing through a named pipe.
 * The client writes a file path as one line. The server accepts one connection at a time and
 * passes that line to ProcessFile, which picks a print path by extension. An .evvito file is a zip
 * that is unpacked into a temp folder, and each file in it is printed the same way: PDFs through
 * Spire.Pdf, images through GDI, anything else raw through WindowsPrint.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;
using DorvaZo.Shared;
using DorvaZo.PrintClient;
using PrintServer.Models;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO.Pipes;
using Spire.Pdf;
using Spire.Pdf.Graphics;
using Spire.Pdf.Widget;
using DorvaZo.Models;

namespace DorvaZo.PrintGadgetReplacement
{
	/// <summary>
	/// Server and client must derive the same name, so both take it from here.
	/// </summary>
	public static class PipeNameGenerator
	{
		public static string GetPipeName()
		{
			// The domain and user name are joined into the name, so each user gets a separate
			// pipe; e.g. user "bob" in domain "CORP" gives "evvitoprintCORP-bob".
			return "evvitoprint" + Environment.UserDomainName + "-" + Environment.UserName;
		}
		public static string GetPipeNameWithPath()
		{
			return @"\\.\pipe\" + GetPipeName();
		}
	}

    public class PrintGadgetClient
    {
		protected NamedPipeClientStream pipeClient;
		
		/// <summary>
		/// Returns true with pipeClient connected for writing. Returns false, with pipeClient null,
		/// when nothing is found at the pipe path or the connection fails within five seconds.
		/// PrintFile needs a prior true result.
		/// </summary>
		public bool GetPipe()
		{
			pipeClient = null;
			if (!File.Exists(PipeNameGenerator.GetPipeNameWithPath())) return false;

			try
			{
				pipeClient = new NamedPipeClientStream(".", PipeNameGenerator.GetPipeName(), PipeDirection.Out);
				pipeClient.Connect(5000); //five seconds to connect
				return true;
			}
			catch (Exception) { pipeClient = null; };

			return false;
		}
		public void PrintFile(string Filename)
		{
			// The server reads only the first line of each connection, so one file is sent per
			// connection.
			var sw = new StreamWriter(pipeClient);
			sw.WriteLine(Filename);
			sw.Flush();
		}
    }

	public class PrintGadgetServer {
		private IProgress<string> _progress;

		public PrintGadgetServer(IProgress<string> _progress)
		{
			this._progress = _progress;
		}
		/// <summary>
		/// Starts the pipe loop on the thread pool without waiting for it; cancellation ends it
		/// quietly, and any other exception is only reported through progress.
		/// </summary>
		public void StartPipeTask(CancellationToken ct)
		{

			Task.Run(async () => {
				try
				{
					await PipeTask(ct);
				}
				catch(OperationCanceledException)
				{
					//finished
					return;
				}
				catch (Exception e)
				{
					_progress.Report("Print Client stopped unexpectedly because: " + e.Message);
					return;
				}
				_progress.Report("Print Client stopped unexpectedly");
			} );
		}


		public async Task PipeTask(CancellationToken ct)
		{
			while (true) {


				if (ct.IsCancellationRequested)
					throw new OperationCanceledException(ct);

				// A new single-use pipe instance per message. Cancellation also ends the wait
				// for a connection.
				using (NamedPipeServerStream pipeServer = new NamedPipeServerStream(PipeNameGenerator.GetPipeName(), PipeDirection.In))
				{
					// Throws OperationCanceledException if ct is cancelled during the wait, which
					// StartPipeTask treats as a normal stop.
					await pipeServer.WaitForConnectionAsync(ct);

					try {
						using (StreamReader sr = new StreamReader(pipeServer))
						{
							//We're just going to accept one message
							string filename =  await sr.ReadLineAsync();
							// A client that disconnects without writing gives a null line, which
							// is ignored.
							if (!string.IsNullOrWhiteSpace(filename)) {
								ProcessFile(filename);
							}
						}
					}
					catch (IOException) 
					{
						_progress.Report("Problem receiving filename");
					}
				}
			}
		}

		public void ProcessFile(string filename)
		{
			try
			{
				// Settings are loaded for every file, so a changed printer name applies from the
				// next file on.
				var setts = new Settings();
				setts.Load();
				if (filename.EndsWith(".evvito", StringComparison.OrdinalIgnoreCase))
				{
					string name = Path.GetFileName(filename);

					// Strips the ".evvito" extension, e.g. "job1.evvito" gives "job1".
					string extractPath = Path.Combine(Path.GetTempPath(), name.Substring(0, name.Length - ".evvito".Length));
					// A folder left from an earlier job of the same name has its files deleted, so
					// extraction does not collide with them; its subfolders are kept.
					if (!Directory.Exists(extractPath))
					{
						Directory.CreateDirectory(extractPath);
					}
					else
					{
						foreach (string file in Directory.GetFiles(extractPath, "*", SearchOption.AllDirectories))
						{
							File.Delete(file);
						}
					}

					// The trailing separator makes the prefix test exact: with root C:\Temp\job1\,
					// an entry resolving to C:\Temp\job10\a.pdf fails, as does one that climbs out
					// with ..\.
					string extractRoot = Path.GetFullPath(extractPath);
					if (!extractRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
						extractRoot += Path.DirectorySeparatorChar;

					using (ZipArchive archive = System.IO.Compression.ZipFile.OpenRead(filename))
					{
						foreach (ZipArchiveEntry entry in archive.Entries)
						{
							string destination = Path.GetFullPath(Path.Combine(extractRoot, entry.FullName));
							if (!destination.StartsWith(extractRoot, StringComparison.OrdinalIgnoreCase))
							{
								_progress.Report("Skipping entry " + entry.FullName + " outside of " + extractPath);
								continue;
							}
							// Folder entries only make their folder; files get theirs made first.
							Directory.CreateDirectory(Path.GetDirectoryName(destination));
							// An extraction that throws, e.g. for two entries with the same path,
							// goes to the outer catch, and nothing from the archive is printed.
							if (entry.Name.Length > 0)
								entry.ExtractToFile(destination);
						}
					}


					//printing


					foreach (string file in Directory.GetFiles(extractPath, "*", SearchOption.AllDirectories))
					{
						try
						{
							if (file.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
							{
								try
								{
									PdfDocument doc = new PdfDocument();
									doc.LoadFromFile(file);
									// Chunks are printed as separate jobs and closed one by one,
									// and the source document is closed after them.
									if (doc.Pages.Count > 10) //limit to ten pages, if there are more, divide into chunks
									{
										var pdfs = SplitPDFs(doc);
										foreach (var pdf in pdfs)
										{
											PdfPrint(pdf, setts.PrinterName);
											pdf.Close();
										}
									}
									else
									{
										PdfPrint(doc, setts.PrinterName);
									}
									doc.Close();
								}
								catch (Exception) {
									System.Console.Error.WriteLine("failed to print pdf " + file);
									_progress.Report("failed to print pdf " + file);
								}
							}
							else if (file.EndsWith(".png", StringComparison.OrdinalIgnoreCase) || file.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) || file.EndsWith(".gif", StringComparison.OrdinalIgnoreCase))
							{
								PrintImage(file, setts.PrinterName); //use the GDI to print, used to use raw data to GDI, but it would not rotate properly
							}
							else
							{
								// Raw printing accepts only .zpl or .epl extensions; any other
								// extension throws, and the catch below reports it.
								PrintFile(file, setts.PrinterName);
							}
						}
						catch (Exception e)
						{
							_progress.Report("Couldn't load file " + file + " Because " + e.ToString());
						}

					}
					// Top-level files are deleted first, then the recursive delete removes the
					// folder and whatever is left in it.
					try {
						foreach (string file in Directory.GetFiles(extractPath))
						{
							File.Delete(file);
						}
						Directory.Delete(extractPath, true);
					}
					catch (Exception e) {
						_progress.Report("Couldn't delete Because " + e.ToString());
					}
				}
				else if (filename.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
				{
					try
					{
						PdfDocument doc = new PdfDocument();
						doc.LoadFromFile(filename);
						if (doc.Pages.Count > 10) //limit to ten pages, if there are more, divide into chunks
						{
							var pdfs = SplitPDFs(doc);
							foreach (var pdf in pdfs) {
								PdfPrint(pdf, setts.PrinterName);
								pdf.Close();
							}
						}
						else
						{
							PdfPrint(doc, setts.PrinterName);
						}
						doc.Close();
						
					}
					catch (Exception)
					{
						_progress.Report("failed to print pdf " + filename);
						return;
					}
				}
				else if (filename.EndsWith(".png", StringComparison.OrdinalIgnoreCase) || filename.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) || filename.EndsWith(".gif", StringComparison.OrdinalIgnoreCase))
				{
					PrintImage(filename, setts.PrinterName); //use the GDI to print, used to use raw data to GDI, but it would not rotate properly
				}
				else
				{
					PrintFile(filename, setts.PrinterName);
				}
			}
			catch (Exception)
			{
				_progress.Report("Couldn't load file " + filename);
			}
		}

		/// <summary>
		/// Format is the text after the last dot in the whole path, e.g. C:\labels\a.zpl gives
		/// "zpl". A name with no dot inside a dotted folder, such as C:\v1.2\label, gives
		/// "2\label", which WindowsPrint refuses.
		/// </summary>
		public void PrintFile(string filename, string PrinterName)
		{
		
			string file_content = "";
			string[] parts = filename.Split('.');
			try
			{
				file_content = Convert.ToBase64String(System.IO.File.ReadAllBytes(filename));
			}
			catch (Exception)
			{
				_progress.Report("Couldn't load file " + filename);
				return;
			}

			var printer = new WindowsPrint();
			var pjob = new PrintJob();
			pjob.Name = filename;
			pjob.RawPrintData = file_content;
			pjob.SubmittedTime = DateTime.Now;

			pjob.Format = parts[parts.Length - 1];
			_progress.Report("Printing file " + filename);
			printer.PrintAJob(pjob, PrinterName);
		}
		/// <summary>
		/// Copies the pages in order into new documents of at most ten pages. currentTotal starts
		/// at 1, so after ten inserts it is 11 and a new document begins; e.g. 23 pages give 10, 10
		/// and 3. The caller closes each one.
		/// </summary>
		private static List<PdfDocument> SplitPDFs(PdfDocument LargePDF)
		{
			const int PAGE_THRESHOLD = 10;
			var currentTotal = 1;
			var docNumber = 0;
			List<PdfDocument> pdfs = new List<PdfDocument>() { new PdfDocument() };

			for (var pageCounter = 0; pageCounter < LargePDF.Pages.Count; pageCounter++)
			{
				if (currentTotal > PAGE_THRESHOLD) {
					pdfs.Add(new PdfDocument());
					currentTotal = 1;
					docNumber++;
				}

				pdfs[docNumber].InsertPage(LargePDF, pageCounter);
				currentTotal++;
			}
			return pdfs;
		}

		private void PrintImage(string filename, string PrinterName)
		{
			var pdprint = new System.Drawing.Printing.PrintDocument();
			pdprint.PrinterSettings.PrinterName = PrinterName;
			pdprint.PrintPage += delegate (object sender, PrintPageEventArgs args)
			{
				// Wider images are turned a quarter turn so their long side is vertical, then
				// stretched over the full page bounds. HasMorePages is never set, so one page
				// prints.
				Image i = Image.FromFile(filename);
				if (i.Width > i.Height) {
					i.RotateFlip(RotateFlipType.Rotate90FlipNone); //swap width and height
				}
				args.Graphics.DrawImage(i, args.PageBounds);
				i.Dispose();
				
			};
			pdprint.Print();
			pdprint.Dispose();
		}

		private static void PdfPrint(PdfDocument Doc, string Printer_name)
		{

			// Prints every page, scaled to fit the printer's page.
			Doc.PrintFromPage = 1;
			Doc.PrintToPage = Doc.Pages.Count;
			Doc.PrinterName = Printer_name;
			Doc.PageScaling = PdfPrintPageScaling.FitSize;
			Doc.PrintDocument.Print();

		}


	}
}
