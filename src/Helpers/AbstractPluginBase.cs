/*
 * Base plugin that reads the outcome of each shipping step back out of a per-transaction data
 * store. Every lookup opens a store instance with DataManager.Open(transactionId) and disposes it
 * before returning. SetUp must therefore run before any lookup, because it fetches the data
 * manager from the service provider; Init only records name, type and configuration. The steps and
 * features a plugin reports come from the provider interfaces the concrete subclass implements.
 * Label bytes come from a stored Base64 string or, failing that, a stored file, and errors from
 * every result type are merged into one time-ordered list.
 */
using NormeTor.API.Configuration;
using NormeTor.API.DataStore;
using NormeTor.API.Enums;
using NormeTor.API.Objects;
using NormeTor.API.Plugin;

namespace NormeTor.API.Helpers;

public abstract class AbstractPluginBase : IPluginProviderError, IPlugin
{
    /// <summary>
    /// Copies in 1 MiB chunks until Read returns 0. Read may fill less than the buffer, so each
    /// pass writes only the bytes read: a 2.5 MiB input is written as 1 MiB, 1 MiB, then 0.5 MiB.
    /// </summary>
    private void CopyStream(Stream input, Stream output)
    {
        int read;
        const int BUFFER_SIZE = 1024 * 1024; //1Mb
        byte[] buffer = new byte[BUFFER_SIZE];

        while ((read = input.Read(buffer, 0, BUFFER_SIZE)) > 0)
        {
            output.Write(buffer, 0, read);
        }
    }

    /// <summary>
    /// A missing object throws rather than returning null; the message uses name, for example
    /// "Shipment result object with id … was not found." The using block still disposes the store
    /// when it throws.
    /// </summary>
    protected virtual TR GetGenericResult<TR>(Guid transactionId, Guid id, string name)
    {
        using IDataStoreInstance dataStore = DataManager.Open(transactionId);

        TR result = dataStore.LoadObject<TR>(id);
        if (result != null) return result;

        throw new Exception($"{name} result object with id {id} was not found.");
    }

    protected virtual StepStatus GenericGetStatus(Guid transactionId, Guid id)
    {
        using IDataStoreInstance dataStore = DataManager.Open(transactionId);
        
        // Status is looked up by id alone, so every status getter below that shares this helper
        // reads the same record for a given id.
        return dataStore.GetStatus(id, StepStatus.Error);
    }

    /// <summary>
    /// Order is fixed by the checks below, not by the subclass. Tracking is reported as a feature
    /// but never as a step. A plugin implementing none of these interfaces gets an empty array.
    /// </summary>
    protected virtual IEnumerable<Step> GetPluginStepsEnumerable()
    {
        if (this is IPluginProviderAdviceOrder)
            yield return Step.Advice;

        if (this is IPluginProviderShipment)
            yield return Step.Shipment;

        if (this is IPluginProviderWaybill)
            yield return Step.Waybill;

        if (this is IPluginProviderPickup)
            yield return Step.Pickup;

        if (this is IPluginProviderLabel)
            yield return Step.Label;

        if (this is IPluginProviderReturnLabel)
            yield return Step.ReturnLabel;
    }

    /// <summary>
    /// Same checks as the step list, with Tracking inserted between Label and ReturnLabel.
    /// </summary>
    private IEnumerable<Feature> GetPluginFeaturesEnumerable()
    {
        if (this is IPluginProviderAdviceOrder)
            yield return Feature.Advice;

        if (this is IPluginProviderShipment)
            yield return Feature.Shipment;

        if (this is IPluginProviderWaybill)
            yield return Feature.Waybill;

        if (this is IPluginProviderPickup)
            yield return Feature.Pickup;

        if (this is IPluginProviderLabel)
            yield return Feature.Label;

        if (this is IPluginProviderTracking)
            yield return Feature.Tracking;

        if (this is IPluginProviderReturnLabel)
            yield return Feature.ReturnLabel;
    }

    public PluginConfiguration Configuration { get; private set; }
    /// <summary>
    /// Stays null until SetUp runs, and also when the service provider has no
    /// IDataStoreManagerProvider. Any lookup would then fail with a NullReferenceException on Open.
    /// </summary>
    protected IDataStoreManager DataManager { get; private set; }
    protected IServiceProvider Services { get; private set; }
    public virtual string Name { get; private set; }
    public virtual PluginType Type { get; private set; }

    public virtual void Init(string name, PluginType type, PluginConfiguration configuration)
    {
        Name = name;
        Type = type;
        Configuration = configuration;
    }

    /// <summary>
    /// The default hands the collection back unchanged; an override can register its own services
    /// before returning it.
    /// </summary>
    public virtual object InitServices(object serviceCollection)
    {
        return serviceCollection;
    }

    public virtual void SetUp(IServiceProvider services)
    {
        Services = services;

        // The `as` cast with `?.` turns a missing or wrong-typed service into a null manager
        // instead of throwing here.
        DataManager = (services.GetService(typeof(IDataStoreManagerProvider)) as IDataStoreManagerProvider)?.DataManager;
    }

    public virtual void Start()
    {
    }

    public virtual void Stop()
    {
    }

    public virtual ParameterDescription[] GetConfigurationOptions()
    {
        return [];
    }

    /// <summary>
    /// Each call re-runs the type checks and builds a new array.
    /// </summary>
    public virtual Step[] GetPluginSteps() => GetPluginStepsEnumerable().ToArray();
    public virtual Feature[] GetPluginFeatures() => GetPluginFeaturesEnumerable().ToArray();

    public virtual StepStatus GetPreAdviceOrderStatus(Guid transactionId, Guid id) => GenericGetStatus(transactionId, id);
    public virtual AdviceResult GetPreAdviceResult(Guid transactionId, Guid id) => GetGenericResult<AdviceResult>(transactionId, id, "Advice");
    public virtual StepStatus GetAdviceOrderStatus(Guid transactionId, Guid id) => GenericGetStatus(transactionId, id);
    public virtual AdviceResult GetAdviceResult(Guid transactionId, Guid id) => GetGenericResult<AdviceResult>(transactionId, id, "Advice");
    public virtual StepStatus GetAdviceOrderCancelStatus(Guid transactionId, Guid id) => GenericGetStatus(transactionId, id);
    public virtual AdviceResult GetAdviceCancelResult(Guid transactionId, Guid id) => GetGenericResult<AdviceResult>(transactionId, id, "Advice");
    public virtual StepStatus GetShipmentStatus(Guid transactionId, Guid id) => GenericGetStatus(transactionId, id);
    public virtual ShipmentResult GetShipment(Guid transactionId, Guid id) => GetGenericResult<ShipmentResult>(transactionId, id, "Shipment");
    public virtual StepStatus GetWaybillStatus(Guid transactionId, Guid id) => GenericGetStatus(transactionId, id);
    public virtual WaybillResult GetWaybill(Guid transactionId, Guid id) => GetGenericResult<WaybillResult>(transactionId, id, "Waybill");

    public virtual StepStatus GetPickupDatesStatus(Guid transactionId, Guid id) => GenericGetStatus(transactionId, id);

    /// <summary>
    /// The id does not select anything here: every PickupListResult stored under the transaction is
    /// returned, and id appears only in the exception message.
    /// </summary>
    public virtual PickupListResult[] GetPickupDatesResult(Guid transactionId, Guid id)
    {
        using IDataStoreInstance dataStore = DataManager.Open(transactionId);

        IEnumerable<PickupListResult> result = dataStore.ListObjectsByType<PickupListResult>();
        if (result != null) return result.ToArray();

        throw new Exception($"Pickup result object with id {id} was not found.");
    }

    public virtual StepStatus GetPickupStatus(Guid transactionId, Guid id) => GenericGetStatus(transactionId, id);
    public virtual PickupResult GetPickup(Guid transactionId, Guid id) => GetGenericResult<PickupResult>(transactionId, id, "Pickup");
    public virtual StepStatus GetLabelStatus(Guid transactionId, Guid id) => GenericGetStatus(transactionId, id);

    public virtual LabelResult[] GetLabelResult(Guid transactionId, Guid id)
    {
        using IDataStoreInstance dataStore = DataManager.Open(transactionId);
        // Matches on GenerationId, so one id collects every label produced by the same generation
        // run. It yields an empty array when none match.
        return dataStore.ListObjectsByType<LabelResult>().Where(x => x.GenerationId == id).ToArray();
    }

    public virtual byte[] GetLabel(Guid transactionId, Guid labelId)
    {
        using IDataStoreInstance dataStore = DataManager.Open(transactionId);

        LabelResult labelResult = dataStore.LoadObject<LabelResult>(labelId);
        // An unknown labelId returns null, unlike GetGenericResult, which throws.
        if (labelResult == null) return null;

        // An inline Base64 payload takes priority over a stored file. Convert.FromBase64String
        // throws FormatException if the text is not valid Base64.
        if (!string.IsNullOrEmpty(labelResult.Base64Label))
        {
            // Debug.Print is conditional on DEBUG, so this line does nothing in release builds.
            System.Diagnostics.Debug.Print($"Decoding with {labelResult.Base64Label.Length}");

            return Convert.FromBase64String(labelResult.Base64Label);
        }

        using Stream stream = dataStore.OpenFile(labelId);
        if (stream != null)
        {
            using MemoryStream memoryStream = new MemoryStream();
            // The file is buffered fully into memory so the stream can be disposed before the byte
            // array is returned.
            CopyStream(stream, memoryStream);

            return memoryStream.ToArray();
        }

        return null;
    }

    public virtual StepStatus GetTrackingWaybillStatus(Guid transactionId, Guid id) => GenericGetStatus(transactionId, id);
    public virtual TrackingWaybillResult GetTrackingWaybill(Guid transactionId, Guid id) => GetGenericResult<TrackingWaybillResult>(transactionId, id, "Tracking");

    /// <summary>
    /// The default does nothing; a plugin that keeps tracking state overrides this.
    /// </summary>
    public virtual void StopTrackingWaybill(Guid transactionId, TrackingQuery query)
    {

    }

    public virtual StepStatus GetReturnLabelStatus(Guid transactionId, Guid id) => GenericGetStatus(transactionId, id);

    public virtual ReturnLabelResult[] GetReturnLabelResult(Guid transactionId, Guid id)
    {
        using IDataStoreInstance dataStore = DataManager.Open(transactionId);
        // Same GenerationId filter as GetLabelResult, applied to return labels.
        return dataStore.ListObjectsByType<ReturnLabelResult>().Where(x => x.GenerationId == id).ToArray();
    }

    public virtual byte[] GetReturnLabel(Guid transactionId, Guid labelId)
    {
        using IDataStoreInstance dataStore = DataManager.Open(transactionId);

        // Mirrors GetLabel: null for an unknown id, Base64 first, then the stored file, else null.
        ReturnLabelResult labelResult = dataStore.LoadObject<ReturnLabelResult>(labelId);
        if (labelResult == null) return null;

        if (!string.IsNullOrEmpty(labelResult.Base64Label))
        {
            System.Diagnostics.Debug.Print($"Decoding with {labelResult.Base64Label.Length}");

            return Convert.FromBase64String(labelResult.Base64Label);
        }

        using Stream stream = dataStore.OpenFile(labelId);
        if (stream != null)
        {
            using MemoryStream memoryStream = new MemoryStream();
            CopyStream(stream, memoryStream);

            return memoryStream.ToArray();
        }

        return null;
    }
    /// <summary>
    /// Stored ErrorResult entries are merged with every other result type whose ErrorCode is
    /// non-zero, each converted to ErrorResult while keeping its stored time. For example, an
    /// ErrorResult at T0 and a ShipmentResult with ErrorCode 5 at T1 give two entries; a
    /// ShipmentResult with ErrorCode 0 is left out. Union also drops entries that the default
    /// comparer of ObjectWithTime&lt;ErrorResult&gt; sees as equal.
    /// </summary>
    public ErrorResult[] GetErrors(Guid transactionId, Guid id)
    {
        using IDataStoreInstance dataStore = DataManager.Open(transactionId);

        // Collect data from all types, checking ErrorCode!=0 and converting to the same object.
        var list = dataStore.ListObjectsWithTimeByType<ErrorResult>()
            .Union(dataStore.ListObjectsWithTimeByType<AdviceResult>().Where(x => x.Value.ErrorCode != 0).Select(x => new ObjectWithTime<ErrorResult>(new ErrorResult(x.Value), x.Time)))
            .Union(dataStore.ListObjectsWithTimeByType<ShipmentResult>().Where(x => x.Value.ErrorCode != 0).Select(x => new ObjectWithTime<ErrorResult>(new ErrorResult(x.Value), x.Time)))
            .Union(dataStore.ListObjectsWithTimeByType<WaybillResult>().Where(x => x.Value.ErrorCode != 0).Select(x => new ObjectWithTime<ErrorResult>(new ErrorResult(x.Value), x.Time)))
            .Union(dataStore.ListObjectsWithTimeByType<PickupListResult>().Where(x => x.Value.ErrorCode != 0).Select(x => new ObjectWithTime<ErrorResult>(new ErrorResult(x.Value), x.Time)))
            .Union(dataStore.ListObjectsWithTimeByType<PickupResult>().Where(x => x.Value.ErrorCode != 0).Select(x => new ObjectWithTime<ErrorResult>(new ErrorResult(x.Value), x.Time)))
            .Union(dataStore.ListObjectsWithTimeByType<LabelResult>().Where(x => x.Value.ErrorCode != 0).Select(x => new ObjectWithTime<ErrorResult>(new ErrorResult(x.Value), x.Time)))
            .Union(dataStore.ListObjectsWithTimeByType<ReturnLabelResult>().Where(x => x.Value.ErrorCode != 0).Select(x => new ObjectWithTime<ErrorResult>(new ErrorResult(x.Value), x.Time))).ToList();

        // Guid.Empty means no filter, so every error in the transaction is returned.
        if (id != Guid.Empty)
            list = list.Where(x => x.Value.Id == id).ToList();

        // OrderBy is stable, so entries with equal times keep their merge order: stored errors
        // first, then advice, shipment, waybill, pickup list, pickup, label and return label.
        return list.OrderBy(x => x.Time).Select(x => x.Value).ToArray();
    }
}
