/*
 * Plugin contract for pickups in two Guid-started steps: first request candidate dates for a
 * shipment, then select one through PickupSelect, each step with its own status and result
 * getters.
 */
using System;
using NormeTor.API.Enums;
using NormeTor.API.Objects;


namespace NormeTor.API.Plugin
{
    public interface IPluginProviderPickup : IPlugin
    {
        Guid GetPickupDates(Guid transactionId, Shipment shipment);

        StepStatus GetPickupDatesStatus(Guid transactionId, Guid id);

        PickupListResult[] GetPickupDatesResult(Guid transactionId, Guid id);

        Guid SelectPickup(Guid transactionId, PickupSelect date);

        StepStatus GetPickupStatus(Guid transactionId, Guid id);

        PickupResult GetPickup(Guid transactionId, Guid id);
    }
}
