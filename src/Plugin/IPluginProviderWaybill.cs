/*
 * Plugin contract that starts waybill creation from a shipment and returns a Guid, whose
 * StepStatus and WaybillResult are read through the later calls.
 */
using System;
using NormeTor.API.Enums;
using NormeTor.API.Objects;


namespace NormeTor.API.Plugin
{
    /// <summary>
    /// Provider for Waybill feature.
    /// </summary>
    public interface IPluginProviderWaybill : IPlugin
    {
        Guid CreateWaybill(Guid transactionId, Shipment shipment);

        StepStatus GetWaybillStatus(Guid transactionId, Guid id);

        WaybillResult GetWaybill(Guid transactionId, Guid id);
    }
}
