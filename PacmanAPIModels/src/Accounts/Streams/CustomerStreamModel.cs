/*
 * Describes one stream of a customer by identifier, name and four free-form return address lines,
 * each starting as an empty string; CustomerModel keeps a list of these.
 */
namespace PacmanAPI.Models.Accounts.Streams
{
    public class CustomerStreamModel
    {
        public CustomerStreamModel()
        {
            Identifier = string.Empty;
            Name = string.Empty;
            ReturnAddressLine1 = string.Empty;
            ReturnAddressLine2 = string.Empty;
            ReturnAddressLine3 = string.Empty;
            ReturnAddressLine4 = string.Empty;
        }

        public string Identifier { get; set; }
        public string Name { get; set; }
        public string ReturnAddressLine1 { get; set; }
        public string ReturnAddressLine2 { get; set; }
        public string ReturnAddressLine3 { get; set; }
        public string ReturnAddressLine4 { get; set; }
    }
}
