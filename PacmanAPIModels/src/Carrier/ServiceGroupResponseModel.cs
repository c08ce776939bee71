/*
 * Returns one service, a ranked list of shippable services and a list of attributes, together with
 * a result. Only ServiceResult is created, so Service and both lists start null until they are
 * set.
 */
using PacmanAPI.Models.Common;
using System.Collections.Generic;

namespace PacmanAPI.Models.Carrier
{
    public class ServiceGroupResponseModel : IResponse
    {
        public ServiceGroupResponseModel()
        {
            ServiceResult = new ResponseResultModel();
        }

        public ResponseResultModel ServiceResult { get; set; }
        public ServiceModel Service { get; set; }
        public List<AvailableServices> ShippableServices { get; set; }
        public List<string> Attributes { get; set; }
    }

    public class AvailableServices
    {
        public int Rank { get; set; }
        public ServiceModel Service { get; set; }
    }
}
