using System.Xml.Serialization;

namespace Evvito.API.Interface
{
	public enum AddressType
	{
		Residential,
		Business,
		Parcelshop
	}

	public enum CategoryOfItem 
	{
		Gift,
		Documents,
		CommercialSample,
		ReturnedGoods,
		Sold,
		NotSold,
		PersonalEffects,
		Other
	}

	public static class Constants
	{
		/// <summary>
		/// Every XmlRoot here uses this namespace; changing it breaks deserialization of documents
		/// written under the old one.
		/// </summary>
		public const string ns = "http://api.shipping-platform.example/schemas/api/shipping-api-v0.4.xsd";
	}

	//Enums must not conflict with values on Service Provider Driver, so avoid 'Custom'

	public enum PackageType
	{
		Parcel, Letter, Pallet
	}
	
	public enum TermsOfTrade
	{
		DutiesAndTaxesPaid, DutiesAndTaxesUnpaid
	}
}
