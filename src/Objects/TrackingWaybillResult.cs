/*
 * Result holding tracking statuses, and the debugger display shows Id and the status count.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    [DataContract]
    [DebuggerDisplay("{Id}: {Statuses.Length}")]
    public class TrackingWaybillResult : BaseResult
    {
        [DataMember]
        public TrackingWaybillStatus[]? Statuses { get; set; }
    }
}
