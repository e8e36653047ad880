using System;
using System.Collections.Generic;
using System.IO;
using NormeTor.API.Enums;
using NormeTor.API.Objects;

namespace NormeTor.API.DataStore
{

    /// <summary>
    /// Descriptor for Carrier storage. Each workspace should have its own storage instance.
    /// It presents interface for storing data (input files, engine output, etc.)
    /// 
    /// Data store should have open status (opend for use).
    /// Opened data store can not be removed, open status should be removed
    /// first and then data store can be removed physically.
    /// </summary>
    public interface IDataStoreInstance : IDisposable
    {
        /// <summary>
        /// Unique Id.
        /// </summary>
        Guid Id { get; }
        /// <summary>
        /// Store name (only for documentation purposes).
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Opened store can not be removed.
        /// </summary>
        bool IsOpen { get;  }

        /// <summary>
        /// Folder on disk that holds this store's data.
        /// </summary>
        string Path { get;  }
        /// <summary>
        /// Manager that created or opened this store and receives its close and remove marks.
        /// </summary>
        IDataStoreManager Manager { get;  }

        /// <summary>
        /// Number of outstanding opens; IsOpen depends on it being above zero.
        /// </summary>
        int OpenCounter { get; }
        /// <summary>
        /// Set once Remove has been called, even while the store is still open.
        /// </summary>
        bool IsRemoved { get;  }

        /// <summary>
        /// Store public data to data store.
        /// </summary>
        /// <typeparam name="T">Data type.</typeparam>
        /// <param name="id">Object id.</param>
        /// <param name="obj">Published object (data).</param>
        bool SaveObject<T>(Guid id, T obj);

        /// <summary>
        /// Load public data from data store.
        /// </summary>
        /// <typeparam name="T">Data type.</typeparam>
        /// <param name="id">Object id.</param>
        /// <returns>Loaded object.</returns>
        T LoadObject<T>(Guid id);

        /// <summary>
        /// Load public datas from data store.
        /// </summary>
        /// <typeparam name="T">Data type.</typeparam>
        /// <returns>Loaded object.</returns>
        IEnumerable<T> ListObjectsByType<T>();

        /// <summary>
        /// Same as ListObjectsByType, with a time kept for each object.
        /// </summary>
        IEnumerable<ObjectWithTime<T>> ListObjectsWithTimeByType<T>();

        /// <summary>
        /// Delete object from data store.
        /// </summary>
        /// <typeparam name="T">Object type.</typeparam>
        /// <param name="id">Object id.</param>
        /// <returns>True if deleted.</returns>
        bool DeleteObject<T>(Guid id);

        /// <summary>
        /// Save setting name-value pair.
        /// </summary>
        /// <param name="name">setting name</param>
        /// <param name="value">string value</param>
        /// <returns>True if stored.</returns>
        bool SaveSetting(string name, string value);

        /// <summary>
        /// Retrieve setting for given name.
        /// </summary>
        /// <param name="name">Setting name.</param>
        /// <returns>Setting value.</returns>
        string GetSetting(string name);

        /// <summary>
        /// Save status.
        /// </summary>
        /// <param name="id">Guid</param>
        /// <param name="value">StepStatus</param>
        bool SaveStatus(Guid id, StepStatus value);
        /// <summary>
        /// Retrieve step status.
        /// </summary>
        /// <param name="id">Step id.</param>
        /// <param name="def">Status to return if status is not found.</param>
        /// <returns>Step status.</returns>
        StepStatus GetStatus(Guid id, StepStatus def = StepStatus.Error);

        /// <summary>
        /// Save file to the data store.
        /// </summary>
        /// <param name="id">Step id.</param>
        /// <param name="input">File.</param>
        bool SaveFile(Guid id, string name, Stream input);

        /// <summary>
        /// Save file to the data store.
        /// </summary>
        /// <param name="id">Step id.</param>
        /// <param name="input">File.</param>
        bool SaveFile(Guid id, string name, byte[] input);
        /// <summary>
        /// List all file ids.
        /// </summary>
        /// <returns>Array of file id.</returns>
        Guid[] ListAllFiles();
        /// <summary>
        /// Get file name.
        /// </summary>
        /// <param name="id">File id.</param>
        /// <returns>File name.</returns>
        string GetFileName(Guid id);
        /// <summary>
        /// Read saved file.
        /// </summary>
        /// <param name="id">Step id.</param>
        /// <returns>Stream with saved file.</returns>
        Stream OpenFile(Guid id);
        /// <summary>
        /// Delete file from data store.
        /// </summary>
        /// <param name="id">File id.</param>
        bool DeleteFile(Guid id);

        /// <summary>
        /// Get store system location.
        /// </summary>
        /// <returns>Sting with location.</returns>
        string Dump();

        /// <summary>
        /// Close data store.
        /// </summary>
        /// <returns>True if changed status is saved (if needed).</returns>
        bool Close();

        /// <summary>
        /// Remove data store.
        /// </summary>
        /// <returns>True if changed status is saved (if needed).</returns>
        bool Remove();

        /// <summary>
        /// Each increment should be matched by a decrement so the store can later be removed.
        /// </summary>
        void IncrementOpenCounter();

        /// <summary>
        /// Counterpart of IncrementOpenCounter.
        /// </summary>
        void DecrementOpenCounter();

        /// <summary>
        /// Physically deletes the store data, separate from Remove, which only marks it.
        /// </summary>
        bool Delete();
    }
}
