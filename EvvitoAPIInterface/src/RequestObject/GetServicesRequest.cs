/*
 * Request pairing a shipment with a list of service provider ids to query for services.
 */
using System.Collections.Generic;

namespace Evvito.API.Interface.RequestObject
{
	using System.Xml.Serialization;

	public class GetServicesRequest
	{
		public Shipment Shipment { get; set; }

        public List<int> RequestedServiceProviderId { get; set; }

		public GetServicesRequest()
		{
		}
	}
}
