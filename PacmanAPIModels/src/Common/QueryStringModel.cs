/*
 * Holds one key-value pair; the empty constructor leaves both values null.
 */
namespace PacmanAPI.Models.Common
{
    public class QueryStringModel
    {
        public QueryStringModel()
        {
            
        }

        public string Key { get; set; }
        public string Value { get; set; }
    }
}
