using System.Diagnostics;
using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    /// <summary>
    /// One dictionary item: Key selects it in a query, Value is shown to users.
    /// </summary>
    [DataContract]
    [DebuggerDisplay("{Key}: {Value}")]
    public class DictionaryValue
    {
        [DataMember]
        public string? Key { get; set; }

        [DataMember]
        public string? Value { get; set; }
    }
}
