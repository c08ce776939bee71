/*
 * Carries the outcome of a call. Success starts false, so a result counts as failed until it is
 * set to true, and ErrorCode starts at 0.
 */
namespace PacmanAPI.Models.Common
{
    public class ResponseResultModel : IResponse
    {
        public ResponseResultModel()
        {
            Success = false;
            ErrorMessage = string.Empty;
        }

        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public int ErrorCode { get; set; }
        public string InternalErrorMessage { get; set; }
    }
}
