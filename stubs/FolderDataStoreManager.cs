// Stand-in for the back end: the manager of the workspace stores, each a FolderDataStore under DataFolder.
using NormeTor.API.DataStore;

namespace NormeTor.API.Stubs;

/// <summary>
/// Makes and opens FolderDataStores under one folder, and provides itself as the data manager.
/// </summary>
public class FolderDataStoreManager : IDataStoreManager, IDataStoreManagerProvider
{
    public FolderDataStoreManager(string dataFolder)
    {
        DataFolder = dataFolder;
    }

    public string DataFolder { get; }

    public IDataStoreManager DataManager => this;

    public IDataStoreInstance Create(string name) => new FolderDataStore(this, name);

    public IDataStoreInstance Open(Guid transactionId) => new FolderDataStore(this, transactionId);

    public bool SaveObject<T>(Guid id, T obj) => throw new NotSupportedException();
    public T LoadObject<T>(Guid id) => throw new NotSupportedException();
    public IEnumerable<T> ListObjectsByType<T>() => throw new NotSupportedException();
    public bool DeleteObject<T>(Guid id) => throw new NotSupportedException();
    public bool CleanUp() => throw new NotSupportedException();
}
