using System;
using NormeTor.API.Objects;


namespace NormeTor.API.Plugin
{
    /// <summary>
    /// Provider for Error feature.
    /// </summary>
    public interface IPluginProviderError : IPlugin
    {
        /// <summary>
        /// Errors are looked up by the step id returned from an earlier operation.
        /// </summary>
        ErrorResult[] GetErrors(Guid transactionId, Guid id);
    }
}
