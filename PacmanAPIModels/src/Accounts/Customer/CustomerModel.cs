/*
 * Gathers the full record of one customer account: identity, address, contacts, flags, tax
 * numbers, and the streams and departments under it. The constructor creates the nested address
 * and all three lists and sets each string to empty, so a new instance can be filled in or
 * serialized without null checks. id and isShippingAccount are left at their type defaults of 0
 * and false.
 */
using PacmanAPI.Models.Accounts.Address;
using PacmanAPI.Models.Accounts.Contacts;
using PacmanAPI.Models.Accounts.Departments;
using PacmanAPI.Models.Accounts.Streams;
using System;
using System.Collections.Generic;

namespace PacmanAPI.Models.Accounts.Customer
{
    public class CustomerModel
    {
        public CustomerModel()
        {
            AccountId = string.Empty;
            CustomerName = string.Empty;
            Address = new AddressModel();
            Contacts = new List<ContactModel>();
            Status = string.Empty;
            Reseller = false;
            APIKey = string.Empty;
            EnableDutiesPaid = false;
            ValvoroConcatName = string.Empty;
            Streams = new List<CustomerStreamModel>();
            Departments = new List<CustomerDepartmentModel>();
            ValvoroSAPNumber = string.Empty;
            VATNumber = string.Empty;
            EORINumber = string.Empty;
            RGRNumber = string.Empty;
            // default(DateTime) is DateTime.MinValue, so an unset StartDate reads back as that
            // value rather than null, because the property isn't nullable.
            StartDate = default(DateTime);
        }

        public int id { get; set; }
        public string AccountId { get; set; }
        public string CustomerName { get; set; }
        public AddressModel Address { get; set; }
        public List<ContactModel> Contacts { get; set; }
        public string Status { get; set; }
        public bool Reseller { get; set; }
        public string APIKey { get; set; }
        public bool EnableDutiesPaid { get; set; }
        public List<CustomerStreamModel> Streams { get; set; }
        public bool isShippingAccount { get; set; }
        public string ValvoroConcatName { get; set; }
        public List<CustomerDepartmentModel> Departments { get; set; }
        public string ValvoroSAPNumber { get; set; }
        public string VATNumber { get; set; }
        public string EORINumber { get; set; }
        public string RGRNumber { get; set; }
        public DateTime StartDate { get; set; }
    }
}
