using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    /// <summary>
    /// An address that may instead name a carrier pickup point.
    /// </summary>
    [DataContract]
    public class DeliveryPoint : Address
    {
        /// <summary>
        /// True if it is a delivery point, in this case pointId must be filled
        /// </summary>
        [DataMember]
        public bool IsDeliveryPoint { get; set; }
        /// <summary>
        /// Carrier-specific delivery point ID. Must be valid ID for the carrier otherwise error will be raised
        /// </summary>
        [DataMember]
        public string? PointId { get; set; }
    }
}
