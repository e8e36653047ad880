/*
 * Provides an in-process plugin and host so client tests run real steps against a store in a
 * temporary folder. TestHost registers a FolderDataStoreManager in a service collection and takes
 * TestPlugin through Init, InitServices, SetUp and Start. It then builds the Carriers and Advice
 * fronts over the plugin and begins one transaction. Every TestPlugin step goes through Run, which
 * records the step as Processing and, unless Processing is the requested outcome, finishes it on a
 * background task by saving the results and then the final status. Dispose stops the plugin and
 * removes the folder.
 */
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using NormeTor.API.Configuration;
using NormeTor.API.DataStore;
using NormeTor.API.Enums;
using NormeTor.API.Helpers;
using NormeTor.API.Objects;
using NormeTor.API.Plugin;
using NormeTor.API.Services;
using NormeTor.API.Stubs;

namespace NormeTor.API.Tests;

/// <summary>
/// A plugin with every provider interface whose steps end as the test sets: after Delay, with
/// Outcome (Processing never ends), failed results carrying Message.
/// </summary>
public class TestPlugin : AbstractPluginBase, IPluginProviderAdviceOrder, IPluginProviderShipment,
    IPluginProviderWaybill, IPluginProviderPickup, IPluginProviderLabel, IPluginProviderTracking,
    IPluginProviderReturnLabel
{
    /// <summary>
    /// Run reads these three once when a step starts, so changing them mid-test affects only later
    /// steps, not one already waiting on its delay.
    /// </summary>
    public StepStatus Outcome = StepStatus.Success;
    public TimeSpan Delay = TimeSpan.Zero;
    public string Message = "carrier refused";

    public Guid PreAdviceOrder(Guid transactionId, Order order) => Run(transactionId, id => new[] { new AdviceResult { Id = id, Number = "PRE" } });
    public Guid AdviceOrder(Guid transactionId, Order order) => Run(transactionId, id => new[] { new AdviceResult { Id = id, Number = "ADV" } });
    public Guid AdviceOrderCancel(Guid transactionId, Order order) => Run(transactionId, id => new[] { new AdviceResult { Id = id, Number = "CANCEL" } });
    public Guid CreateShipment(Guid transactionId, Order order) => Run(transactionId, id => new[] { new ShipmentResult { Id = id } });
    public Guid CreateWaybill(Guid transactionId, Shipment shipment) => Run(transactionId, id => new[] { new WaybillResult { Id = id, Waybill = "WB1" } });
    public Guid GetPickupDates(Guid transactionId, Shipment shipment) => Run(transactionId, id => new[] { new PickupListResult { Id = id, PickupDate = new DateTime(2026, 12, 24) } });
    public Guid SelectPickup(Guid transactionId, PickupSelect date) => Run(transactionId, id => new[] { new PickupResult { Id = id, PickupDate = date.PickupDate } });
    public Guid TrackingWaybill(Guid transactionId, TrackingQuery query) => Run(transactionId, id =>
        new[] { new TrackingWaybillResult { Id = id, Statuses = [new TrackingWaybillStatus { Status = TrackingStatus.Delivered }] } });
    public Guid CreateLabel(Guid transactionId) => Run(transactionId, id => Labels<LabelResult>(id));
    public Guid CreateReturnLabel(Guid transactionId) => Run(transactionId, id => Labels<ReturnLabelResult>(id));

    /// <summary>
    /// Builds two labels, each with its own ErrorMessage even on success, and ties both to the step
    /// through GenerationId; the two casts let one method fill either label type.
    /// </summary>
    private T[] Labels<T>(Guid stepId) where T : BaseResult, new() => new[] { 1, 2 }.Select(n =>
    {
        var label = new T { Id = Guid.NewGuid(), ErrorMessage = $"label {n}" };
        (label as LabelResult)?.GenerationId = stepId;
        (label as ReturnLabelResult)?.GenerationId = stepId;
        return label;
    }).ToArray();

    private Guid Run<T>(Guid transactionId, Func<Guid, T[]> results) where T : BaseResult
    {
        // The step id is what the caller gets back and the key its status is stored under; results
        // get their own ids.
        var stepId = Guid.NewGuid();
        // The Processing status is saved before returning, so the first status read after the call
        // finds the step rather than nothing.
        using (var store = DataManager.Open(transactionId)) store.SaveStatus(stepId, StepStatus.Processing);
        // The fields are copied here because the background task runs later and the test may
        // already have changed them.
        var (outcome, delay, message) = (Outcome, Delay, Message);
        // No task is started, so the status stays Processing for good; the timeout test relies on
        // this.
        if (outcome == StepStatus.Processing) return stepId;
        Task.Run(async () =>
        {
            await Task.Delay(delay);
            using var store = DataManager.Open(transactionId);
            foreach (var result in results(stepId))
            {
                result.TransactionId = transactionId;
                // For example, a shipment result has no message and gets Message ("carrier
                // refused"), while a label keeps "label 1".
                if (outcome == StepStatus.Error) (result.ErrorCode, result.ErrorMessage) = (1, result.ErrorMessage ?? message);
                store.SaveObject(result.Id, result);
            }
            // The status is saved last, so by the time the step shows Success or Error all its
            // results are already in the store.
            store.SaveStatus(stepId, outcome);
        });
        return stepId;
    }
}

/// <summary>
/// A TestPlugin set up as a host would: its store manager in a ServiceCollection, a service front
/// over it, and one transaction begun.
/// </summary>
public sealed class TestHost : IDisposable
{
    /// <summary>
    /// A fresh GUID per host keeps each test's store apart, even when tests run in parallel.
    /// </summary>
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "normetor-tests", Guid.NewGuid().ToString());
    public readonly FolderDataStoreManager Manager;
    public readonly TestPlugin Plugin = new();
    public readonly PluginConfiguration Configuration = new() { Parameters = [new Parameter("prefix", "T")] };
    public readonly ICarriers Carriers;
    public readonly IAdvice Advice;
    public readonly Guid TransactionId;

    public TestHost()
    {
        Manager = new FolderDataStoreManager(Folder);
        var services = new ServiceCollection();
        // This must come before BuildServiceProvider, since a provider built earlier would not
        // include the registration.
        services.AddSingleton<IDataStoreManagerProvider>(Manager);
        Plugin.Init("test", PluginType.Carrier, Configuration);
        Plugin.InitServices(services);
        Plugin.SetUp(services.BuildServiceProvider());
        Plugin.Start();
        Carriers = PluginService.Create<ICarriers>(Plugin, Manager);
        Advice = PluginService.Create<IAdvice>(Plugin, Manager);
        // Every call made in a test uses this one transaction, so its results accumulate in the
        // same store.
        TransactionId = Carriers.BeginTransaction(Guid.NewGuid(), "test");
    }

    /// <summary>
    /// Saves into the transaction's store as a plugin would; a short pause keeps file times apart.
    /// </summary>
    public void Save<T>(Guid id, T obj, string? file = null)
    {
        using var store = Manager.Open(TransactionId);
        store.SaveObject(id, obj);
        if (file != null) store.SaveFile(id, "label.txt", Encoding.UTF8.GetBytes(file));
        Thread.Sleep(20);
    }

    /// <summary>
    /// Renders null as "(null)" so a missing file reads clearly in an assertion message.
    /// </summary>
    public static string Text(byte[]? bytes) => bytes == null ? "(null)" : Encoding.UTF8.GetString(bytes);

    public void Dispose()
    {
        Plugin.Stop();
        // An IOException on delete is swallowed so that teardown can't fail a test that already
        // passed.
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }
}
