using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Evvito.API.Interface;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Evvito.API.Interface
{
    [XmlRoot("ShipmentSummary", Namespace = "http://api.evvito.net/schemas/api/evvito-api-v0.4.xsd")]
    public class ShipmentSummary
    {
        /// <summary>
        /// EvviTo client account username
        /// </summary>
        public string Account { get; set; }
        /// <summary>
        /// Unique platform-wide identifier of shipment
        /// </summary>
        public Int64 EvvitoShipmentId { get; set; }
        /// <summary>
        /// Information identifying the service
        /// </summary>
        public ServiceIdTriple ServiceInfo { get; set; }
        /// <summary>
        /// The deliverable address's name, if any
        /// </summary>
        public string DeliveryCompanyName { get; set; }
        /// <summary>
        /// The name of the addressee at the deliverable address
        /// </summary>
        public string DeliveryContactName { get; set; }
        /// <summary>
        /// The deliverable address's postcode, if any
        /// </summary>
        public string DeliveryPostcode { get; set; }
        /// <summary>
        /// The deliverable address's country, if any (should be present)
        /// </summary>
        public string DeliveryCountry { get; set; }
        /// <summary>
        /// Date of expected collection
        /// </summary>
        public DateTime CollectionDate { get; set; }
        /// <summary>
        /// Number of packages in shipment
        /// </summary>
        public int PackageCount { get; set; }
        /// <summary>
        /// Shipping service-provided tracking number
        /// </summary>
        public string CourierTrackingNumber { get; set; }
        /// <summary>
        /// The client's generic reference alphanumecial field 1
        /// </summary>
        public string Reference1 { get; set; }
        /// <summary>
        /// The client's generic reference alphanumecial field 2
        /// </summary>
        public string Reference2 { get; set; }
        /// <summary>
        /// Shipment description
        /// </summary>
        public string ContentsDescription { get; set; }
        /// <summary>
        /// Any special instructions to the courier as set by the client
        /// </summary>
        public string SpecialInstructions { get; set; }
        /// <summary>
        /// Name of service provider (e.g., FedEX)
        /// </summary>
        public string ServiceProviderName { get; set; }
        /// <summary>
        /// Name of service (e.g., Fedex Ground)
        /// </summary>
        public string ServiceName { get; set; }
        /// <summary>
        /// Description of service, if any
        /// </summary>
        public string ServiceDesc { get; set; }
        /// <summary>
        /// List of tags attached to this shipment, if any
        /// </summary>
        public List<ShipmentTag> ShipmentTags {get; set;}

        /// <summary>
        /// The parameterless constructor is the one XmlSerializer uses on deserialization, so
        /// ServiceInfo and ShipmentTags start out non-null.
        /// </summary>
        public ShipmentSummary()
        {
            ServiceInfo = new ServiceIdTriple();
            ShipmentTags = new List<ShipmentTag>();
        }
        /// <summary>
        /// Builds the summary from a full shipment. CollectionDetails, DeliveryAddress and Packages
        /// are dereferenced without checks, so a shipment with any of them null throws
        /// NullReferenceException. ServiceInfo, ShippingInfo and ShipmentTags are optional.
        /// </summary>
        public ShipmentSummary(Shipment s)
        {
            CollectionDate = s.CollectionDetails.CollectionDate;
            DeliveryContactName = s.DeliveryAddress.ContactName;
            DeliveryCompanyName = s.DeliveryAddress.CompanyName;
            PackageCount = s.Packages.Count;
            EvvitoShipmentId = s.EvvitoShipmentId;
            DeliveryPostcode = s.DeliveryAddress.Postcode;
            DeliveryCountry = s.DeliveryAddress.Country;
            Reference1 = s.Reference1;
            Reference2 = s.Reference2;
            SpecialInstructions = s.SpecialInstructions;
            // ServiceInfo is copied into a new triple with the shipment ID left unset. When the
            // source has none, this summary's ServiceInfo stays null rather than empty, because
            // this constructor does not chain to the parameterless one.
            if (s.ServiceInfo != null)
            {
                ServiceInfo = new ServiceIdTriple()
                {
                    ServiceId = s.ServiceInfo.ServiceId,
                    ServiceProviderId = s.ServiceInfo.ServiceProviderId,
                    ServiceCustomerUID = s.ServiceInfo.ServiceCustomerUID
                };
            }
            if (s.ShippingInfo != null)
            {
                CourierTrackingNumber = s.ShippingInfo.CourierTrackingNumber;
                ServiceProviderName = s.ShippingInfo.ServiceProviderName;
                ServiceName = s.ShippingInfo.ServiceName;
                ServiceDesc = s.ShippingInfo.ServiceDesc;
            }
            // The tag list is shared, not copied, so changes made through either object are seen
            // by both.
            if(s.ShipmentTags != null)
            {
                ShipmentTags = s.ShipmentTags;
            }
            ContentsDescription = s.ContentsDescription;
            Account = s.Account;
        }
    }



    /// <summary>
    /// Subclassing List gives the collection its own XML root name and namespace.
    /// </summary>
    [XmlRoot("ShipmentSummaryList", Namespace = "http://api.evvito.net/schemas/api/evvito-api-v0.4.xsd")]
    public class ShipmentSummaryList: List<ShipmentSummary>
    {
    }
}
