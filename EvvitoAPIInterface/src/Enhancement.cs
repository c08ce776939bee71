using System.Xml.Serialization;

namespace Evvito.API.Interface
{
    /// <summary>
    /// An enhancement selected for a shipment.
    /// </summary>
    public class Enhancement
    {
        [XmlIgnore]
        public long EvvitoShipmentId { get; set; }
    }
}
