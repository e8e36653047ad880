using System;
using NormeTor.API.Configuration;
using NormeTor.API.Enums;
using NormeTor.API.Objects;

namespace NormeTor.API.Plugin;

/// <summary>
/// Contract shared by carrier and advice modules, covering service registration, lifecycle,
/// configuration options and the steps and features they support.
/// </summary>
public interface IPlugin
{
    string Name { get; }
    
    PluginType Type { get; }
    
    /// <summary>
    /// GetConfigurationOptions describes the parameters read from this configuration, so the two
    /// should change together.
    /// </summary>
    PluginConfiguration Configuration { get; }

    /// <summary>
    /// This method is responsible for adding the plugin into the environment adding all necessary services into the DI service collection
    /// </summary>
    /// <param name="serviceCollection"></param>
    /// <returns>the serviceCollection enriched with plugin services and will be used down the line by something else</returns>
    object InitServices(object serviceCollection);
        
    /// <summary>
    /// This method is responsible for initializing the plugin
    /// </summary>
    /// <param name="name">identification of the plugin instance in the environment</param>
    /// <param name="type">type of the plugin</param>
    /// <param name="configuration">configuration parameters for this plugin instance</param>
    void Init(string name, PluginType type, PluginConfiguration configuration);
        
    /// <summary>
    /// This method is responsible for creating all services based on the configuration set
    /// </summary>
    /// <param name="services">created services container on the API side to be used in the instance implementation</param>
    void SetUp(IServiceProvider services);
        
    /// <summary>
    /// This method is responsible for starting necessary modules to the plugin to function properly
    /// </summary>
    void Start();
        
    /// <summary>
    /// This method is responsible for stopping all operations and processes in the plugin
    /// </summary>
    void Stop();

    /// <summary>
    /// This method is used to describe configuration options for the plugin in combination with the Configuration object
    /// </summary>
    /// <returns>a list of ParameterDescription</returns>
    ParameterDescription[] GetConfigurationOptions();
        
    /// <summary>
    /// This method is used to describe the steps supported by this plugin instance
    /// </summary>
    /// <returns>a list of supported steps</returns>
    Step[] GetPluginSteps();
        
    /// <summary>
    /// This method is used to describe the features supported by this plugin instance
    /// </summary>
    /// <returns>a list of supported features</returns>
    Feature[] GetPluginFeatures();
}

/// <summary>
/// Optional capability on top of IPlugin: GetDictionaryTypes lists dictionary names, and
/// GetDictionaryValues fetches one of them by that name.
/// </summary>
public interface IPluginDictionariesProvider:IPlugin
{
    string[] GetDictionaryTypes(Guid transactionId);

    DictionaryDescription GetDictionaryValues(Guid transactionId, string type);
}

/// <summary>
/// Optional capability on top of IPlugin: HeartBeat returns nothing, so a failure can only show up
/// as an exception.
/// </summary>
public interface IPluginHeartBeat:IPlugin
{
    void HeartBeat();
}
