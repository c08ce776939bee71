/*
 * Links one shipment to a shipment list as a row keyed by list ID and then shipment ID, so a
 * shipment can appear at most once in a given list; in XML each entry is just the shipment ID
 * written as element text.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace Evvito.API.Interface.ShipmentList
{
    public class EvvitoShipmentIdInShipmentList
    {
        [XmlIgnore]
        [Key]
        [Column(Order = 0)]
        [ForeignKey("owner")]
        [Required]
        public long ShipmentListId { get; set; }

        [Key]
        [Column(Order = 1)]
        [ForeignKey("shipment")]
        [XmlText]
        public long EvvitoShipmentId { get; set; }

        /// <summary>
        /// Order is not part of the key and is kept out of XML.
        /// </summary>
        [XmlIgnore]
        public int Order { get; set; }
        [XmlIgnore]
        public virtual ShipmentList owner { get; set; }
        [XmlIgnore]
        public virtual Shipment shipment { get; set; }
    }
}
