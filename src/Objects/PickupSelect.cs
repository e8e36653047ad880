/*
 * Entity selecting a pickup date. It is empty only when Id and custom attributes are empty and
 * PickupDate is DateTime.MinValue.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    [DataContract]
    [DebuggerDisplay("{Id}: {PickupDate}")]
    public class PickupSelect : EntityBase
    {
        [DataMember]
        public DateTime PickupDate { get; set; }

        public override bool IsEmpty => base.IsEmpty && PickupDate == DateTime.MinValue;
    }
}
