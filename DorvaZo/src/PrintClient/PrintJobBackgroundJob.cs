using Evvito.API.Interface.Client;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using DorvaZo.Models;
using DorvaZo.Shared;

namespace DorvaZo.PrintClient
{
	public static class PrintJobBackgroundJob
	{
		//this is a background task, like a while Thread, string args.
		public async static Task PrintJobWatcher(Settings sett, IProgress<string> progress, CancellationToken ct)
		{
			if (!sett.isPlausablePrintServer())
				throw new ArgumentException("Need to fill the login details to use Printing Service ");

			ClientHelper apich = new ClientHelper(sett.APIURL, "Print Server Client", new Guid());
			PrintServer.Client.ClientHelper psch = new PrintServer.Client.ClientHelper(sett.PrintServerURL, "Print Server Client");

			while (true)
			{
				ct.ThrowIfCancellationRequested();
				//login to api
				if (!apich.BearerToken.IsValid())
				{
					try
					{
						await apich.GetBearerToken(sett.Username, sett.Password);
						psch.BearerToken = apich.BearerToken;
					}
					catch (Exception)
					{
						// The original error is dropped; any login failure ends the watcher.
						throw new Exception("Couldn't log in");
					}
				}


				//get push is here
				var stream = await psch.hc.GetStreamAsync("NewJobPush/" + sett.Account + "/" + sett.PrinterQueueNumber);


				//anticipate server disconnect
				stream.ReadTimeout = 1000;
				StreamReader sr;
				try
				{
					sr = new StreamReader(stream);
					await sr.ReadLineAsync();//initial response
				}
				catch (Exception)
				{
					progress.Report("Server disconnected, cannot connect");
					// Fails only if the first line cannot be read; break leaves the outer loop, so
					// the watcher ends instead of retrying.
					break;
				}
			

				progress.Report("Print Server connected");
				// Registered once per connection and released when it is dropped.
				CancellationTokenRegistration closer = ct.Register( () => {
					stream.Close();
				});
				while (true)
				{

					ct.ThrowIfCancellationRequested();
					try
					{
						// A null line means the server closed the stream, which is a disconnect.
						if (await sr.ReadLineAsync() == null)
							throw new EndOfStreamException();
						progress.Report("Got Print Job");
						await ProcessPrintJobs(apich, psch, sett.Account, sett.PrinterQueueNumber, sett.PrinterName);
					}
					catch (Exception)
					{
						// A disconnect caused by cancellation closing the stream is rethrown as a
						// cancellation and not treated as a reconnect.
						ct.ThrowIfCancellationRequested();
						//we couldn't connect to the server
						progress.Report("Server disconnected, reconnecting");
						closer.Dispose();
						sr.Dispose();
						break;
					}
				}
			}
		}

		//upon recieving a new print job
		private static async Task ProcessPrintJobs(ClientHelper apich, PrintServer.Client.ClientHelper psch
			, string Account, int QueueId, string PrinterName)
		{
			WindowsPrint printer = new WindowsPrint();

			PrintServer.Models.PrintJob current = null;
			do
			{
				// A null job means the queue is empty; one notification can print several jobs.
				current = await psch.GetPrintJob(Account, QueueId);
				if (current != null)
				{
					printer.PrintAJob(current, PrinterName);
				}
			} while (current != null); //keep going until no new prints.
		}
	}
}
