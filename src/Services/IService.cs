namespace NormeTor.API.Services
{
    /// <summary>
    /// Marker for every service contract that IServiceResolver can resolve.
    /// </summary>
    public interface IService
    {
    }
}
