using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace Evvito.API.Interface
{
    /// <summary>
    /// The composite key (shipment ID, Order) is ordered by Column(Order). The key fields and owner
    /// are excluded from XML, so a deserialized label has no key until FixEvvitoShipmentIds runs
    /// on its shipment.
    /// </summary>
    [XmlRoot("Label", Namespace = "http://api.evvito.net/schemas/api/evvito-api-v0.4.xsd")]
    public class ShipmentLabel : Label
    {
        [Key]
        [Column(Order = 0)]
        [XmlIgnore]
        [ForeignKey("owner")]
        public long EvvitoShipmentId { get; set; }
        [Key]
        [Column(Order = 1)]
        [XmlIgnore]
        public int Order { get; set; }
        [XmlIgnore]
        public virtual ShippingInfo owner { get; set; }
    }
}
