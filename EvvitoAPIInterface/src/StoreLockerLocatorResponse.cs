/*
 * Carries the result of a store or locker search: the locations found and any warnings from
 * service providers.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Evvito.API.Interface.ResponseObject;

namespace Evvito.API.Interface
{
    /// <summary>
    /// Response object.  This response has the locations and opening hours of selected providers.
    /// </summary>
    [XmlRoot("StoreLockerLocatorResponse", Namespace = "http://api.evvito.net/schemas/api/evvito-api-v0.4.xsd")]
    public class StoreLockerLocatorResponse
    {
        /// <summary>
        /// Each location is written as a StoreLockerLocation element inside the list element.
        /// </summary>
        [XmlArrayItem(ElementName = "StoreLockerLocation")]
        public List<StoreLockerLocator> StoreLockerLocatorList { get; set; }
        public List<ServiceProviderWarning> ServiceProviderWarnings { get; set; }
        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them directly.
        /// </summary>
        public StoreLockerLocatorResponse()
        {
            StoreLockerLocatorList = new List<StoreLockerLocator>();
            ServiceProviderWarnings = new List<ServiceProviderWarning>();
        }
    }
}
