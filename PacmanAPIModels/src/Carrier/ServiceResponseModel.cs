/*
 * Wraps one ServiceModel with a ResponseResultModel and creates both, so neither starts null and
 * the nested service starts with its own empty lists.
 */
using PacmanAPI.Models.Common;

namespace PacmanAPI.Models.Carrier
{
    public class ServiceResponseModel : IResponse
    {
        public ServiceResponseModel()
        {
            ServiceResult = new ResponseResultModel();
            Service = new ServiceModel();
        }

        public ResponseResultModel ServiceResult { get; set; }
        public ServiceModel Service { get; set; }
    }
}
