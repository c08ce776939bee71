using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using DorvaZo.Models;
using DorvaZo.PrintClient;
using DorvaZo.Shared;
using DorvaZo.SpreadsheetUploader;


namespace DorvaZo.SpreadsheetTask
{
	/// <summary>
	/// Polls the spreadsheet directory and takes one file at a time: pre-checks it, moves it into
	/// the processed directory, then uploads and finishes it. Output, archive and error folders are
	/// optional subfolders of the watched directory.
	/// </summary>
	public class SpreadsheetDirWatcherTask
	{
		protected IPrintjobToPrinter printer; //dependency injection
		protected IProgress<string> progress;
		protected Settings sett;

		bool failedstate;
		int failedloopwait;

		protected static Logger logger = LogManager.GetCurrentClassLogger();


		public SpreadsheetDirWatcherTask(Settings _sett, IProgress<string> _progress)
		{
			sett = _sett;
			if (!sett.isPlausableSpreadsheetUploader())
				throw new ArgumentException("Need to fill the spreadsheet config details ");

			printer = new WindowsPrint();
			failedstate = false;

			// Back-off after a failed pass, in milliseconds; AdvanceFailedStateTime raises it from
			// 10 s to 20 s and nothing here lowers it again.
			failedloopwait = 10 * 1000;
			progress = _progress;
		}

		public async Task Start(CancellationToken ct)
		{
			logger.Info("Starting spreadsheet dirwatcher task.");
			while (true)
			{
				if (ct.IsCancellationRequested)
				{
					return;
				}

				// This blocks the thread rather than awaiting, but cancellation ends the wait at
				// once, so unticking does not hold the UI thread for the rest of the sleep.
				if (failedstate)
					ct.WaitHandle.WaitOne(failedloopwait);
				else ct.WaitHandle.WaitOne(5000);
				failedstate = false;

				// Only checked here, not in the constructor, so a relative path surfaces as an
				// exception out of Start instead of a config error.
				if (!Path.IsPathRooted(sett.SpreadsheetDirectory))
				{
					logger.Error("Spreadsheet Directory must be a fully qualified path");
					throw new Exception("Spreadsheet Directory must be a fully qualified path");
				}
				FileInfo[] fileList;
				// Keeps draining the directory without the 5 s pause until a listing comes back
				// empty; only fileList[0] is handled per pass, and a failure leaves the loop so
				// the back-off sleep comes first.
				do
				{
					if (ct.IsCancellationRequested)
						return;

					try
					{
						DirectoryInfo diSource = new DirectoryInfo(sett.SpreadsheetDirectory);
						// Zero-length files are left out, since they are never moved.
						fileList = diSource.GetFiles().Where(f => f.Length > 0).ToArray();
					}

					catch (Exception e)
					{
						logger.Error("Can't open input directory for reading, problem " + e.Message);
						throw new Exception("Can't open input directory for reading, problem " + e.Message);
					}

					if (fileList.Count() > 0)
					{
						var thisFile = fileList[0];
						string originalfilename = thisFile.Name;
						progress.Report("File found " + thisFile);
						logger.Debug("Starting file" + thisFile);
						// A new client and login happen for every file, so a login failure ends
						// the whole watcher instead of just skipping the file.
						var ch = new Evvito.API.Interface.Client.ClientHelper(sett.APIURL, "DorvaZo", new Guid());
						try
						{
							await ch.GetBearerToken(sett.Username, sett.Password);

						}
						catch (Exception e)
						{
							logger.Error(e, "Can't login to API using username and password");
							throw new Exception("Can't login using username and password");
						}

						// Zero-length files get no moves and no upload, so they stay in the
						// directory and are picked up once something is written to them.
						if (thisFile.Length > 0)
						{
							logger.Trace("Making output directories");

							string outputdir = null;
							string archivedir = null;
							string errordir = null;
							string FQProcessedPath;
							if (string.IsNullOrWhiteSpace(sett.SpreadsheetProcessedDirectory))
								throw new Exception("Must be a processed directory in Settings");
							// Joined with a literal backslash, so the setting must be a name
							// relative to the watched directory, e.g. "C:\\in" + "done" gives
							// "C:\\in\\done".
							FQProcessedPath = sett.SpreadsheetDirectory + "\\" + sett.SpreadsheetProcessedDirectory;

							if (!string.IsNullOrWhiteSpace(sett.SpreadsheetOutputDirectory))
								outputdir = sett.SpreadsheetDirectory + "\\" + sett.SpreadsheetOutputDirectory;

							if (!string.IsNullOrWhiteSpace(sett.SpreadsheetArchiveDirectory))
								archivedir = sett.SpreadsheetDirectory + "\\" + sett.SpreadsheetArchiveDirectory;
							if (!string.IsNullOrWhiteSpace(sett.SpreadsheetErrorDirectory))
								errordir = sett.SpreadsheetDirectory + "\\" + sett.SpreadsheetErrorDirectory;

							bool filerejected;

							try
							{
								DirectoryInfo pdirectory = new DirectoryInfo(FQProcessedPath);
								if (!pdirectory.Exists) pdirectory.Create();

								if (outputdir != null)
								{
									var ddirectory = new DirectoryInfo(outputdir);
									if (!ddirectory.Exists) ddirectory.Create();
								}
								if (archivedir != null)
								{
									var adirectory = new DirectoryInfo(archivedir);
									if (!adirectory.Exists) adirectory.Create();
								}

								if (errordir != null)
								{
									var edirectory = new DirectoryInfo(errordir);
									if (!edirectory.Exists) edirectory.Create();
								}

							}
							catch (Exception e)
							{
								logger.Error("Can't create directories for creating processed files " + e.Message);
								throw new Exception("Can't create directories for creating processed files " + e.Message);
							}
							//create some fully path filenames

							string outputfilename = null;
							string archivefilename = null;
							string errorfilename = null;

							if (archivedir != null)
								archivefilename = $"{archivedir}\\{DateTime.Now.ToString("yyyy-MM-dd-HHmmss")}_{thisFile.Name}";

							if (outputdir != null)
								outputfilename = string.Format("{0}\\PHO-{1}.csv", outputdir, DateTime.Now.ToString("yyyy-MM-dd-HHmmss"));

							if (errordir != null)
								errorfilename = string.Format("{0}\\PHO-Errors-{1}.csv", errordir, DateTime.Now.ToString("yyyy-MM-dd-HHmmss"));

							var su = new DorvaZo.SpreadsheetUploader.SpreadsheetUploader(ch.BearerToken.BearerToken,
								sett.Account, sett.WebsiteURL, sett.SpreadsheetConfigNumber, printer, sett.PrinterName, progress, true,
								archivefilename, outputfilename, errorfilename);

							try
							{
								logger.Debug("PreSendFile");

								// PreSendFile returning false marks the file as rejected: it is
								// still moved to processed but never uploaded.
								filerejected = !await su.PreSendFile(originalfilename);

							}
							catch (Exception e)
							{
								progress.Report("Problem: " + e.Message);
								failedstate = true;
								AdvanceFailedStateTime();
								// The file was not moved, so it is tried again after the back-off.
								break;
							}

							// The move has to come first so the next listing does not find the
							// file again; after MoveTo, thisFile.FullName points at the processed
							// copy, which is what gets uploaded. A file still being written or
							// locked is tried again after the back-off.
							try
							{
								thisFile.MoveTo(string.Format("{0}\\{1}_{2}", FQProcessedPath, DateTime.Now.ToString("yyyy-MM-dd-HHmmss"), thisFile.Name));
							}
							catch (Exception e)
							{
								progress.Report("Problem moving file: " + e.Message);
								failedstate = true;
								AdvanceFailedStateTime();
								break;
							}

							if (!filerejected)
							{
								logger.Trace("Begin send File To Server");

								try
								{
									await su.SendFileToServer(thisFile.FullName);
								}
								catch (Exception e)
								{
									progress.Report("Problem sending file: " + e.Message);
									failedstate = true;
									AdvanceFailedStateTime();
									// Rows may have reached the server already, so the file is not
									// sent again but put in the error directory for the user.
									if (errordir != null)
										thisFile.MoveTo(string.Format("{0}\\{1}", errordir, thisFile.Name));
									break;
								}

								logger.Trace("Begin Finish File");
								try
								{
									await su.Finish();
								}
								catch (Exception e)
								{
									progress.Report("Problem finishing file: " + e.Message);
									failedstate = true;
									AdvanceFailedStateTime();
									if (errordir != null)
										thisFile.MoveTo(string.Format("{0}\\{1}", errordir, thisFile.Name));
									break;
								}
								logger.Info("File processed " + thisFile);
								progress.Report("File processed " + thisFile);
							}

						}
					}


				} while (fileList.Count() > 0);


			}
		}
		protected void AdvanceFailedStateTime()
		{
			failedloopwait = 2 * 10 * 1000;
		}
	}

}
