/*
 * Wraps one CustomerModel with a ResponseResultModel, and creates both in the constructor so
 * neither starts null.
 */
using PacmanAPI.Models.Common;

namespace PacmanAPI.Models.Accounts.Customer
{
    public class CustomerResponseModel : IResponse
    {
        public CustomerResponseModel()
        {
            ServiceResult = new ResponseResultModel();
            Customer = new CustomerModel();
        }

        public ResponseResultModel ServiceResult { get; set; }
        public CustomerModel Customer { get; set; }
    }
}
