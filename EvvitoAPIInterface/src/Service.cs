namespace Evvito.API.Interface
{
    /// <summary>
    /// A service offered for a shipment, as listed in GetServicesResponse.
    /// </summary>
    public class Service
    {
    }
}
