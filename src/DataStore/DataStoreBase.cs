/*
 * Abstract base for a workspace data store: subclasses store objects, settings, step statuses and
 * files, while the base handles identity, folder location, open counting and lifecycle. One
 * constructor makes a new store with a fresh Guid and creates its folder. The other reopens a
 * store by id and has to find an existing folder. Close and Remove pass to the manager only when
 * it also implements IDataStoreManagerInternal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NormeTor.API.Enums;
using NormeTor.API.Objects;

namespace NormeTor.API.DataStore
{
    public abstract class DataStoreBase : IDataStoreInstance
    {
        public abstract bool SaveObject<T>(Guid id, T obj);

        public abstract T LoadObject<T>(Guid id);
        public abstract IEnumerable<T> ListObjectsByType<T>();
        public abstract IEnumerable<ObjectWithTime<T>> ListObjectsWithTimeByType<T>();

        public abstract bool DeleteObject<T>(Guid id);

        public abstract bool SaveSetting(string name, string value);

        public abstract string GetSetting(string name);

        public abstract bool SaveStatus(Guid id, StepStatus value);

        public abstract StepStatus GetStatus(Guid id, StepStatus def = StepStatus.Error);

        public abstract bool SaveFile(Guid id, string name, Stream input);

        public abstract Guid[] ListAllFiles();

        public abstract string GetFileName(Guid id);

        public abstract Stream OpenFile(Guid id);
        public abstract bool DeleteFile(Guid id);
        public abstract string Dump();
        public abstract bool Delete();

        #region Implemented

        /// <summary>
        /// Makes a new store with a fresh Guid and a nested folder under Manager.DataFolder built
        /// from the Guid text. For example, an id starting "3f2a91c0" gives
        /// DataFolder/3f/2a91c0/&lt;full id&gt;, where Substring(2, 6) takes characters 2 to 7.
        /// </summary>
        protected DataStoreBase(IDataStoreManager dataStoreManager, string name)
        {
            this.Manager = dataStoreManager;
            Id = Guid.NewGuid();
            this.Name = name;

            // Create folders
            var fullPath = System.IO.Path.Combine(Manager.DataFolder,
                Id.ToString().Substring(0, 2),
                Id.ToString().Substring(2, 6),
                Id.ToString());

            // Directory.CreateDirectory also creates missing parent levels, so both outer folders
            // appear in one call.
            if (!Directory.Exists(fullPath))
            {
                Directory.CreateDirectory(fullPath);
            }

            Path = fullPath;
        }

        /// <summary>
        /// Reopens an existing store. Name is left null here, and PreparePath throws IOException if
        /// no folder is found.
        /// </summary>
        protected DataStoreBase(IDataStoreManager dataStoreManager, Guid id)
        {
            Manager = dataStoreManager;
            Id = id;
            if (Path == null)
            {
                Path = PreparePath();
            }
        }

        public Guid Id { get; protected set; }
        public string Name { get; protected set; }

        public IDataStoreManager Manager { get; }

        /// <summary>
        /// A store is open while OpenCounter is above zero. The base class changes it only through
        /// IncrementOpenCounter and DecrementOpenCounter.
        /// </summary>
        public virtual bool IsOpen => OpenCounter > 0;
        public virtual int OpenCounter { get; protected set; }

        public bool IsRemoved { get; protected set; }

        public string Path { get; protected set; }

        /// <summary>
        /// Dispose only calls Close and does not change OpenCounter.
        /// </summary>
        public virtual void Dispose()
        {
            this.Close();
        }

        public virtual void DecrementOpenCounter()
        {
            OpenCounter--;
        }

        public virtual void IncrementOpenCounter()
        {
            OpenCounter++;
        }

        public virtual bool Close()
        {
            // Without IDataStoreManagerInternal nothing is recorded, and Close still reports true.
            if (Manager is IDataStoreManagerInternal manager)
            {
                return manager.MarkClose(Id);
            }

            return true;
        }

        public virtual bool Remove()
        {
            // IsRemoved is set before the manager is told, so it stays true even when MarkRemove
            // returns false.
            IsRemoved = true;
            if (Manager is IDataStoreManagerInternal manager)
            {
                return manager.MarkRemove(Id);
            }

            return true;
        }

        public virtual bool SaveFile(Guid id, string name, byte[] input)
        {
            // The MemoryStream is disposed as soon as the Stream overload returns, so that
            // overload has to finish reading before it returns.
            using (var memoryStream = new MemoryStream(input))
            {
                return this.SaveFile(id, name, memoryStream);
            }
        }

        /// <summary>
        /// Tries the flat layout DataFolder/&lt;id&gt; first, then the nested layout that the
        /// name-taking constructor creates.
        /// </summary>
        protected virtual string PreparePath()
        {
            // path to simple structured directory with all data - workspaces.
            var path = System.IO.Path.Combine(Manager.DataFolder, Id.ToString());

            if (Directory.Exists(path))
            {
                return path;
            }

            path = System.IO.Path.Combine(Manager.DataFolder,
                Id.ToString().Substring(0, 2),
                Id.ToString().Substring(2, 6),
                Id.ToString());

            if (Directory.Exists(path))
            {
                return path;
            }

            throw new IOException("Store path not found.");
        }

        #endregion
    }
}
