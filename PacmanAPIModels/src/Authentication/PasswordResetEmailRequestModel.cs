/*
 * Carries what a password reset email needs: the user, the sender address and name, and the link.
 * The constructor sets the sender fields and the link to empty but leaves Username null.
 */
using PacmanAPI.Models.Common;

namespace PacmanAPI.Models.Authentication
{
    public class PasswordResetEmailRequestModel : IRequest
    {
        public PasswordResetEmailRequestModel()
        {
            FromAddress = string.Empty;
            FromName = string.Empty;
            EmailLink = string.Empty;
        }

        public string Username { get; set; }
        public string FromAddress { get; set; }
        public string FromName { get; set; }
        public string EmailLink { get; set; }
    }
}
