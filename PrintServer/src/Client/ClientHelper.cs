using Evvito.API.Interface.Client;
using PrintServer.Models;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace PrintServer.Client
{
    /// <summary>
    /// Talks to the print server with the API's bearer token.
    /// </summary>
    public class ClientHelper
    {
        /// <summary>
        /// Built on WebRequestHandler: under Mono only its response stream accepts a ReadTimeout.
        /// </summary>
        public HttpClient hc;
        private APIToken bearerToken;

        public ClientHelper(string PrintServerURL, string ClientName)
        {
            hc = new HttpClient(new WebRequestHandler()) { BaseAddress = new Uri(PrintServerURL.TrimEnd('/') + "/") };
        }

        /// <summary>
        /// Setting the token puts it on every later request as the Bearer authorization header.
        /// </summary>
        public APIToken BearerToken
        {
            get { return bearerToken; }
            set
            {
                bearerToken = value;
                hc.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", value.BearerToken);
            }
        }

        /// <summary>
        /// The next job of the queue, or null when the server has none (204 No Content).
        /// </summary>
        public async Task<PrintJob> GetPrintJob(string Account, int QueueId)
        {
            HttpResponseMessage response = await hc.GetAsync("PrintJob/" + Account + "/" + QueueId);
            response.EnsureSuccessStatusCode();
            if (response.StatusCode == HttpStatusCode.NoContent)
                return null;
            return await response.Content.ReadAsAsync<PrintJob>();
        }
    }
}
