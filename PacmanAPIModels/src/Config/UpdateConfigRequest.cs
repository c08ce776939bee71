/*
 * Asks for one config key to be set to a value; UpdateCustomerLevel starts false unless the caller
 * sets it.
 */
using PacmanAPI.Models.Common;

namespace PacmanAPI.Models.Config
{
    public class UpdateConfigRequest : IRequest
    {
        public UpdateConfigRequest()
        {
            ConfigKey = string.Empty;
            ConfigValue = string.Empty;
            UpdateCustomerLevel = false;
        }

        public string ConfigKey { get; set; }
        public string ConfigValue { get; set; }
        public bool UpdateCustomerLevel { get; set; }
    }
}
