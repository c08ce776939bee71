using Evvito.API.Interface.Client;
using System;
using System.IO;
using System.Reactive.Linq;
using DorvaZo.Models;

namespace DorvaZo.PrintClient
{
	public static class PrintJobObservable
	{
		public class PrintJobEvent
		{
			public string Type { get; set; }
			public string Data { get; set; }
		}
		/// <summary>
		/// Each subscription waits one second, up to four attempts on errors, and starts again
		/// after it completes. Because disconnects are sent as OnCompleted, they repeat without
		/// limit.
		/// </summary>
		public static IObservable<PrintJobEvent> GetPrintJobsAsObservableWithRetries(ClientHelper apich, PrintServer.Client.ClientHelper psch, Settings sett)
		{
			var GetPrintJobsObservable = GetPrintJobsAsObservable(apich, psch, sett);

			return Observable
                .Defer(() => {
					return GetPrintJobsObservable.DelaySubscription(TimeSpan.FromSeconds(1));
				})
				.Retry(4) //retry the observable
			.Repeat();
		}

		public static IObservable<PrintJobEvent> GetPrintJobsAsObservable(ClientHelper apich, PrintServer.Client.ClientHelper psch, Settings sett)
		{
			return Observable.Create<PrintJobEvent>(
				async (observer, cancellationtoken) => {
					//get the pushdata stream
					var stream = await psch.hc.GetStreamAsync("NewJobPush/" + sett.Account + "/" + sett.PrinterQueueNumber);
					// Disposing the subscription closes the stream, which ends the read below.
					cancellationtoken.Register(() => stream.Close());

					// One reader takes the initial response and every line after it, so lines that
					// arrive together with the first are not lost.
					using (StreamReader reader = new StreamReader(stream))
					{
						await reader.ReadLineAsync();//initial response
						while (true)
						{
							// EndOfStream can block on a network stream until data arrives or the
							// connection closes.
							if (reader.EndOfStream) {
								observer.OnCompleted();
								return;
							}

							string line;
							try
							{
								line = await reader.ReadLineAsync();
							}
							catch (Exception)
							{
								observer.OnCompleted();
								return;
							}

							observer.OnNext(new PrintJobEvent() { Type = "NewPrintJob", Data = line });
						}
					}

				});
		}
	}
}
