// Stand-in for the back end: a workspace data store kept in its own folder on disk.
using System.Text;
using System.Text.Json;
using NormeTor.API.DataStore;
using NormeTor.API.Enums;
using NormeTor.API.Objects;

namespace NormeTor.API.Stubs;

/// <summary>
/// Workspace store in its own folder: objects as JSON under a folder named after their type, one
/// file per id; statuses and files kept by id.
/// </summary>
public class FolderDataStore : DataStoreBase
{
    public FolderDataStore(IDataStoreManager dataStoreManager, string name) : base(dataStoreManager, name)
    {
    }

    public FolderDataStore(IDataStoreManager dataStoreManager, Guid id) : base(dataStoreManager, id)
    {
    }

    public override bool SaveObject<T>(Guid id, T obj)
    {
        WriteFile(ObjectFile<T>(id), stream => JsonSerializer.Serialize(stream, obj));
        return true;
    }

    public override T LoadObject<T>(Guid id)
    {
        var file = ObjectFile<T>(id);
        return File.Exists(file) ? ReadObject<T>(file) : default!;
    }

    public override IEnumerable<T> ListObjectsByType<T>() => ListObjectsWithTimeByType<T>().Select(x => x.Value);

    /// <summary>
    /// The time of each object is its file's last write time, in UTC.
    /// </summary>
    public override IEnumerable<ObjectWithTime<T>> ListObjectsWithTimeByType<T>()
    {
        var folder = System.IO.Path.Combine(Path, typeof(T).FullName!);
        if (!Directory.Exists(folder)) return [];

        return Directory.GetFiles(folder, "*.json")
            .Select(file => new ObjectWithTime<T>(ReadObject<T>(file), File.GetLastWriteTimeUtc(file)))
            .ToList();
    }

    public override bool SaveStatus(Guid id, StepStatus value)
    {
        WriteFile(StatusFile(id), stream => stream.Write(Encoding.UTF8.GetBytes(value.ToString())));
        return true;
    }

    public override StepStatus GetStatus(Guid id, StepStatus def = StepStatus.Error)
    {
        var file = StatusFile(id);
        return File.Exists(file) ? Enum.Parse<StepStatus>(File.ReadAllText(file)) : def;
    }

    public override bool SaveFile(Guid id, string name, Stream input)
    {
        WriteFile(DataFile(id), input.CopyTo);
        return true;
    }

    public override Stream OpenFile(Guid id)
    {
        var file = DataFile(id);
        return File.Exists(file) ? File.OpenRead(file) : null!;
    }

    public override bool DeleteObject<T>(Guid id) => throw new NotSupportedException();
    public override bool SaveSetting(string name, string value) => throw new NotSupportedException();
    public override string GetSetting(string name) => throw new NotSupportedException();
    public override Guid[] ListAllFiles() => throw new NotSupportedException();
    public override string GetFileName(Guid id) => throw new NotSupportedException();
    public override bool DeleteFile(Guid id) => throw new NotSupportedException();
    public override string Dump() => throw new NotSupportedException();
    public override bool Delete() => throw new NotSupportedException();

    private string ObjectFile<T>(Guid id) => System.IO.Path.Combine(Path, typeof(T).FullName!, id + ".json");
    private string StatusFile(Guid id) => System.IO.Path.Combine(Path, "status", id.ToString());
    private string DataFile(Guid id) => System.IO.Path.Combine(Path, "files", id.ToString());

    private static T ReadObject<T>(string file)
    {
        using var stream = File.OpenRead(file);
        return JsonSerializer.Deserialize<T>(stream)!;
    }

    /// <summary>
    /// Writes beside the target and then moves into place, so a reader never sees half a file.
    /// </summary>
    private static void WriteFile(string file, Action<Stream> write)
    {
        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file)!);
        var temp = file + "." + Guid.NewGuid() + ".tmp";
        using (var stream = File.Create(temp))
        {
            write(stream);
        }
        File.Move(temp, file, true);
    }
}
