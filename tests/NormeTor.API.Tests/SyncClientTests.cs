/*
 * Drives the synchronous wrappers of the carrier and advice clients against TestHost's TestPlugin,
 * steering each step through the plugin's Outcome and Delay fields. Each test builds its own host
 * and transaction and starts steps through Carriers or Advice. It checks three cases: a successful
 * step yields the plugin's results, a failed one raises LogicException carrying the transaction,
 * request and failed result, and a step left in Processing runs into the given timeout. Outcome
 * changes between calls within a test, and each call uses the value current when it starts.
 */
using NormeTor.API.Enums;
using NormeTor.API.Exceptions;
using NormeTor.API.Helpers;
using NormeTor.API.Objects;
using Xunit;

namespace NormeTor.API.Tests;

public class SyncClientTests
{
    /// <summary>
    /// These requests are shared, and tests compare them by reference with Assert.Same, so a thrown
    /// exception must carry the very instance that was passed in.
    /// </summary>
    private static readonly Order Order = new() { Parcels = [new Package { Weight = 1 }] };
    /// <summary>
    /// Its date equals the one TestPlugin puts in every pickup list result, so comparisons with
    /// Pickup.PickupDate hold for both the list and the selection.
    /// </summary>
    private static readonly PickupSelect Pickup = new() { PickupDate = new DateTime(2026, 12, 24) };

    private static LogicException Fails(Action call) => Assert.Throws<LogicException>(call);

    [Fact]
    public void CarrierClientPollsEachStepToItsResult()
    {
        using var host = new TestHost();
        var (api, tid) = (host.Carriers, host.TransactionId);
        // 250 ms keeps the shipment step in Processing for a while, so the sync call has to wait
        // past that state before the result appears.
        host.Plugin.Delay = TimeSpan.FromMilliseconds(250);

        Assert.Equal(tid, api.CreateShipmentSync(tid, Order).TransactionId);
        host.Plugin.Delay = TimeSpan.Zero;
        Assert.Equal("WB1", api.CreateWaybillSync(tid, Order).Waybill);
        Assert.Equal(Pickup.PickupDate, Assert.Single(api.GetPickupListSync(tid, Order)).PickupDate);
        // This gives two results, against one in the advice test, where no earlier pickup call ran
        // in the same transaction.
        Assert.Equal(2, api.GetPickupList(tid, Order).Length);
        Assert.Equal(Pickup.PickupDate, api.SelectPickupSync(tid, Pickup).PickupDate);
        Assert.Equal(TrackingStatus.Delivered, Assert.Single(api.TrackingWaybillSync(tid, new TrackingQuery()).Statuses!).Status);
    }

    [Fact]
    public void FailedCarrierStepGivesLogicExceptionWithItsContext()
    {
        using var host = new TestHost();
        var (api, tid) = (host.Carriers, host.TransactionId);
        host.Plugin.Outcome = StepStatus.Error;

        var e = Fails(() => api.CreateShipmentSync(tid, Order));
        Assert.Equal("carrier refused", e.Message);
        Assert.Equal(ExceptionCode.ExternalResponse, e.Code);
        Assert.Equal(tid, e.TransactionId);
        Assert.Same(Order, e.Request);
        // ErrorCode 1 is what TestPlugin.Run writes on every result of a failed step.
        Assert.Equal(1, Assert.IsType<ShipmentResult>(e.Response).ErrorCode);
        Assert.Same(Pickup, Fails(() => api.SelectPickupSync(tid, Pickup)).Request);
        Assert.IsType<WaybillResult>(Fails(() => api.CreateWaybillSync(tid, Order)).Response);
        // On a failed step the pickup list wrapper returns null instead of throwing like the other
        // wrappers.
        Assert.Null(api.GetPickupListSync(tid, Order));
    }

    [Fact]
    public void StepThatNeverEndsTimesOut()
    {
        using var host = new TestHost();
        host.Plugin.Outcome = StepStatus.Processing;

        // Outcome Processing means the plugin never saves a final status, so only the passed
        // timeout ends these calls.
        Assert.Throws<TimeoutException>(() =>
            host.Carriers.TrackingWaybillSync(host.TransactionId, new TrackingQuery(), TimeSpan.FromMilliseconds(300)));
        Assert.Throws<TimeoutException>(() => host.Carriers.CreateLabelSync(host.TransactionId, TimeSpan.FromMilliseconds(300)));
    }

    [Fact]
    public void AdviceClientRunsEachStepAndReportsFailure()
    {
        using var host = new TestHost();
        var (api, tid) = (host.Advice, host.TransactionId);

        Assert.Equal("PRE", api.PreAdviceOrderSync(tid, Order).Number);
        Assert.Equal("ADV", api.AdviceOrderSync(tid, Order).Number);
        Assert.Equal("CANCEL", api.AdviceOrderCancelSync(tid, Order).Number);
        Assert.Single(api.GetPickupList(tid, Order));
        Assert.Equal(Pickup.PickupDate, api.SelectPickupSync(tid, Pickup).PickupDate);

        host.Plugin.Outcome = StepStatus.Error;
        var e = Fails(() => api.AdviceOrderSync(tid, Order));
        Assert.Equal((tid, "carrier refused"), (e.TransactionId, e.Message));
        Assert.Same(Order, e.Request);
        Assert.Null(api.GetPickupListSync(tid, Order));
    }

    [Fact]
    public void LabelClientGivesTheLabelsOrJoinsTheirMessages()
    {
        using var host = new TestHost();
        var (api, tid) = (host.Carriers, host.TransactionId);

        var labels = api.CreateLabelSync(tid);
        Assert.Equal(2, labels.Length);
        // GenerationId holds the creating step's id, so asking for it returns the same two labels;
        // ids are sorted so the order of the returned labels doesn't matter.
        Assert.Equal(labels.OrderBy(x => x.Id).Select(x => x.Id), api.GetLabelResult(tid, labels[0].GenerationId).OrderBy(x => x.Id).Select(x => x.Id));

        host.Plugin.Outcome = StepStatus.Error;
        var e = Fails(() => api.CreateLabelSync(tid));
        // Each label carries its own ErrorMessage, which Run keeps over Message, so the exception
        // joins "label 1" and "label 2" with "; " in no set order.
        Assert.Equal(["label 1", "label 2"], e.Message.Split("; ").Order());
        // Null because the label step takes no request object.
        Assert.Null(e.Request);
    }
}
