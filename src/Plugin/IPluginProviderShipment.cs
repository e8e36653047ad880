/*
 * Plugin contract that starts shipment creation from an order and returns a Guid, whose StepStatus
 * and ShipmentResult are read through the other two calls.
 */
using System;
using NormeTor.API.Enums;
using NormeTor.API.Objects;


namespace NormeTor.API.Plugin
{
    /// <summary>
    /// Provider for Shipment feature.
    /// </summary>
    public interface IPluginProviderShipment : IPlugin
    {
        Guid CreateShipment(Guid transactionId, Order order);

        StepStatus GetShipmentStatus(Guid transactionId, Guid id);

        ShipmentResult GetShipment(Guid transactionId, Guid id);
    }
}
