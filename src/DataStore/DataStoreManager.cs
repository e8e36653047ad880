using System;
using System.Collections.Generic;
using System.Linq;
using NormeTor.API.Enums;

namespace NormeTor.API.DataStore
{
    /// <summary>
    /// Store data store in workspaces.
    /// </summary>
    public interface IDataStoreManager
    {
        /// <summary>
        /// Root folder under which every workspace store folder is placed.
        /// </summary>
        string DataFolder { get; }

        /// <summary>
        /// Creates a new store with its own folder; the name is only descriptive.
        /// </summary>
        IDataStoreInstance Create(string name);
        /// <summary>
        /// Opens an existing store by its id.
        /// </summary>
        IDataStoreInstance Open(Guid transactionId);


        /// <summary>
        /// Store data to general store.
        /// </summary>
        /// <typeparam name="T">Data type.</typeparam>
        /// <param name="id">Object id.</param>
        /// <param name="obj">Object to save.</param>
        bool SaveObject<T>(Guid id, T obj);

        /// <summary>
        /// Load data from general store.
        /// </summary>
        /// <typeparam name="T">Data type.</typeparam>
        /// <param name="id">Object id.</param>
        /// <returns>Loaded object.</returns>
        T LoadObject<T>(Guid id);

        /// <summary>
        /// Load datas with given type from general store.
        /// </summary>
        /// <typeparam name="T">Data type.</typeparam>
        /// <returns>Loaded objects.</returns>
        IEnumerable<T> ListObjectsByType<T>();

        /// <summary>
        /// Delete object from general store.
        /// </summary>
        /// <typeparam name="T">Object type.</typeparam>
        /// <param name="id">Object id.</param>
        /// <returns>True if deleted.</returns>
        bool DeleteObject<T>(Guid id);

        /// <summary>
        /// Clears up stores marked as closed or removed.
        /// </summary>
        bool CleanUp();
    }

    /// <summary>
    /// Called back by stores so the manager can track close and remove requests by store id.
    /// </summary>
    public interface IDataStoreManagerInternal
    {
        /// <summary>
        /// Records that the store with this id was closed.
        /// </summary>
        bool MarkClose(Guid id);
        /// <summary>
        /// Records that the store with this id should be removed.
        /// </summary>
        bool MarkRemove(Guid id);
        /// <summary>
        /// Deletes the store with this id.
        /// </summary>
        bool Delete(Guid transactionId);
    }

    /// <summary>
    /// Makes store instances for a manager; used for both new and existing ids.
    /// </summary>
    public interface IDataStoreFactory
    {
        IDataStoreInstance Create(IDataStoreManager dataStoreManager,string name);

        IDataStoreInstance Open(IDataStoreManager dataStoreManager, Guid id);
    }

    /// <summary>
    /// Makes a data store manager.
    /// </summary>
    public interface IDataStoreManagerFactory
    {
        IDataStoreManager Create();
    }
}
