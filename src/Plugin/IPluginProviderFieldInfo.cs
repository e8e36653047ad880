using NormeTor.API.Objects;


namespace NormeTor.API.Plugin
{
    /// <summary>
    /// Provider for Additional Fields feature.
    /// </summary>
    public interface IPluginProviderFieldInfo : IPlugin
    {
        /// <summary>
        /// Describes extra fields a carrier accepts beyond the common ones.
        /// </summary>
        FieldDescriptor[] GetAdditionalFieldsInfo();
    }
}
