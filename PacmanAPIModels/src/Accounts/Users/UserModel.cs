/*
 * Describes one user by username and name, both starting empty; UserResponseModel returns a list
 * of these.
 */
using PacmanAPI.Models.Common;

namespace PacmanAPI.Models.Accounts.Users
{
    public class UserModel : IRequest
    {
        public UserModel()
        {
            Username = string.Empty;
            Name = string.Empty;
        }

        public string Username { get; set; }
        public string Name { get; set; }
    }
}
