/*
 * Carries a refresh token with client credentials; with no constructor, all three start null.
 */
using PacmanAPI.Models.Common;

namespace PacmanAPI.Models.Authentication
{
    public class RefreshTokenRequestModel : IRequest
    {
        public string RefreshToken { get; set; }
        public string ClientName { get; set; }
        public string ClientSecret { get; set; }
    }
}
