namespace Evvito.API.Interface
{
    /// <summary>
    /// A collection or delivery address.
    /// </summary>
    public class Address
    {
        public string ContactName { get; set; }
        public string CompanyName { get; set; }
        public string Postcode { get; set; }
        public string Country { get; set; }
    }
}
