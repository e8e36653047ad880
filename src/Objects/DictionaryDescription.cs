using System.Diagnostics;
using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    /// <summary>
    /// Plugin Dictionary description
    /// </summary>
    [DataContract]
    [DebuggerDisplay("{Type}: Multi: {AllowMultiSelect}: Count {Values.Length}")]
    public class DictionaryDescription
    {
        /// <summary>
        /// Plugin Dictionary name
        /// </summary>
        [DataMember]
        public string? Type { get; set; }
        /// <summary>
        /// True - it's allowed to select multiple dictionary values
        /// </summary>
        [DataMember]
        public bool AllowMultiSelect { get; set; }
        /// <summary>
        /// Dictionary values. Each item must contain key - value pair.
        /// Use `key` to select dictionary item for your query.
        /// Use `value` of this field to show displayable data to the users
        /// </summary>
        [DataMember]
        public DictionaryValue[]? Values { get; set; }
    }
}
