using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Xml.Serialization;

namespace Evvito.API.Interface
{
    /// <summary>
    /// Shipment object. Represents a shipment (of one or more packages) to be collected from a particular address and delivered to another address
    /// </summary>
	[XmlRoot("Shipment", Namespace="http://api.evvito.net/schemas/api/evvito-api-v0.4.xsd")]
	public class Shipment
	{

        /// <summary>
        /// Account identifying string. Can be used to identify which customer this is for.
        /// </summary>
        [Required]
        [MaxLength(20)]
        public string Account {get;set; }
        /// <summary>
        /// Bundle containing service provider ID, service ID and service customer UID; all needed to identify a service (used in pricing API calls and shipping the shipment)
        /// </summary>
        public ServiceIdTriple ServiceInfo { get; set; }
        /// <summary>
        /// Unique EvviTo identifier for this shipment. Can be used to track shipments, 
        /// and to refer to the shipment in any follow-up or inspection call.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public Int64 EvvitoShipmentId { get; set; }

        /// <summary>
        /// Indicates whether EvvitoShipmentId needs to be serialized when this object is created as XML string. 
        /// This is here for XML serializer's benefit to automate in/excluding EvvitoShipmentId in/from XML output.
        /// </summary>
        /// <returns>bool</returns>
        public bool ShouldSerializeEvvitoShipmentId()
        {
            // XmlSerializer looks for a ShouldSerialize{PropertyName} method and writes the
            // property only when it returns true, so as written EvvitoShipmentId is always
            // included in the XML output.
            return true;
        }

        /// <summary>
        /// If a specific shipment is being shipped to a store or a locker, the ID of that store/locker.
        /// </summary>
        [DisplayName("Locker/Store ID")]
        public string DeliverToStoreOrLockerID { get;  set; }

        /// <summary>
        /// Reference to ShippingInfo. It has the info on the shipment, such as the courier's tracking number, the tracking URL,
        /// the service names and the labels.
        /// </summary>
        public virtual ShippingInfo ShippingInfo { get; set; }
        /// <summary>
        /// Information about the collection: name of the sender, address, date, instructions, etc.
        /// </summary>
        public virtual CollectionDetails CollectionDetails { get; set; }
        // Used to record where the shipment has been processed from.
        public string UserAgent {get; set;}
        /// <summary>
        /// Address from which the shipment is collected
        /// </summary>
        public Address CollectionAddress { get; set; }
        /// <summary>
        /// Location to which the package or packages making up the shipment are being sent
        /// </summary>
        [Required]
        public Address DeliveryAddress { get; set; }

        /// <summary>
        /// Client reference for this shipment, usually used to identify the item.
        /// Sometimes referred to as the 'customer reference'.
        /// </summary>
        [Required]
        [DisplayName("Reference 1")]
        public string Reference1 { get; set; }
        /// <summary>
        /// A second reference, also available to use in place of reference1, or as well.
        /// </summary>
        [DisplayName("Reference 2")]
        public string Reference2 { get; set; }
        /// <summary>
        /// Instructions to the courier on what this particular shipment requires
        /// </summary>
        [DisplayName("Special Instructions")]
        public string SpecialInstructions { get; set; }

        /// <summary>
        /// Contents of the package (summary only, can't be used for customs declarations)
        /// </summary>
        [Required]
        [DisplayName("Contents Description")]
        public string ContentsDescription { get; set; }
        /// <summary>
        /// List of packages; all packages making up a shipment will get sent to the same delivery address.
        /// </summary>
        [Required]
        public virtual List<Package> Packages { get; set; }

        /// <summary>
        /// A list of enhancements that have been selected to be applied to this shipment.
        /// </summary>
        public virtual List<Enhancement> Enhancements { get; set; }

        /// <summary>
        /// Timestamp indicating the last modified time of this shipment.
        /// </summary>
        public DateTime ModifiedTime { get; set; }
        /// <summary>
        /// (Optional) The currency in which the monetary values on this shipment (if any) are expressed
        /// </summary>
        [MaxLength(3)]
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Number of packages in the shipment
        /// </summary>
        [XmlIgnore]
        public int NumberOfPackages { get; set; }
        /// <summary>
        /// Courier/fulfiller's tracking number
        /// </summary>
        [XmlIgnore]
        [MaxLength(100)]
        public string CourierTrackingNumber { get; set; }
        /// <summary>
        /// Declaration info for customs-bound shipments, such as terms of trade, references, certificates, etc.
        /// </summary>
        public virtual ShipmentCustomsInfo CustomsDeclarationInfo { get; set; }

        /// <summary>
        /// Indicates whether the DB copies of the label data are available or have been wiped.
        /// </summary>
        [XmlIgnore]
        public bool LabelDataDeleted { get; set; }

        /// <summary>
        /// Whether this shipment's sensitive data has been anonymized already
        /// </summary>
        [XmlIgnore]
        public bool DataAnonymized { get; set; }

        /// <summary>
        /// Whether this shipment has been soft-deleted i.e. hidden from users still interested in inspecting it
        /// </summary>
        public bool Deleted { get; set; }

        /// <summary>
        /// Whether this has been manifested or not.
        /// </summary>
        public bool HasBeenManifested { get; set; }

        /// <summary>
        /// User-set tags on this shipment
        /// </summary>
        public virtual List<ShipmentTag> ShipmentTags { get; set; }

        /// <summary>
        /// The lists and CollectionDetails start out non-null so callers can add packages, tags or
        /// enhancements without null checks. ServiceInfo, ShippingInfo, the addresses and
        /// CustomsDeclarationInfo start out null and must be assigned before use.
        /// </summary>
        public Shipment()
        {
            Enhancements = new List<Enhancement>();
            CollectionDetails = new CollectionDetails();
            ShipmentTags = new List<ShipmentTag>();
            Packages = new List<Package>();
        }

		//****************************************************************
		// Utility
		//****************************************************************

        /// <summary>
        /// Copies the EvvitoShipmentId of this shipment object to all of its
        /// child objects and sets their order indices
        /// </summary>
		public void FixEvvitoShipmentIds()
		{
            if (this.ServiceInfo != null)
            {
                ServiceInfo.EvvitoShipmentId = EvvitoShipmentId;
            }
            if (this.ShippingInfo != null)
			{
				ShippingInfo.EvvitoShipmentId = EvvitoShipmentId;
			}
			if (this.Packages != null)
			{				
				for (int i = 0; i < Packages.Count; i++)
				{
					Packages [i].EvvitoShipmentId = EvvitoShipmentId;
					// Order is the package's position in the list, so reordering Packages and
					// calling this again renumbers every package. Example: the third package gets
					// Order 2.
					Packages [ i].Order = i;
                    if(Packages[i].PackageCustomsDeclaration != null)
                    {
                        Packages[i].PackageCustomsDeclaration.Order = i;
                    }
					if (Packages[i].PackageShippingInfo != null)
					{
						Packages [i].PackageShippingInfo.EvvitoShipmentId = EvvitoShipmentId;
						Packages [i].PackageShippingInfo.Order = i;
						if (Packages [i].PackageShippingInfo.Labels != null)
						{
							for (int j = 0; j < Packages [i].PackageShippingInfo.Labels.Count;j++)
							{
								// LabelOrder is the label's position within its package, while
								// Order below is the package index. Example: the second label of
								// the first package gets LabelOrder 1 and Order 0.
								Packages [i].PackageShippingInfo.Labels [j].LabelOrder = j;
								Packages [i].PackageShippingInfo.Labels [j].EvvitoShipmentId = EvvitoShipmentId;
								Packages [i].PackageShippingInfo.Labels [j].Order = i;
							}
						}
					} 

					if (Packages[i].ItemLevelDeclarations != null)
					{
						for (int j = 0; j < Packages[i].ItemLevelDeclarations.Count; j++)
						{
							Packages[i].ItemLevelDeclarations[j].EvvitoShipmentId = EvvitoShipmentId;
							// As with labels, Order identifies the owning package and
							// ItemLevelDeclarationOrder gives the item's position within that
							// package.
							Packages[i].ItemLevelDeclarations[j].Order = i;
							Packages[i].ItemLevelDeclarations[j].ItemLevelDeclarationOrder = j;
						}
					}
				} 
			}
            if (this.Enhancements != null)
            {
                foreach (Enhancement e in Enhancements)
                {
                    e.EvvitoShipmentId = EvvitoShipmentId;
                }
            }
            if(this.CustomsDeclarationInfo != null)
            {
                CustomsDeclarationInfo.EvvitoShipmentId = EvvitoShipmentId;
            }
            if(this.ShipmentTags != null)
            {
                foreach(ShipmentTag t in ShipmentTags)
                {
                    t.EvvitoShipmentId = EvvitoShipmentId;
                }
            }
        }

        /// <summary>
        /// Raw label data, if any - e.g, data from a PDF file.
        /// </summary>
        [XmlIgnore]
        public string RawLabelData { get; set; }
        /// <summary>
        /// If this shipment has a department, department code to use
        /// </summary>
        [MaxLength(100)]
        public string Department { get; set; }
        /// <summary>
        /// Full text dump of the shipment. Not included in XML output; limited to 600 characters.
        /// </summary>
        [XmlIgnore]
        [MaxLength(600)]
        public string FullTextDump { get; set; }
        /// <summary>
        /// Category of goods
        /// </summary>
        [MaxLength(4)]
        [DisplayName("Product Category")]
        public string ProductTypeCode { get; set; }
        /// <summary>
        /// Not used
        /// </summary>
        [XmlArrayItem("Attribute")]
        [NotMapped]
        public List<string> Attributes { get; set; }
        /// <summary>
        /// NotMapped keeps this out of the database mapping, but it is still written to and read
        /// from XML.
        /// </summary>
        [NotMapped]
        public string CustomerDeclaredTrackingNumber { get; set; }        
	}

    /// <summary>
    /// Declaration information related to a shipment, for customs.
    /// </summary>
    public class ShipmentCustomsInfo
    {
        /// <summary>
        /// Evvito shipment ID of this shipment
        /// </summary>
        [XmlIgnore]
        [Key]
        [ForeignKey("owner")]
        [Required]
        public long EvvitoShipmentId { get; set; }
        /// <summary>
        /// Shipment to which this applies
        /// </summary>
        [XmlIgnore]
        public virtual Shipment owner { get; set; }

        /// <summary>
        /// A new declaration defaults to duties and taxes unpaid, with a non-null PostalCharges so
        /// its amount can be set directly.
        /// </summary>
        public ShipmentCustomsInfo()
        {
            PostalCharges = new AmountOfMoney();
            TermsOfTrade = TermsOfTrade.DutiesAndTaxesUnpaid;
        }

        /// <summary>
        /// Who is responsible for the shipment's duties and taxes
        /// </summary>
        [Required]
        [DisplayName("Terms of Trade")]
        public TermsOfTrade TermsOfTrade { get; set; }
        /// <summary>
        /// A reference code recognized by the sending party
        /// </summary>
        [DisplayName("Sender's Customs Reference")]
        public string SendersCustomsReference { get; set; }
        /// <summary>
        /// A reference set by the importer
        /// </summary>
        [DisplayName("Importer's Reference")]
        public string ImportersReference { get; set; }
        /// <summary>
        /// Contact details of the importer
        /// </summary>
        [DisplayName("Importer's Contact Details")]
        public string ImportersContactDetails { get; set; }
        /// <summary>
        /// Declared value of the shipment's postage, if known.
        /// </summary>
        [DisplayName("Postal Charges")]
        public AmountOfMoney PostalCharges { get; set; }
        /// <summary>
        /// Category of item
        /// </summary>
        [DisplayName("Category Of Item")]
        public CategoryOfItem CategoryOfItem { get; set; }
        /// <summary>
        /// If CategoryOfItem is Other, user-readable explanation of what 'other' means here.
        /// </summary>
        [DisplayName("Category Of Item Explanation")]
        public string CategoryOfItemExplanation { get; set; }
        /// <summary>
        /// Customs comments of various sorts
        /// </summary>
        [DisplayName("Comments")]
        public string Comments { get; set; }
        /// <summary>
        /// License number, if applicable
        /// </summary>
        [DisplayName("License Number")]
        public string LicenseNumber { get; set; }
        /// <summary>
        /// Certificate number, if applicable
        /// </summary>
        [DisplayName("Certificate Number")]
        public string CertificateNumber { get; set; }
        /// <summary>
        /// Invoice number of the shipment
        /// </summary>
        [DisplayName("Invoice Number")]
        public string InvoiceNumber { get; set; }
        /// <summary>
        /// A reference to identify the office of origin
        /// </summary>
        [DisplayName("Office of Origin")]
        public string OfficeOfOrigin { get; set; }
        /// <summary>
        /// Country of origin of the goods
        /// </summary>
        [DisplayName("Country of Origin")]
        [NotMapped]
        public string CountryOfOrigin { get; set; }
        /// <summary>
        /// The declared carriage value of the shipment
        /// </summary>
        [DisplayName("Carriage Value")]
        public decimal CarriageValue { get; set; }
        /// <summary>
        /// Insurance value: how much is the shipment insured for (if applicable)
        /// </summary>
        [DisplayName("Insurance Value")]
        [NotMapped]
        public decimal InsuranceValue { get; set; }
        /// <summary>
        /// Other value: any other sort of related value
        /// </summary>
        [DisplayName("Other Value")]
        [NotMapped]
        public decimal OtherValue { get; set; }
    }
}
