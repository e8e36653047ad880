/*
 * WCF contract published under the name advice.json, which adds advice-order and pickup operations
 * to the transaction, information and label operations inherited from ICommon. Long-running work
 * follows one shape: a call returns a Guid, a status call reports StepStatus for that id, and a
 * result call returns the outcome, all within one transaction id.
 */
using System;
using System.ServiceModel;
using NormeTor.API.Enums;
using NormeTor.API.Objects;


namespace NormeTor.API.Services
{
    /// <summary>
    /// Advice service WCF interface definition.
    /// </summary>
    [ServiceContract(Name = "advice.json")]
    public interface IAdvice : ICommon
    {
        #region Advice Order operations

        /// <summary>
        /// Starts the pre-advice step; GetPreAdviceOrderStatus and GetPreAdviceResult take the
        /// returned Guid as their id.
        /// </summary>
        [OperationContract]
        Guid PreAdviceOrder(Guid transactionId, Order order);

        [OperationContract]
        StepStatus GetPreAdviceOrderStatus(Guid transactionId, Guid id);

        [OperationContract]
        AdviceResult GetPreAdviceResult(Guid transactionId, Guid id);

        [OperationContract]
        Guid AdviceOrder(Guid transactionId, Order order);

        [OperationContract]
        StepStatus GetAdviceOrderStatus(Guid transactionId, Guid id);

        [OperationContract]
        AdviceResult GetAdviceResult(Guid transactionId, Guid id);

        [OperationContract]
        Guid AdviceOrderCancel(Guid transactionId, Order order);

        [OperationContract]
        StepStatus GetAdviceOrderCancelStatus(Guid transactionId, Guid id);

        [OperationContract]
        AdviceResult GetAdviceCancelResult(Guid transactionId, Guid id);


        /// <summary>
        /// These pickup signatures match ICarriers and the pickup plugin provider, so a client of
        /// this contract can also schedule pickups.
        /// </summary>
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
    }
}
