using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using NormeTor.API.Enums;

namespace NormeTor.API.Objects
{
    /// <summary>
    /// One entry of a waybill's status history.
    /// </summary>
    [DataContract]
    [DebuggerDisplay("{Date}: {Status}")]
    public class TrackingWaybillStatus
    {
        [DataMember]
        public TrackingStatus Status { get; set; }

        [DataMember]
        public DateTime Date { get; set; }
    }
}
