using System.Xml.Serialization;

namespace Evvito.API.Interface
{
    /// <summary>
    /// Service provider ID, service ID and service customer UID: together they identify a service.
    /// </summary>
    public class ServiceIdTriple
    {
        [XmlIgnore]
        public long EvvitoShipmentId { get; set; }
        public int ServiceProviderId { get; set; }
        public int ServiceId { get; set; }
        public int ServiceCustomerUID { get; set; }
    }
}
