/*
 * Plain record of one shipment's tracking details: identifiers, references, destination, carrier
 * and service, tracking number and link, and creation time, all settable without checks.
 */
using System;

namespace Evvito.API.Interface.CSV
{
	public class EvvitoTrackingFileRow
	{
		public long ShipmentId { get; set; }
		public string SendersRef {get; set;}
		public string ReceiversRef {get; set;}
		public string Country {get; set;}
		public string PostCode {get; set;}
		public string Name {get; set;}
		public string Carrier {get; set;}
		public int ServiceCode {get; set;}
		public string ServiceName {get; set;}
		public string ServiceDescription {get; set;}
		public string TrackingNo {get; set;}
		public string TrackingURL {get; set;}
		public DateTime ShipmentCreated {get; set;}
	}
}
