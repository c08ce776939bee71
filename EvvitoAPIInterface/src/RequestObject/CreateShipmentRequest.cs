/*
 * Request carrying the shipment to create plus the wanted label format and size as free strings.
 */
using System.Xml.Serialization;

namespace Evvito.API.Interface.RequestObject
{
	public class CreateShipmentRequest
	{
		public string RequestedLabelFormat { get; set; }
		public string RequestedLabelSize { get; set; }
		public Shipment Shipment{ get; set; }
		public CreateShipmentRequest()
		{
		}
	}
}
