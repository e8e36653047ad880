using System;
using System.Runtime.Serialization;
using NormeTor.API.Validation;

namespace NormeTor.API.Objects
{
    /// <summary>
    /// Shipment data
    /// </summary>
    [DataContract]
    public class Shipment : EntityBase
    {
        /// <summary>
        /// Sender has no Required attribute, unlike Receiver.
        /// </summary>
        [DataMember]
        public Address? Sender { get; set; }
        [Required]
        [DataMember]
        public DeliveryPoint? Receiver { get; set; }
        /// <summary>
        /// If extra address is needed - for instance in imports
        /// </summary>
        [DataMember]
        public Address? Buyer { get; set; }
        /// <summary>
        /// If extra address for payer is needed - for instance in imports (PAYFOD)
        /// </summary>
        [DataMember]
        public Address? Payer { get; set; }
        /// <summary>
        /// A third party, not the buyer. For instance a custom clearance company
        /// </summary>
        [DataMember]
        public Address? Forwarder { get; set; }
        /// <summary>
        /// Some carriers allow to return Shipment to the warehouse if delivery failed e.g. SDA-DPDIT
        /// </summary>
        [DataMember]
        public Address? Warehouse { get; set; }
        /// <summary>
        /// Required marks Parcels as needed; the attribute sets no bound on the item count.
        /// </summary>
        [Required]
        [DataMember]
        public Package[]? Parcels { get; set; }
        [DataMember]
        public DateTime? ShipmentDate { get; set; }
        /// <summary>
        /// Minutes offset for ShipmentDate, kept apart because DateTime carries no offset.
        /// </summary>
        [DataMember]
        public int? ShipmentDateMinutesOffset { get; set; }
        [DataMember]
        public DateTime? DeliveryDate { get; set; }
        [DataMember]
        public int? DeliveryDateMinutesOffset { get; set; }
        [DataMember]
        public string? Comment { get; set; }
        /// <summary>
        /// A long description of the type of goods shipped
        /// </summary>
        [Required]
        [DataMember]
        public string? Content { get; set; }
        [DataMember]
        public string? Reference { get; set; }
        [DataMember]
        public Attachment?[]? Attachments { get; set; }

        [DataMember]
        public DangerousGoods?[]? DangerousGoods { get; set; }
        /// <summary>
        /// Shipment sent information
        /// </summary>
        [DataMember]
        public SentInformation? Sent { get; set; }
    }
}
