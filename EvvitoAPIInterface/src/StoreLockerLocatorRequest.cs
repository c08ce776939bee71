using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace Evvito.API.Interface
{
    /// <summary>
	/// StoreLockerLocatorRequest object. 
	/// </summary>
    [XmlRoot("StoreLockerLocatorRequest", Namespace = "http://api.evvito.net/schemas/api/evvito-api-v0.4.xsd")]
    public class StoreLockerLocatorRequest
    {
        /// <summary>
        /// Account identifying string. Can be used to identify which customer this is for.
        /// </summary>
        [Required]
        public string Account { get; set; }
        /// <summary>
        /// Postcode to search near.
        /// </summary>
        [Required]
        public string Postcode { get; set; }
    }
}
