/*
 * Request to delete a shipment at a service provider; the constructor stores its three arguments
 * as given, so the tag list is held by reference.
 */
using System.Collections.Generic;
namespace Evvito.API.Interface.RequestObject
{
	public class DeleteShipmentRequest
	{
		public DeleteShipmentRequest(long phshipid, int spId, List<ShipmentTag> shipTags)
		{
			EvvitoShipmentId = phshipid;
			ServiceProviderId = spId;
			shipmentTags = shipTags;
		}
		
		public long EvvitoShipmentId { get; set; }
		public int ServiceProviderId { get; set; }
		public List<ShipmentTag> shipmentTags { get;set; }
		
		
	}
}
