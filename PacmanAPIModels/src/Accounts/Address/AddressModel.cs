/*
 * Holds one postal address together with its contact, country-code and collection details, as
 * plain settable properties. The constructor sets every other string to empty, or to a default for
 * the two times, so those fields can be read or joined without null checks; Telephone and
 * EmailAddress still need them. The collection times are free text and are never parsed, so
 * nothing here checks that a value is a valid time. AddressResponseModel and CustomerModel each
 * create one of these as their starting address.
 */
namespace PacmanAPI.Models.Accounts.Address
{
    public class AddressModel
    {
        /// <summary>
        /// CollectionReadyTime and BusinessClosedTime are kept as strings, with defaults of "12:00"
        /// and "17:30". Telephone and EmailAddress get no default and stay null, and IsValvoro is
        /// false.
        /// </summary>
        public AddressModel()
        {
            ContactName = string.Empty;
            CompanyName = string.Empty;
            AddressLine1 = string.Empty;
            AddressLine2 = string.Empty;
            City = string.Empty;
            Area = string.Empty;
            Postcode = string.Empty;
            ISO2Code = string.Empty;
            ISO3Code = string.Empty;
            HasDailyCollection = false;
            CollectionReadyTime = "12:00";
            BusinessClosedTime = "17:30";
            CollectionLocation = string.Empty;
        }

        public string ContactName { get; set; }
        public string CompanyName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string Area { get; set; }
        public string Postcode { get; set; }
        public string ISO2Code { get; set; }
        public string ISO3Code { get; set; }
        public string Telephone { get; set; }
        public bool HasDailyCollection { get; set; }
        public string CollectionReadyTime { get; set; }
        public string BusinessClosedTime { get; set; }
        public string CollectionLocation { get; set; }
        public string EmailAddress { get; set; }
        public bool IsValvoro { get; set; }
    }
}
