/*
 * Serializable sent number and carrier key, plus the inherited Id and custom attributes.
 */
using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    [DataContract]
    public class SentInformation : EntityBase
    {
        [DataMember]
        public string? SentNumber { get; set; }

        [DataMember]
        public string? CarrierKey { get; set; }
    }
}
