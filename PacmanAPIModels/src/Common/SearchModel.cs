/*
 * Carries a single search term, which starts empty.
 */
namespace PacmanAPI.Models.Common
{
    public class SearchModel : IRequest
    {
        public SearchModel()
        {
            SearchTerm = string.Empty;
        }

        public string SearchTerm { get; set; }
    }
}
