/*
 * Follows the same shape as the label contract, for return labels: a start call that takes only
 * the transaction, status and array result getters, and raw bytes fetched by label id.
 */
using System;
using NormeTor.API.Enums;
using NormeTor.API.Objects;


namespace NormeTor.API.Plugin
{
    /// <summary>
    /// Provider for Return Label feature.
    /// </summary>
    public interface IPluginProviderReturnLabel : IPlugin
    {
        Guid CreateReturnLabel(Guid transactionId);

        StepStatus GetReturnLabelStatus(Guid transactionId, Guid id);

        ReturnLabelResult[] GetReturnLabelResult(Guid transactionId, Guid id);

        byte[] GetReturnLabel(Guid transactionId, Guid labelId);
    }
}
