/*
 * Serializable name/value pair whose value is typed as object. The parameterless constructor
 * leaves both members null, and the two-argument one sets them from n and v.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    [DataContract]
    [DebuggerDisplay("{Name}: {Value}")]
    public class CustomAttribute
    {
        public CustomAttribute()
        {
        }

        public CustomAttribute(string n, string v)
        {
            Name = n;
            Value = v;
        }
        [DataMember]
        public string? Name { get; set; }
        [DataMember]
        public object? Value { get; set; }
    }
}
