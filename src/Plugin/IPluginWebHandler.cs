/*
 * Plugin contract for web requests: it lists handler descriptors and turns each request,
 * asynchronously, into a PluginWebResponse.
 */
using System.Collections.Generic;
using System.Threading.Tasks;


namespace NormeTor.API.Plugin
{
    /// <summary>
    /// Web request handler provider.
    /// </summary>
    public interface IPluginWebHandler : IPlugin
    {
        IEnumerable<PluginWebHandlerDescriptor> GetWebHandlers();

        Task<PluginWebResponse> ProcessWebRequest(PluginWebRequest request);
    }
}
