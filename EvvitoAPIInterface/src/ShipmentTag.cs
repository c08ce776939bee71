using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace Evvito.API.Interface
{
    /// <summary>
    /// A tag attached to a shipment
    /// </summary>
    public class ShipmentTag
    {
        [XmlIgnore]
        public virtual Shipment owner { get; set; }

        /// <summary>
        /// Key is (shipment ID, tag text), so the same tag appears at most once per shipment in the
        /// store. The ID is kept out of XML and comes from FixEvvitoShipmentIds.
        /// </summary>
        [XmlIgnore]
        [Key]
        [Column(Order = 0)]
        [ForeignKey("owner")]
        public Int64 EvvitoShipmentId { get; set; }

        /// <summary>
        /// XmlText makes the tag the element's text content rather than a child element.
        /// </summary>
        [Key]
        [Column(Order = 1)]
        [XmlText]
        public string Tag { get; set; }
    }
}
