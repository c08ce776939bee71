namespace PacmanAPI.Models.Common
{
    /// <summary>
    /// Marks a model that the API sends back.
    /// </summary>
    public interface IResponse
    {
    }
}
