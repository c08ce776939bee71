/*
 * Describes one store or locker found by a locator search: its provider, ID, address, map link,
 * coordinates, distance and opening hours. The element name here is StoreLockerLocator, but inside
 * StoreLockerLocatorResponse each item is written as StoreLockerLocation.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Evvito.API.Interface
{
    /// <summary>
    /// Item class for StoreLockerLocatorResponse
    /// </summary>
    [XmlRoot("StoreLockerLocator")]
    public class StoreLockerLocator
    {
        public int ServiceProviderID { get; set; }
        public string ServiceProviderName { get; set; }
        public string StoreLockerID { get; set; }
        public string Postcode { get; set; }
        public string MapUrl { get; set; }
        public string CompanyName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string PostTownCity { get; set; }
        public string Area { get; set; }
        public string CountryCode { get; set; }
        public float Longitude { get; set; }
        public float Latitude { get; set; }
        public float Distance { get; set; }

        public bool HasOpeningHours { get; set; }

        public List<StoreLockerOpeningHours> OpeningHours { get; set; }

        public string AdditionalLocation1 { get; set; }
        public string AdditionalLocation2 { get; set; }
        public string AdditionalLocation3 { get; set; }
        /// <summary>
        /// A new locator has an empty opening-hours list and HasOpeningHours set to false. The flag
        /// is a separate value and is not derived from how many entries the list holds.
        /// </summary>
        public StoreLockerLocator()
        {
            HasOpeningHours = false;
            OpeningHours = new List<StoreLockerOpeningHours>();
        }
    }
}
