/*
 * Plugin contract for waybill tracking: a query starts tracking and returns a Guid for the status
 * and result lookups. Stopping takes the query again rather than that Guid, and returns nothing.
 */
using System;
using NormeTor.API.Enums;
using NormeTor.API.Objects;


namespace NormeTor.API.Plugin
{
    /// <summary>
    /// Provider for Tracking feature.
    /// </summary>
    public interface IPluginProviderTracking : IPlugin
    {
        Guid TrackingWaybill(Guid transactionId, TrackingQuery query);

        StepStatus GetTrackingWaybillStatus(Guid transactionId, Guid id);

        TrackingWaybillResult GetTrackingWaybill(Guid transactionId, Guid id);

        void StopTrackingWaybill(Guid transactionId, TrackingQuery query);
    }
}
