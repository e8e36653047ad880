// Stand-in for the back end: its service front, an ICarriers or IAdvice that hands each call to one plugin.
using System.Reflection;
using NormeTor.API.DataStore;
using NormeTor.API.Plugin;
using NormeTor.API.Services;

namespace NormeTor.API.Stubs;

/// <summary>
/// Service front for one plugin: BeginTransaction creates a store, every other call goes to the
/// plugin's public method of the same name and parameter types.
/// </summary>
public class PluginService : DispatchProxy
{
    private IPlugin _plugin = null!;
    private IDataStoreManager _manager = null!;

    public static T Create<T>(IPlugin plugin, IDataStoreManager manager) where T : class, ICommon
    {
        var service = DispatchProxy.Create<T, PluginService>();
        var proxy = (PluginService)(object)service;
        proxy._plugin = plugin;
        proxy._manager = manager;
        return service;
    }

    protected override object? Invoke(MethodInfo? targetMethod, object?[]? args)
    {
        if (targetMethod!.Name == nameof(ICommon.BeginTransaction))
        {
            using var store = _manager.Create((string)args![1]!);
            return store.Id;
        }

        var types = targetMethod.GetParameters().Select(p => p.ParameterType).ToArray();
        var method = _plugin.GetType().GetMethod(targetMethod.Name, BindingFlags.Public | BindingFlags.Instance, types)
                     ?? throw new NotSupportedException($"{_plugin.Name} has no {targetMethod.Name}.");
        // Unwrapped, so an exception thrown by the plugin reaches the caller as itself.
        return method.Invoke(_plugin, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
