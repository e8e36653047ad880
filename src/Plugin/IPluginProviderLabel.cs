/*
 * Plugin contract for labels: CreateLabel starts from the transaction alone, the status and result
 * getters take an id, and GetLabel returns raw bytes for one label id.
 */
using System;
using NormeTor.API.Enums;
using NormeTor.API.Objects;


namespace NormeTor.API.Plugin
{
    /// <summary>
    /// Provider for Label feature.
    /// </summary>
    public interface IPluginProviderLabel : IPlugin
    {
        Guid CreateLabel(Guid transactionId);

        StepStatus GetLabelStatus(Guid transactionId, Guid id);

        LabelResult[] GetLabelResult(Guid transactionId, Guid id);

        byte[] GetLabel(Guid transactionId, Guid labelId);
    }
}
