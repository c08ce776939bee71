/*
 * Carries user and client credentials for a token request; it has no constructor, so every field
 * starts null.
 */
using PacmanAPI.Models.Common;

namespace PacmanAPI.Models.Authentication
{
    public class GetTokenRequestModel : IRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string ClientName { get; set; }
        public string ClientSecret { get; set; }
    }
}
