using System.Diagnostics;
using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    /// <summary>
    /// Describes one configuration parameter that a plugin reads.
    /// </summary>
    [DataContract]
    [DebuggerDisplay("{Name}")]
    public class ParameterDescription
    {
        /// <summary>
        /// Parameter name, as used in the plugin configuration.
        /// </summary>
        [DataMember]
        public string? Name { get; set; }

        /// <summary>
        /// Human readable description of the parameter.
        /// </summary>
        [DataMember]
        public string? Description { get; set; }
    }
}
