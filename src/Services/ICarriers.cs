/*
 * WCF contract published as carriers.json that groups shipment, waybill, pickup, tracking and
 * return-label operations and inherits the common transaction and label operations from ICommon.
 * Each group has the same signatures as the matching IPluginProvider interface. Each asynchronous
 * step returns a Guid, which is then polled for its StepStatus and read for its result within the
 * same transaction.
 */
using System;
using System.ServiceModel;
using NormeTor.API.Enums;
using NormeTor.API.Objects;


namespace NormeTor.API.Services
{
    [ServiceContract(Name = "carriers.json")]
    public interface ICarriers : ICommon
    {
        #region Shipment operations
        [OperationContract]
        Guid CreateShipment(Guid transactionId, Order order);

        [OperationContract]
        StepStatus GetShipmentStatus(Guid transactionId, Guid id);

        [OperationContract]
        ShipmentResult GetShipment(Guid transactionId, Guid id);

        /// <summary>
        /// A waybill is created from a Shipment rather than an Order, unlike CreateShipment above.
        /// </summary>
        [OperationContract]
        Guid CreateWaybill(Guid transactionId, Shipment shipment);

        [OperationContract]
        StepStatus GetWaybillStatus(Guid transactionId, Guid id);

        [OperationContract]
        WaybillResult GetWaybill(Guid transactionId, Guid id);
        #endregion

        #region Pickup operations
        [OperationContract]
        Guid GetPickupDates(Guid transactionId, Shipment shipment);

        [OperationContract]
        StepStatus GetPickupDatesStatus(Guid transactionId, Guid id);

        [OperationContract]
        PickupListResult[] GetPickupDatesResult(Guid transactionId, Guid id);

        [OperationContract]
        Guid SelectPickup(Guid transactionId, PickupSelect date);

        [OperationContract]
        StepStatus GetPickupStatus(Guid transactionId, Guid id);

        [OperationContract]
        PickupResult GetPickup(Guid transactionId, Guid id);
        #endregion

        #region Tracking operations
        [OperationContract]
        Guid TrackingWaybill(Guid transactionId, TrackingQuery query);

        [OperationContract]
        StepStatus GetTrackingWaybillStatus(Guid transactionId, Guid id);

        [OperationContract]
        TrackingWaybillResult GetTrackingWaybill(Guid transactionId, Guid id);

        /// <summary>
        /// The only void operation here; it takes the original query rather than the Guid returned
        /// by TrackingWaybill.
        /// </summary>
        [OperationContract]
        void StopTrackingWaybill(Guid transactionId, TrackingQuery query);
        #endregion

        #region Return Label
        [OperationContract]
        Guid CreateReturnLabel(Guid transactionId);

        [OperationContract]
        StepStatus GetReturnLabelStatus(Guid transactionId, Guid id);

        [OperationContract]
        ReturnLabelResult[] GetReturnLabelResult(Guid transactionId, Guid id);

        /// <summary>
        /// Byte[] is System.Byte[], the same type that the return-label plugin declares as byte[].
        /// </summary>
        [OperationContract]
        Byte[] GetReturnLabel(Guid transactionId, Guid labelId);
        #endregion
    }
}
