/*
 * Resolves a service contract by its type; T must be a class that implements IService.
 */
namespace NormeTor.API.Services
{
    public interface IServiceResolver
    {
        T Resolve<T>() where T : class, IService;
    }
}
