/*
 * Immutable descriptor that pairs a handler base path with an optional description, which defaults
 * to null.
 */
namespace NormeTor.API.Plugin
{
    public sealed class PluginWebHandlerDescriptor
    {
        public PluginWebHandlerDescriptor(string basePath, string description = null)
        {
            BasePath    = basePath;
            Description = description;
        }

        public string BasePath { get; }
        public string Description { get; }
    }
}
