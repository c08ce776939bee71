using System.Collections.Generic;
using System.Xml.Serialization;

namespace Evvito.API.Interface
{
    /// <summary>
    /// One package of a shipment. The keys are kept out of XML and come from
    /// Shipment.FixEvvitoShipmentIds.
    /// </summary>
    public class Package
    {
        [XmlIgnore]
        public long EvvitoShipmentId { get; set; }
        [XmlIgnore]
        public int Order { get; set; }
        public PackageShippingInfo PackageShippingInfo { get; set; }
        public PackageCustomsDeclaration PackageCustomsDeclaration { get; set; }
        public List<ItemLevelDeclaration> ItemLevelDeclarations { get; set; }
    }

    /// <summary>
    /// Shipping information of one package, with its labels.
    /// </summary>
    public class PackageShippingInfo
    {
        [XmlIgnore]
        public long EvvitoShipmentId { get; set; }
        [XmlIgnore]
        public int Order { get; set; }
        [XmlArrayItem("Label")]
        public List<ShipmentLabel> Labels { get; set; }
    }

    /// <summary>
    /// Customs declaration of one package.
    /// </summary>
    public class PackageCustomsDeclaration
    {
        [XmlIgnore]
        public int Order { get; set; }
    }

    /// <summary>
    /// Customs declaration of one item in a package.
    /// </summary>
    public class ItemLevelDeclaration
    {
        [XmlIgnore]
        public long EvvitoShipmentId { get; set; }
        [XmlIgnore]
        public int Order { get; set; }
        [XmlIgnore]
        public int ItemLevelDeclarationOrder { get; set; }
    }
}
