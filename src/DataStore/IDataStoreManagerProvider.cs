/*
 * Exposes one IDataStoreManager through a read-only DataManager property.
 */
namespace NormeTor.API.DataStore
{
    public interface IDataStoreManagerProvider
    {
        IDataStoreManager DataManager { get; }
    }
}
