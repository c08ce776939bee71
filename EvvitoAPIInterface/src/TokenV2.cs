/*
 * Carries an access token, a refresh token and an expiry value.
 */
namespace Evvito.API.Interface
{
    public class TokenV2
    {
        public string refreshToken { get; set; }
        public string access_token { get; set; }
        public long expiresIn { get; set; }
    }
}
