/*
 * Returns one config key and value with a result; the constructor creates the result and sets both
 * strings to empty.
 */
using PacmanAPI.Models.Common;

namespace PacmanAPI.Models.Config
{
    public class ConfigResponseModel : IResponse
    {
        public ConfigResponseModel()
        {
            ServiceResult = new ResponseResultModel();
            ConfigKey = string.Empty;
            ConfigValue = string.Empty;
        }

        public ResponseResultModel ServiceResult { get; set; }
        public string ConfigKey { get; set; }
        public string ConfigValue { get; set; }
    }
}
