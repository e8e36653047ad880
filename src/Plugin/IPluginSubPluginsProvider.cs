/*
 * Lets a plugin produce further plugins from a name, a plugin type and a configuration, and
 * returns them as a sequence.
 */
using System.Collections.Generic;
using NormeTor.API.Configuration;
using NormeTor.API.Enums;


namespace NormeTor.API.Plugin
{
    /// <summary>
    /// Sub Plugins provider.
    /// </summary>
    public interface IPluginSubPluginsProvider : IPlugin
    {
        IEnumerable<IPlugin> CreateSubPlugins(string name, PluginType pluginType, PluginConfiguration configuration);
    }
}
