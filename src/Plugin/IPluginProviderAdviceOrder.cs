/*
 * Defines the plugin contract for three asynchronous advice flows on an order: pre-advice, advice
 * and cancellation. Each flow starts with a call that returns a Guid, then offers a StepStatus
 * getter and an AdviceResult getter, both taking a transaction id and an id.
 */
using System;
using NormeTor.API.Enums;
using NormeTor.API.Objects;


namespace NormeTor.API.Plugin
{
    /// <summary>
    /// Provider for Advice Order feature.
    /// </summary>
    public interface IPluginProviderAdviceOrder : IPlugin
    {
        Guid PreAdviceOrder(Guid transactionId, Order order);

        StepStatus GetPreAdviceOrderStatus(Guid transactionId, Guid id);

        AdviceResult GetPreAdviceResult(Guid transactionId, Guid id);

        Guid AdviceOrder(Guid transactionId, Order order);

        StepStatus GetAdviceOrderStatus(Guid transactionId, Guid id);

        AdviceResult GetAdviceResult(Guid transactionId, Guid id);

        Guid AdviceOrderCancel(Guid transactionId, Order order);

        StepStatus GetAdviceOrderCancelStatus(Guid transactionId, Guid id);

        AdviceResult GetAdviceCancelResult(Guid transactionId, Guid id);
    }
}
