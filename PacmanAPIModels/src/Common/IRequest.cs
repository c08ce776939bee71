namespace PacmanAPI.Models.Common
{
    /// <summary>
    /// Marks a model that is sent to the API.
    /// </summary>
    public interface IRequest
    {
    }
}
