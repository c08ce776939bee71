/*
 * Holds the tokens and expiry returned for a token request; with no constructor, ServiceResult
 * starts null and ExpiresIn starts at 0.
 */
using PacmanAPI.Models.Common;

namespace PacmanAPI.Models.Authentication
{
    public class TokenResponseModel : IResponse
    {
        public ResponseResultModel ServiceResult { get; set; }
        public string AccessToken { get; set; }
        public long ExpiresIn { get; set; }
        public string IdentityToken { get; set; }
        public string RefreshToken { get; set; }
        public string TokenType { get; set; }
    }
}
