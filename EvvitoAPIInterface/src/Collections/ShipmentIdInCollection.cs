/*
 * Join row linking a shipment id to a collection, keyed on CollectionId then EvvitoShipmentId.
 * Only the shipment id reaches XML, as element text, so CollectionId must be refilled after
 * reading, as Collection.PopulateIds does.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace Evvito.API.Interface.Collections
{
    public class ShipmentIdInCollection
    {
        [Key]
        [Column(Order = 1)]
        [ForeignKey("shipment")]
        [XmlText]
		public long EvvitoShipmentId { get; set; }
        
        [XmlIgnore]
        [Key]
        [Column(Order = 0)]
        [ForeignKey("owner")]
        [Required]
        public long CollectionId { get; set; }

        [XmlIgnore]
        public virtual Shipment shipment { get; set; }

        [XmlIgnore]
        public virtual Collection owner { get; set; }
    }
}
