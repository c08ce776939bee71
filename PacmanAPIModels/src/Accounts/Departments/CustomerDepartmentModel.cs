/*
 * Describes one department of a customer. It has an identifier and name, four free-form return
 * address lines, and a second set of company, address, country and tax details. The constructor
 * sets every string to empty, so an unused alternative set reads as empty strings, not null. Its
 * first six properties match CustomerStreamModel field for field, but the two types are separate
 * and share no base.
 */
namespace PacmanAPI.Models.Accounts.Departments
{
    public class CustomerDepartmentModel
    {
        public CustomerDepartmentModel()
        {
            Identifier = string.Empty;
            Name = string.Empty;
            ReturnAddressLine1 = string.Empty;
            ReturnAddressLine2 = string.Empty;
            ReturnAddressLine3 = string.Empty;
            ReturnAddressLine4 = string.Empty;
            AlternativeCompanyName = string.Empty;
            AlternativeAddressLine1 = string.Empty;
            AlternativeAddressLine2 = string.Empty;
            AlternativeCity = string.Empty;
            AlternativeArea = string.Empty;
            AlternativePostcode = string.Empty;
            AlternativeCountryCode = string.Empty;
            AlternativeVATNumber = string.Empty;
            AlternativeEoriNumber = string.Empty;
            AlternativeRGRNumber = string.Empty;
        }

        public string Identifier { get; set; }
        public string Name { get; set; }
        public string ReturnAddressLine1 { get; set; }
        public string ReturnAddressLine2 { get; set; }
        public string ReturnAddressLine3 { get; set; }
        public string ReturnAddressLine4 { get; set; }
        public string AlternativeCompanyName { get; set; }
        public string AlternativeAddressLine1 { get; set; }
        public string AlternativeAddressLine2 { get; set; }
        public string AlternativeCity { get; set; }
        public string AlternativeArea { get; set; }
        public string AlternativePostcode { get; set; }
        public string AlternativeCountryCode { get; set; }
        public string AlternativeVATNumber { get; set; }
        public string AlternativeEoriNumber { get; set; }
        public string AlternativeRGRNumber { get; set; }


    }
}
