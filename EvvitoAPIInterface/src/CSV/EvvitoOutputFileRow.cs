/*
 * Row shape for a successful output record: a fixed prefix of literals, then shipment, address,
 * service, value, notification and item-dimension fields that the caller sets. Getter-only
 * properties always return the same value ("PH", the "TRUE" flags, blank strings and Version 4),
 * so nothing that fills the settable fields can change them. Reference1Again is its own settable
 * property and is not tied to Reference1.
 */
using System;

namespace Evvito.API.Interface.CSV
{
	using System.Xml.Serialization;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;

	public class EvvitoOutputFileRow 
	{
		public string PH { get { return "PH"; } }
		public int RowNumber{ get; set; }
		public string Reference1 { get; set; }
		public string AlwaysTrueA { get { return "TRUE"; } }
		public string AlwaysBlank { get { return ""; } }
		public string CourierTrackingNumber { get; set; }
		public string AlwaysTrueB { get { return "TRUE"; } }
		public string AlwaysTrueC { get { return "TRUE"; } }
		public string AlwaysTrueD { get { return "TRUE"; } }
		public long EvvitoShipmentId { get; set; }
		/// <summary>
		/// Version has no setter and is always 4.
		/// </summary>
		public int Version { get { return 4; } } 
		public string Name { get; set; } 
		public string Company { get; set; } 
		public string Address1 { get; set; } 
		public string Address2 { get; set; } 
		public string Town { get; set; } 
		public string Area { get; set; } 
		public string Postcode { get; set; } 
		public string CountryCode { get; set; } 
		public string Reference1Again { get;set; }
		public string Reference2 { get; set; }
		/// <summary>
		/// Date is a non-nullable DateTime, so a row left unset carries DateTime.MinValue.
		/// </summary>
		public DateTime Date { get; set; }
		public string localId  { get { return "";  } }
		public int NoOfLabels { get; set; }
		/// <summary>
		/// Weight and the four item dimensions are decimals that read 0 when never assigned.
		/// </summary>
		public Decimal Weight { get; set; }
		public string Printer { get { return "";  } }
		public string SenderName { get; set; } 
		public string Contract { get { return "";} }
		public string CarrierCode { get; set; }
		public string ServiceCode { get; set; }
		public string PackageCode { get; set; }
		public string ShipmentValue { get; set; }
		public string ValueCurrency { get; set; }
		public string Insurance { get; set; }
		public string InsuranceValue { get; set; }
		public string InsuranceCurrency { get; set; }
		public string Contents { get; set; }
		public string SpecialInstructions { get; set; }
		public string AdditionalRef1{ get; set; } 
		public string AdditionalRef2 { get; set; } 
		public string AdditionalRef3 { get; set; } 
		public string NotifyLevel { get; set; }
		/// <summary>
		/// The three notify flags and MobileNo always return empty strings, while EmailAddress and
		/// FaxNo are settable and keep whatever is assigned.
		/// </summary>
		public string SmsNotify { get { return "";  } }
		public string EmailNotify { get { return "";  } }
		public string FaxNotify { get { return "";  } }
		public string MobileNo { get { return "";  } }
		public string EmailAddress { get; set; } 
		public string FaxNo { get; set; } 
		public string UniqueConsignmentId { get; set; }
		public Decimal ItemWeight { get; set; }
		public Decimal ItemLength{ get; set; }
		public Decimal ItemWidth { get; set; }
		public Decimal ItemHeight { get; set; }
		public string TradeTerms { get; set; }
		public string ExportReason { get; set; }
	}
}
