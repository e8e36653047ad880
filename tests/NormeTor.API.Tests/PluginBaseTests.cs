/*
 * Checks what AbstractPluginBase gives every plugin: the settings kept from Init, the steps and
 * features worked out from the provider interfaces it implements, and the readers for statuses,
 * results, labels and errors in a transaction's store. Results are saved straight into that store
 * through the host, then read back through the plugin or through the carrier service. Missing
 * statuses, labels and results each have their own answer: Error, null or an exception.
 */
using NormeTor.API.Enums;
using NormeTor.API.Helpers;
using NormeTor.API.Objects;
using NormeTor.API.Plugin;
using Xunit;

namespace NormeTor.API.Tests;

public class PluginBaseTests
{
    /// <summary>
    /// Implements only the tracking provider, to show that tracking counts as a feature but not as
    /// a step.
    /// </summary>
    private class TrackingOnlyPlugin : AbstractPluginBase, IPluginProviderTracking
    {
        public Guid TrackingWaybill(Guid transactionId, TrackingQuery query) => Guid.Empty;
    }

    [Fact]
    public void LifecycleKeepsSettingsUsesTheHostStoreAndAdvertisesItsInterfaces()
    {
        using var host = new TestHost();
        Assert.Equal("test", host.Plugin.Name);
        Assert.Equal(PluginType.Carrier, host.Plugin.Type);
        Assert.Equal("T", host.Plugin.Configuration.GetValue("prefix"));
        Assert.Empty(host.Plugin.GetConfigurationOptions());
        // The step id that CreateShipment returns already has a Processing status when it is read
        // straight away.
        Assert.Equal(StepStatus.Processing, host.Plugin.GetShipmentStatus(host.TransactionId, host.Plugin.CreateShipment(host.TransactionId, new Order())));

        // Steps and features come in a fixed order, and Tracking appears only among the features.
        Assert.Equal([Step.Advice, Step.Shipment, Step.Waybill, Step.Pickup, Step.Label, Step.ReturnLabel],
            host.Plugin.GetPluginSteps());
        Assert.Equal([Feature.Advice, Feature.Shipment, Feature.Waybill, Feature.Pickup, Feature.Label, Feature.Tracking, Feature.ReturnLabel],
            host.Plugin.GetPluginFeatures());
        Assert.Empty(new TrackingOnlyPlugin().GetPluginSteps());
        Assert.Equal([Feature.Tracking], new TrackingOnlyPlugin().GetPluginFeatures());
    }

    [Fact]
    public void StatusAndResultsAreReadFromTheTransactionStore()
    {
        using var host = new TestHost();
        var (plugin, tid, id) = (host.Plugin, host.TransactionId, Guid.NewGuid());
        using (var store = host.Manager.Open(tid)) store.SaveStatus(id, StepStatus.Processing);
        host.Save(id, new ShipmentResult { Id = id, ErrorMessage = "shipment" });
        host.Save(id, new WaybillResult { Id = id, Waybill = "WB" });
        host.Save(id, new PickupResult { Id = id, PickupDate = new DateTime(2026, 1, 2) });
        host.Save(id, new TrackingWaybillResult { Id = id, Statuses = [] });
        host.Save(id, new AdviceResult { Id = id, Number = "A1" });
        // This result is saved under an unrelated id yet is found below: GetPickupDatesResult
        // lists the transaction's PickupListResults whatever id it is given.
        host.Save(Guid.NewGuid(), new PickupListResult { PickupDate = new DateTime(2026, 1, 3) });

        Assert.Equal(StepStatus.Processing, plugin.GetShipmentStatus(tid, id));
        // A step with no saved status reads as Error.
        Assert.Equal(StepStatus.Error, plugin.GetWaybillStatus(tid, Guid.NewGuid()));
        Assert.Equal("shipment", plugin.GetShipment(tid, id).ErrorMessage);
        Assert.Equal("WB", plugin.GetWaybill(tid, id).Waybill);
        Assert.Equal(new DateTime(2026, 1, 2), plugin.GetPickup(tid, id).PickupDate);
        Assert.NotNull(plugin.GetTrackingWaybill(tid, id).Statuses);
        Assert.Equal("A1", plugin.GetAdviceCancelResult(tid, id).Number);
        Assert.Equal(new DateTime(2026, 1, 3), Assert.Single(plugin.GetPickupDatesResult(tid, id)).PickupDate);

        var missing = Guid.NewGuid();
        // A missing result throws a plain Exception that names the result kind and the id.
        var e = Assert.Throws<Exception>(() => plugin.GetWaybill(tid, missing));
        Assert.Equal($"Waybill result object with id {missing} was not found.", e.Message);
        Assert.StartsWith("Tracking result", Assert.Throws<Exception>(() => plugin.GetTrackingWaybill(tid, missing)).Message);
    }

    [Fact]
    public void LabelsAreListedByStepAndReadInlineThenFromTheirFile()
    {
        using var host = new TestHost();
        var (plugin, tid, step) = (host.Plugin, host.TransactionId, Guid.NewGuid());
        var (inline, fromFile, other) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
        // The third argument also stores a file under the label's id, but the inline Base64 is
        // read first, so this label returns inline, not file.
        host.Save(inline, new LabelResult { Id = inline, GenerationId = step, Base64Label = Convert.ToBase64String("inline"u8) }, "file");
        host.Save(fromFile, new LabelResult { Id = fromFile, GenerationId = step }, "stored");
        host.Save(other, new LabelResult { Id = other, GenerationId = Guid.NewGuid() });

        // GetLabelResult keeps only labels whose GenerationId matches the step; both sides are
        // sorted so the check does not rest on listing order.
        Assert.Equal(new[] { inline, fromFile }.Order(), plugin.GetLabelResult(tid, step).Select(x => x.Id).Order());
        Assert.Equal("inline", TestHost.Text(plugin.GetLabel(tid, inline)));
        Assert.Equal("stored", TestHost.Text(plugin.GetLabel(tid, fromFile)));
        // A label with neither inline data nor a file gives null, and so does an unknown label id.
        Assert.Null(plugin.GetLabel(tid, other));
        Assert.Null(plugin.GetLabel(tid, Guid.NewGuid()));
        Assert.Empty(plugin.GetLabelResult(tid, Guid.NewGuid()));

        host.Save(inline, new ReturnLabelResult { Id = inline, GenerationId = step, Base64Label = Convert.ToBase64String("back"u8) });
        host.Save(fromFile, new ReturnLabelResult { Id = fromFile, GenerationId = other });
        Assert.Equal(inline, Assert.Single(plugin.GetReturnLabelResult(tid, step)).Id);
        Assert.Equal("back", TestHost.Text(plugin.GetReturnLabel(tid, inline)));
        // With no inline data, the return label falls back to the file saved earlier under the
        // same id, so files are shared by id across label kinds.
        Assert.Equal("stored", TestHost.Text(plugin.GetReturnLabel(tid, fromFile)));
        Assert.Null(plugin.GetReturnLabel(tid, other));
    }

    [Fact]
    public void ErrorsGatherFailedResultsOfEveryKindOldestFirst()
    {
        using var host = new TestHost();
        var (tid, shipment) = (host.TransactionId, Guid.NewGuid());
        // Results with ErrorCode 0 are left out; the others, including a stored ErrorResult, come
        // back in the order they were saved, oldest first.
        host.Save(Guid.NewGuid(), new ReturnLabelResult { ErrorCode = 5, ErrorMessage = "return label" });
        host.Save(shipment, new ShipmentResult { Id = shipment, ErrorCode = 2, ErrorMessage = "shipment" });
        host.Save(Guid.NewGuid(), new ShipmentResult { ErrorMessage = "not an error" });
        host.Save(Guid.NewGuid(), new AdviceResult { ErrorCode = 3, ErrorMessage = "advice" });
        host.Save(Guid.NewGuid(), new ErrorResult { ErrorCode = 4, ErrorMessage = "stored" });

        var errors = host.Carriers.GetErrors(tid, Guid.Empty);
        Assert.Equal(["return label", "shipment", "advice", "stored"], errors.Select(x => x.ErrorMessage));
        // ResultType carries the full name of the result's type.
        Assert.Equal(typeof(ReturnLabelResult).FullName, errors[0].ResultType);

        // A non-empty result id narrows the list to that one result.
        var error = Assert.Single(host.Carriers.GetErrors(tid, shipment));
        Assert.Equal((shipment, 2, typeof(ShipmentResult).FullName), (error.Id, error.ErrorCode, error.ResultType));
    }
}
