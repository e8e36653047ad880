using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using NormeTor.API.Enums;

namespace NormeTor.API.Objects
{
    /// <summary>
    /// Links an entity to its carrier tracking number and the plugin that created it.
    /// </summary>
    [DataContract]
    [DebuggerDisplay("{Id} ({Type}): {TrackingId}({ExternalId} - {PluginName})")]
    public class TrackableObject : EntityBase
    {
        /// <summary>
        /// A transactionId that has been passed originally to track a shipment
        /// </summary>
        [DataMember]
        public Guid TransactionId { get; set; }

        [DataMember]
        public string? PluginName { get; set; }

        /// <summary>
        /// Type of the trackable object Shipment, Pickup, Delivery
        /// </summary>
        [DataMember]
        public TrackableObjectType Type { get; set; }

        /// <summary>
        /// ExternalId and TrackingId are separate fields and may differ.
        /// </summary>
        [DataMember]
        public string? ExternalId { get; set; }

        [DataMember]
        public string? TrackingId { get; set; }
    }
}
