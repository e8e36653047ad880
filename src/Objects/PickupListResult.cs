/*
 * Result carrying a pickup date. It counts as empty only when the base result is empty and
 * PickupDate is still DateTime.MinValue.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    [DataContract]
    [DebuggerDisplay("{Id}: {PickupDate}")]
    public class PickupListResult : BaseResult
    {
        [DataMember]
        public DateTime PickupDate { get; set; }

        public override bool IsEmpty => base.IsEmpty && PickupDate == DateTime.MinValue;
    }
}
