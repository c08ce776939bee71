/*
 * Carries the name, username and password used to create a user, and all three start empty rather
 * than null.
 */
using PacmanAPI.Models.Common;

namespace PacmanAPI.Models.Accounts.Users
{
    public class NewUserRequestModel : IRequest
    {
        public NewUserRequestModel()
        {
            Name = string.Empty;
            Username = string.Empty;
            Password = string.Empty;
        }

        public string Username { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
    }
}
