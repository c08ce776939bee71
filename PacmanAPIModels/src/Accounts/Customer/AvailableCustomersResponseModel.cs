/*
 * Returns a list of customer summaries together with a result, and both are created in the
 * constructor. When written with XmlSerializer, each list entry appears as a Customer element
 * rather than CustomerList.
 */
using PacmanAPI.Models.Common;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PacmanAPI.Models.Accounts.Customer
{
    public class AvailableCustomersResponseModel : IResponse
    {
        public AvailableCustomersResponseModel()
        {
            ServiceResult = new ResponseResultModel();
            Customers = new List<CustomerList>();
        }

        public ResponseResultModel ServiceResult { get; set; }
        [XmlArrayItem(ElementName = "Customer")]
        public List<CustomerList> Customers { get; set; }
    }

    /// <summary>
    /// It has no constructor, so its strings start null and isShippingAccount starts false.
    /// </summary>
    public class CustomerList
    {
        public string AccountId { get; set; }
        public string Name { get; set; }
        public string ValvoroConcatName { get; set; }
        public bool isShippingAccount { get; set; }
        public string Status { get; set; }
    }
}
