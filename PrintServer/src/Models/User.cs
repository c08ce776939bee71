/*
 * Links an account id to the print queues it owns; the list starts empty rather than null.
 */
using System.Collections.Generic;

namespace PrintServer.Models
{
    public class User
    {
        public string AccountId { get; set; }

        public List<PrintQueue> PrintQueues { get; set; }

        public User()
        {

            PrintQueues = new List<PrintQueue>();
        }
    }
}
