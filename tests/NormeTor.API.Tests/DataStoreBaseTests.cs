/*
 * Exercises the shared store behaviour through FolderDataStore: where a store's folder goes, how
 * opens are counted, how Close, Remove and Dispose report to a manager, and that a saved file
 * reads back.
 */
using NormeTor.API.DataStore;
using NormeTor.API.Stubs;
using Xunit;

namespace NormeTor.API.Tests;

public class DataStoreBaseTests
{
    private class RecordingManager(string folder) : FolderDataStoreManager(folder), IDataStoreManagerInternal
    {
        public readonly List<string> Calls = [];
        public bool MarkClose(Guid id) { Calls.Add($"close {id}"); return true; }
        /// <summary>
        /// Returns false so the test can see Remove hand the manager's answer back.
        /// </summary>
        public bool MarkRemove(Guid id) { Calls.Add($"remove {id}"); return false; }
        public bool Delete(Guid transactionId) => throw new NotSupportedException();
    }

    [Fact]
    public void StoresFindTheirFoldersCountOpensAndReachTheManager()
    {
        using var host = new TestHost();
        var manager = new RecordingManager(host.Folder);
        var store = new FolderDataStore(manager, "first");
        var id = store.Id.ToString();
        // Stores nest by id: the first two characters, then the next six, then the whole id, so an
        // id starting 3f2504e0 lands in 3f, then 2504e0, then its own folder.
        Assert.Equal(Path.Combine(host.Folder, id[..2], id[2..8], id), store.Path);
        Assert.True(Directory.Exists(store.Path));
        Assert.NotEqual(store.Id, new FolderDataStore(manager, "first").Id);
        Assert.Equal(store.Path, new FolderDataStore(manager, store.Id).Path);

        var flat = Guid.NewGuid();
        Directory.CreateDirectory(Path.Combine(host.Folder, flat.ToString()));
        Assert.Equal(Path.Combine(host.Folder, flat.ToString()), new FolderDataStore(manager, flat).Path);
        // An id whose folder exists neither nested nor flat cannot be opened.
        Assert.Throws<IOException>(() => new FolderDataStore(manager, Guid.NewGuid()));

        store.IncrementOpenCounter();
        store.IncrementOpenCounter();
        store.DecrementOpenCounter();
        Assert.True(store.IsOpen);
        store.DecrementOpenCounter();
        store.DecrementOpenCounter();
        // The counter is not held at zero: two opens and three closes leave it at -1.
        Assert.Equal((-1, false), (store.OpenCounter, store.IsOpen));

        Assert.True(store.Close());
        Assert.False(store.Remove());
        Assert.True(store.IsRemoved);
        store.Dispose();
        // Dispose reports one more close after the explicit Close and Remove.
        Assert.Equal([$"close {id}", $"remove {id}", $"close {id}"], manager.Calls);
        Assert.True(new FolderDataStore(host.Manager, "plain").Close());

        store.SaveFile(store.Id, "a.bin", [1, 2, 3]);
        using var read = new MemoryStream();
        store.OpenFile(store.Id).CopyTo(read);
        Assert.Equal([1, 2, 3], read.ToArray());
    }
}
