/*
 * Carries the username, password and token used to complete a password reset, each starting as an
 * empty string rather than null.
 */
using PacmanAPI.Models.Common;

namespace PacmanAPI.Models.Authentication
{
    public class PasswordResetConfirmRequestModel : IRequest
    {
        public PasswordResetConfirmRequestModel()
        {
            Username = string.Empty;
            Password = string.Empty;
            Token = string.Empty;
        }

        public string Username { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
    }
}
