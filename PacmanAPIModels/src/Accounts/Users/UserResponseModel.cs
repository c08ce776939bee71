/*
 * Returns a list of UserModel entries with a result; both are created in the constructor, so the
 * list starts empty, not null.
 */
using PacmanAPI.Models.Common;
using System.Collections.Generic;

namespace PacmanAPI.Models.Accounts.Users
{
    public class UserResponseModel : IResponse
    {
        public UserResponseModel()
        {
            ServiceResult = new ResponseResultModel();
            this.Users = new List<UserModel>();
        }

        public ResponseResultModel ServiceResult { get; set; }
        public List<UserModel> Users { get; set; }
    }
}
