/*
 * Query listing waybill strings to track. Waybills is marked as required for validation.
 */
using System.Diagnostics;
using System.Runtime.Serialization;
using NormeTor.API.Validation;

namespace NormeTor.API.Objects
{
    [DataContract]
    [DebuggerDisplay("{Id}: {Waybills.Length}")]
    public class TrackingQuery : EntityBase
    {
        [Required]
        [DataMember]
        public string[]? Waybills { get; set; }
    }
}
