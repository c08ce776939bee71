/*
 * Wraps one AddressModel with a ResponseResultModel, and the constructor creates both, so neither
 * is null unless a caller replaces it.
 */
using PacmanAPI.Models.Common;

namespace PacmanAPI.Models.Accounts.Address
{
    public class AddressResponseModel : IResponse
    {
        public AddressResponseModel()
        {
            ServiceResult = new ResponseResultModel();
            this.Address = new AddressModel();
        }

        public ResponseResultModel ServiceResult { get; set; }
        public AddressModel Address { get; set; }
    }
}
