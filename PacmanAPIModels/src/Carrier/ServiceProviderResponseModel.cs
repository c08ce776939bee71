/*
 * Returns a list of carrier providers, each an id and a name, with a result, and both are created
 * in the constructor. With XmlSerializer, each list entry is written as a Provider element rather
 * than ServiceProviderModel.
 */
using PacmanAPI.Models.Common;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PacmanAPI.Models.Carrier
{
    public class ServiceProviderResponseModel : IResponse
    {
        public ServiceProviderResponseModel()
        {
            ServiceResult = new ResponseResultModel();
            Providers = new List<ServiceProviderModel>();
        }

        public ResponseResultModel ServiceResult { get; set; }

        [XmlArrayItem(ElementName = "Provider")]
        public List<ServiceProviderModel> Providers { get; set; }

    }

    public class ServiceProviderModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
