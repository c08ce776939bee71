namespace Evvito.API.Interface.Client
{
    using System;
    using System.Net.Http;
    using System.Threading.Tasks;
    using System.Web.Http;
    using PacmanAPI.Models.Authentication;

    /// <summary>
    /// Logs in to the API and keeps the bearer token it hands out.
    /// </summary>
    public class ClientHelper
    {
        protected HttpClient hc;
        protected string ClientName;
        protected Guid ClientSecret;

        /// <summary>
        /// Empty until GetBearerToken succeeds, so IsValid() is false before login.
        /// </summary>
        public APIToken BearerToken { get; set; }

        public ClientHelper(string APIURL, string ClientName, Guid ClientSecret)
        {
            // The trailing slash keeps the last part of APIURL when relative paths are joined on.
            hc = new HttpClient() { BaseAddress = new Uri(APIURL.TrimEnd('/') + "/") };
            this.ClientName = ClientName;
            this.ClientSecret = ClientSecret;
            BearerToken = new APIToken();
        }

        /// <summary>
        /// A refused login throws WebAPIException carrying the server's HttpError.
        /// </summary>
        public async Task GetBearerToken(string Username, string Password)
        {
            var request = new GetTokenRequestModel()
            {
                Username = Username,
                Password = Password,
                ClientName = ClientName,
                ClientSecret = ClientSecret.ToString()
            };
            HttpResponseMessage response = await hc.PostAsJsonAsync("Authentication/GetToken", request);
            if (!response.IsSuccessStatusCode)
            {
                throw new WebAPIException(await response.Content.ReadAsAsync<HttpError>());
            }
            TokenResponseModel token = await response.Content.ReadAsAsync<TokenResponseModel>();
            BearerToken = new APIToken()
            {
                BearerToken = token.AccessToken,
                TokenExpiryTime = DateTime.UtcNow.AddSeconds(token.ExpiresIn),
                refreshToken = token.RefreshToken
            };
        }
    }
}
