/*
 * Lets a plugin either create a named data store instance or open one for an existing transaction,
 * each through the supplied manager.
 */
using System;
using NormeTor.API.DataStore;


namespace NormeTor.API.Plugin
{
    /// <summary>
    /// Provider for Data Store feature.
    /// </summary>
    public interface IPluginProviderDataStore : IPlugin
    {
        IDataStoreInstance Create(IDataStoreManager dataStoreManager, string name);

        IDataStoreInstance Open(IDataStoreManager dataStoreManager, Guid transactionId);
    }
}
