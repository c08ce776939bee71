/*
 * Returns a list of setting strings with a result, both created in the constructor; with
 * XmlSerializer each string is written as a Setting element.
 */
using PacmanAPI.Models.Common;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PacmanAPI.Models.Carrier
{
    public class ServiceProviderSettingsResponseModel : IResponse
    {
        public ServiceProviderSettingsResponseModel()
        {
            ServiceResult = new ResponseResultModel();
            Settings = new List<string>();
        }

        public ResponseResultModel ServiceResult { get; set; }

        [XmlArrayItem(ElementName = "Setting")]
        public List<string> Settings { get; set; }
    }
}
