/*
 * Describes one contact by type, name, telephone and email, and every field starts as an empty
 * string rather than null.
 */
namespace PacmanAPI.Models.Accounts.Contacts
{
    public class ContactModel
    {
        public ContactModel()
        {
            Type = string.Empty;
            Name = string.Empty;
            Telephone = string.Empty;
            Email = string.Empty;
        }

        public string Type { get; set; }
        public string Name { get; set; }
        public string Telephone { get; set; }
        public string Email { get; set; }
    }
}
