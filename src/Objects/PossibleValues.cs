using System.Diagnostics;
using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    [DataContract]
    [DebuggerDisplay("{Name}: {Value}")]
    public class PossibleValues
    {
        public PossibleValues()
        {
        }

        /// <summary>
        /// Name falls back to the value, e.g. new PossibleValues("PL") gives Name and Value both
        /// "PL".
        /// </summary>
        public PossibleValues(string val, string? name=null)
        {
            Value = val;
            Name = name ?? val;
        }

        /// <summary>
        /// Human readable name of the value
        /// </summary>
        [DataMember]
        public string? Name { get; set; }

        /// <summary>
        /// Applicable value to be set within the value field
        /// </summary>
        [DataMember]
        public string? Value { get; set; }

        /// <summary>
        /// Shared static array; its elements are mutable, so changing one changes it for every
        /// user.
        /// </summary>
        public static readonly PossibleValues[] Boolean = new[]
        {
            new PossibleValues { Name = "true", Value = "true" },
            new PossibleValues { Name = "false", Value = "false" },
        };
    }
}
