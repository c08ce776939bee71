/*
 * Pulls print jobs one at a time from the print server, using the account and queue ids from the
 * application settings, and prints each raw on the given Windows printer until the server stops
 * answering with success.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Formatting;

using System.Threading.Tasks;
using DorvaZo.PrintClient;
using Evvito.API.Interface.Client;
using System.Configuration;

namespace DorvaZo.PrintClient
{
	internal static class ProcessPrintJob
	{
		private static async Task ProcessPrintJobs(ClientHelper apich, PrintServer.Client.ClientHelper psch, string PrinterName)
		{
			{

				HttpResponseMessage response;
				// Any non-success status, such as an empty queue, ends the loop.
				do
				{
					 response = await psch.hc.GetAsync("PrintJob/" + ConfigurationManager.AppSettings["AccountId"] + "/" + ConfigurationManager.AppSettings["QueueId"]);
					if (response.IsSuccessStatusCode)
					{
						var rdata = await response.Content.ReadAsAsync<PrintServer.Models.PrintJob>();
						System.Console.Write("New Printjob\n");
						WindowsPrint printer = new WindowsPrint();

						printer.PrintAJob(rdata, PrinterName);
					}
				} while ( response.IsSuccessStatusCode );

			}
		}
	}

}
