/*
 * Holds one flat row of shipment report data. It covers the account and shipment ID, the three
 * service identifiers, the delivery name and postcode, the collection date, the tracking number
 * and both references. It also carries a single set of package weight and dimensions and the
 * provider and service names.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Evvito.API.Interface
{
    public class ShipmentReportPartialRow
    {
        public string Account { get; set; }
        public Int64 EvvitoShipmentId { get; set; }
        public int ServiceId { get; set; }
        public int ServiceCustomerUID { get; set; }
        public int ServiceProviderId { get; set; }
        public string DeliveryCompanyName { get; set; }
        public string DeliveryContactName { get; set; }
        public string DeliveryPostcode { get; set; }
        public DateTime CollectionDate { get; set; }
        public string CourierTrackingNumber { get; set; }
        public string Reference1 { get; set; }
        public string Reference2 { get; set; }
        /// <summary>
        /// Weight is a decimal, while length, height and width are whole numbers.
        /// </summary>
        public decimal PackageWeight { get; set; }
        public int PackageLength { get; set; }
        public int PackageHeight { get; set; }
        public int PackageWidth { get; set; }
        public string ServiceProviderName { get; set; }
        public string ServiceName { get; set; }
        public string ServiceDesc { get; set; }
    }
}
