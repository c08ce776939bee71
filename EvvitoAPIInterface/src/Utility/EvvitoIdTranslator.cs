namespace Evvito.API.Interface.Utility
{
    public static class EvvitoIdTranslator
	{


		/// <summary>
		/// The API accepts a variation of the shipment/package IDs from what the
		/// backend handles internally.  It takes a service provider prefix and a
		/// server number prefix.  If the server number is not provided it defaults to 1.
		/// </summary>
		/// <param name="BackendEvvitoShipmentId">What the pre-built backend could handle</param>
		/// <param name="ServiceProviderId">Unique service provider whose datastream you're using. 16 bits</param>
		/// <param name="ServerNumber">Server from which you're coming from. 8 bits</param>
		/// <returns>The API shipment ID</returns>
		public static long MakeAPIEvvitoShipmentId(long BackendEvvitoShipmentId, int ServiceProviderId, long ServerNumber = 1)
		{
			// Layout: provider ID in bits 48 and up, server number in bits 40–47, and backend ID
			// in the low 40 bits, which keeps only the backend ID's low 40 bits. Example: provider
			// 3, server 1, backend 5 gives 844424930131968 + 1099511627776 + 5 = 845524441759749.
			// A server number above 255 spills into the provider bits, and a provider ID of 32768
			// or more sets the sign bit.
			return ((long)ServiceProviderId << 48) | (ServerNumber << 40) | (BackendEvvitoShipmentId & 0xFFFFFFFFFF);
		}
		/// <summary>
		/// Extracts the internal backend shipment number (the lower 40 bits)
		/// from an API shipment ID.
		/// </summary>
		/// <param name="APIEvvitoShipmentId">ID to be translated</param>
		/// <returns>The backend shipment ID</returns>
		public static long MakeBackendEvvitoShipmentId(long APIEvvitoShipmentId)
		{
			// 1099511627775 is 2^40 − 1, the same low-40-bit mask used above. Example:
			// 845524441759749 gives 5.
			return APIEvvitoShipmentId & 1099511627775;
		}
	}
}
