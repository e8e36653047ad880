/*
 * A carrier plugin whose CreateShipment and CreateLabel return a step id at once and finish their
 * work on a background task through RunStep, which writes Processing and then Success or Error as
 * the step's status. The shipment step saves the order under the transaction id. The label step
 * reloads the order from there, so it only finds parcels after a shipment step has finished.
 */
using System.Text;
using NormeTor.API.DataStore;
using NormeTor.API.Enums;
using NormeTor.API.Helpers;
using NormeTor.API.Objects;
using NormeTor.API.Plugin;

namespace NormeTor.API.Example;

/// <summary>
/// A sample carrier: checks the order's parcels for a shipment and makes one text label per parcel.
/// </summary>
public class SampleCarrier : AbstractPluginBase, IPluginProviderShipment, IPluginProviderLabel
{
    public override ParameterDescription[] GetConfigurationOptions() =>
        [new ParameterDescription { Name = "prefix", Description = "Text that starts every label." }];

    public Guid CreateShipment(Guid transactionId, Order order) => RunStep(transactionId, (store, stepId) =>
    {
        // Null when every parcel has a valid size; otherwise it names the first bad one, counted
        // from 1: for parcels valid, invalid, invalid it reads Parcel 2 has no valid size.
        var fault = order.Parcels is not { Length: > 0 } ? "The order has no parcels."
            : order.Parcels.Select((p, i) => p.ValidSize() ? null : $"Parcel {i + 1} has no valid size.").FirstOrDefault(x => x != null);

        store.SaveObject(transactionId, order);
        store.SaveObject(stepId, new ShipmentResult
        {
            Id = stepId, TransactionId = transactionId, ErrorCode = fault == null ? 0 : 1, ErrorMessage = fault
        });
        return fault == null ? StepStatus.Success : StepStatus.Error;
    });

    public Guid CreateLabel(Guid transactionId) => RunStep(transactionId, (store, stepId) =>
    {
        var order = store.LoadObject<Order>(transactionId);
        // With no saved order there are no parcels, so no labels are written and the step ends in
        // Error.
        var parcels = order?.Parcels ?? [];
        foreach (var parcel in parcels)
        {
            var text = $"{Configuration.GetValue("prefix")} {order!.Receiver?.Name} {parcel.Weight} kg";
            var label = new LabelResult
            {
                Id = Guid.NewGuid(), GenerationId = stepId, TransactionId = transactionId,
                Base64Label = Convert.ToBase64String(Encoding.UTF8.GetBytes(text))
            };
            store.SaveObject(label.Id, label);
        }
        return parcels.Length > 0 ? StepStatus.Success : StepStatus.Error;
    });

    /// <summary>
    /// Marks a new step Processing and finishes it in the background, as a carrier call would.
    /// </summary>
    private Guid RunStep(Guid transactionId, Func<IDataStoreInstance, Guid, StepStatus> work)
    {
        var stepId = Guid.NewGuid();
        using (var store = DataManager.Open(transactionId))
        {
            // This store is disposed before the task starts, so a status read right after the call
            // sees Processing.
            store.SaveStatus(stepId, StepStatus.Processing);
        }
        Task.Run(() =>
        {
            using var store = DataManager.Open(transactionId);
            store.SaveStatus(stepId, work(store, stepId));
        });
        return stepId;
    }
}
