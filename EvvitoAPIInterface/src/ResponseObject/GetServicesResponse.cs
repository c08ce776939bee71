/*
 * Result of a service search, split into usable services, near misses, unsuitable services with
 * reasons, unsuitable providers and provider warnings. The constructor creates all five lists
 * empty so callers can add to them at once, and operator + merges two responses into a new one so
 * several responses can be summed.
 */
using System.Collections.Generic;
using Evvito.API.Interface.RequestObject;

namespace Evvito.API.Interface.ResponseObject
{
	using System.Xml.Serialization;

	[XmlRoot(Namespace = Evvito.API.Interface.Constants.ns)]
	public class GetServicesResponse
	{
		public List<Service> Services { get; set; }
		public List<NearMissService> NearMissServices { get; set; }
		public List<UnsuitableService> UnsuitableServices { get; set; }
		public List<UnsuitableServiceProvider> UnsuitableServiceProviders{ get; set; }
		public List<ServiceProviderWarning> ServiceProviderWarnings { get; set; }

		public GetServicesResponse()
		{
			Services = new List<Service>();
            NearMissServices = new List<NearMissService>();
            UnsuitableServices = new List<UnsuitableService>();
			UnsuitableServiceProviders = new List<UnsuitableServiceProvider>();
			ServiceProviderWarnings = new List<ServiceProviderWarning>();
		}
		
		/// <summary>
		/// Builds a fresh response and appends a's entries before b's in each of the five lists,
		/// leaving both inputs unchanged; the entry objects are shared, not copied, and a list set
		/// to null on either side makes AddRange throw.
		/// </summary>
		public static GetServicesResponse operator +(GetServicesResponse a, GetServicesResponse b)
		{
			var ret = new GetServicesResponse();
			ret.Services.AddRange(a.Services);
			ret.Services.AddRange(b.Services);
			ret.NearMissServices.AddRange(a.NearMissServices);
			ret.NearMissServices.AddRange(b.NearMissServices);
			ret.UnsuitableServices.AddRange(a.UnsuitableServices);
			ret.UnsuitableServices.AddRange(b.UnsuitableServices);
			ret.UnsuitableServiceProviders.AddRange(a.UnsuitableServiceProviders);
			ret.UnsuitableServiceProviders.AddRange(b.UnsuitableServiceProviders);
			ret.ServiceProviderWarnings.AddRange(a.ServiceProviderWarnings);
			ret.ServiceProviderWarnings.AddRange(b.ServiceProviderWarnings);
			return ret;
		}

		public class NearMissService
		{
			public Service Service { get; set; }
			List<Address> NearbyCollectionAddresses { get; set; }
			List<Address> NearbyDeliveryAddresses { get; set; }
		}
		public class UnsuitableService
		{
			public ServiceIdTriple Service { get; set; }
			public string UnsuitableServiceMessage { get; set; }
			public UnsuitableServiceReason Reason { get; set; }
		}
		public class UnsuitableServiceProvider
		{
			public int ServiceProviderId { get; set; }
			public string UnsuitableServiceProviderMessage { get; set; }
			public UnsuitableServiceReason Reason { get; set; }
		}
		/// <summary>
		/// Reason codes shared by unsuitable services and unsuitable providers; OTHER is the first
		/// member, so a Reason that is never set reads as OTHER.
		/// </summary>
		public enum UnsuitableServiceReason
		{
			OTHER, COLLECTIONADDRESSFORMAT, UNSUITABLECOLLECTIONADDRESS, DELIVERYADDRESSFORMAT, UNSUITABLEDELIVERYADDRESS, OTHERFORMAT, NOTENOUGHCREDIT, UNSUITABLECOLLECTIONDATE, UNSUITABLEDIMENSIONS, UNSUITABLEWEIGHT, NOMULTIPLES, NOSINGLES, UNSUITABLECONTENTS, BADTYPEOFPACKAGE, UNSUITABLELABELFORMAT, UNSUITABLELABELSIZE, NOAUTH
		}
	}

	/// <summary>
	/// Declared outside GetServicesResponse, unlike the other entry types, so it is named directly
	/// in the namespace.
	/// </summary>
	public class ServiceProviderWarning
	{
		public int ServiceProviderId { get; set; }
		public string Warning { get; set; }
	}
}
